using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It builds the scenes "UI" and "water" as their scene files
/// would, runs a frame after each typed command and prints what the screen would show.
/// </summary>
public static class Host {
	public static menuScript menu;
	public static Float raft;
	public static Float1 prop;
	public static waveController wave;
	public static MeshFilter ocean;
	public static EightPlayersExample_Player2[] players = new EightPlayersExample_Player2[4];

	public static void Main() => Run(System.Console.In, System.Console.Out);

	public static void Run(TextReader input, TextWriter output) {
		Engine.BuildScene = Build;
		SceneManager.LoadScene("UI");
		Engine.Frame();
		output.WriteLine(Show());
		string line;
		while (!Application.quit && (line = input.ReadLine()) != null) {
			string[] words = line.Split(' ');
			if (int.TryParse(words[0], out int frames)) {
				for (int i = 1; i < frames; i++) Engine.Frame();
			} else if (words[0] == "move" && raft != null) {
				players[int.Parse(words[1]) - 1].transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
			} else {
				Click(words[0], output);
			}
			Engine.Frame();
			output.WriteLine(Show());
		}
	}

	// Clicks a button as its On Click would; as in the engine, only a button that shows takes it.
	static void Click(string button, TextWriter output) {
		(bool shows, System.Action click) pressed = menu == null ? default : button switch {
			"Play" => (menu.playText.enabled, menu.StartLevel),
			"Exit" => (menu.exitText.enabled, menu.ExitPress),
			"Credits" => (menu.playText.enabled, menu.CreditsPress),
			"Yes" => (menu.quitMenu.enabled, menu.ExitGame),
			"No" => (menu.quitMenu.enabled, menu.NoPress),
			"Back" => (menu.creditsMenu.enabled, menu.BackPress),
			_ => default
		};
		if (pressed.shows) {
			pressed.click();
		} else {
			output.WriteLine("No button " + button + " shows.");
		}
	}

	static string Show() {
		string Shown(bool shows) => shows ? "shown" : "hidden";
		if (menu != null) {
			return $"Play and Exit {Shown(menu.playText.enabled)}, quit prompt {Shown(menu.quitMenu.enabled)}, credits {Shown(menu.creditsMenu.enabled)}";
		}
		Mesh mesh = ocean.mesh;
		return $"{Time.time:F2} s: raft at {raft.transform.position.y:F2} up {raft.transform.up}, {raft.playerCount} players, weight/hit "
			+ string.Join(" ", players.Select(p => p == null ? "out" : p.playerWeight + "/" + p.hitForce))
			+ $", prop at {prop.transform.position.y:F2}, wave at {wave.transform.position.y:F2}, ocean {mesh?.vertices.Length ?? 0} vertices {mesh?.triangles.Length / 3 ?? 0} triangles; "
			+ string.Join(", ", Engine.objects.Select(o => o.name));
	}

	// Builds the named scene, its objects and fields set as the scene file would.
	public static void Build(string scene) {
		if (scene == "UI") {
			menu = new GameObject("Menu").AddComponent<menuScript>();
			menu.quitMenu = new GameObject("Quit prompt").AddComponent<Canvas>();
			menu.creditsMenu = new GameObject("Credits").AddComponent<Canvas>();
			menu.playText = new GameObject("Play").AddComponent<Button>();
			menu.exitText = new GameObject("Exit").AddComponent<Button>();
			return;
		}
		new GameObject("Sea").AddComponent<WorleyNoise>();
		ocean = new GameObject("Ocean").AddComponent<MeshFilter>();
		ocean.gameObject.AddComponent<oceanMesh>();
		wave = new GameObject("Wave").AddComponent<waveController>();
		wave.height = 1;
		wave.time = 2;
		raft = new GameObject("Raft").AddComponent<Float>();
		raft.weightSensitivity = 5;
		for (int i = 0; i < players.Length; i++) {
			GameObject body = new GameObject("Player " + (i + 1) + " body") { tag = "Player" };
			body.transform.parent = new GameObject("Player " + (i + 1)).transform;
			body.transform.position = new Vector3(i % 2 * 2 - 1, 1, i / 2 * 2 - 1);
			body.AddComponent<Collider>();
			players[i] = body.AddComponent<EightPlayersExample_Player2>();
			raft.players.Add(body.transform);
		}
		prop = new GameObject("Prop").AddComponent<Float1>();
		prop.transform.position = new Vector3(5, 0, 5);
		AddPowerUp<WeightPowerUp>(new Vector3(0, 1, 2));
		AddPowerUp<HitStrengthPowerUp>(new Vector3(0, 1, -2));
		new GameObject("Timer").AddComponent<DestroyAfterTimeLimit>();
	}

	public static T AddPowerUp<T>(Vector3 position) where T : PowerUp, new() {
		GameObject powerUp = new GameObject(typeof(T).Name);
		powerUp.transform.position = position;
		powerUp.AddComponent<MeshRenderer>();
		powerUp.AddComponent<Collider>();
		return powerUp.AddComponent<T>();
	}
}
