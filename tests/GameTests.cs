using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so the tests, which share the engine's static state, run one at a time.
public class GameTests {
	static void Load(string scene) {
		Engine.BuildScene = Host.Build;
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

	[Fact]
	public void MenuShowsEachPressAndPlayLoadsWaterAndYesQuits() {
		StringWriter output = new StringWriter();
		Host.Run(new StringReader("Credits\nPlay\nBack\nExit\nNo\nPlay"), output);
		string[] lines = output.ToString().Split('\n');
		Assert.Equal("Play and Exit shown, quit prompt hidden, credits hidden", lines[0]);
		Assert.Equal("Play and Exit hidden, quit prompt hidden, credits shown", lines[1]);
		Assert.Equal(new[] { "No button Play shows.", lines[1], lines[0] }, lines[2..5]);
		Assert.Equal("Play and Exit hidden, quit prompt shown, credits hidden", lines[5]);
		Assert.Equal(lines[0], lines[6]);
		Assert.True(Host.menu == null && Host.raft != null);
		output = new StringWriter();
		Host.Run(new StringReader("Exit\nYes\nCredits"), output);
		Assert.Equal(4, output.ToString().Split('\n').Length);
	}

	[Fact]
	public void RaftAndPropMoveTowardsTheSeaAndThePropDoesNotSpin() {
		Load("water");
		WorleyNoise sea = Find<WorleyNoise>();
		Frames(100);
		float raftY = Host.raft.transform.position.y, propY = Host.prop.transform.position.y;
		Quaternion turned = Host.prop.transform.rotation;
		Engine.Frame();
		float Height(Component c) => (sea.Sample(c.transform.position.x + .5f, c.transform.position.z + .5f) + 0.2f) * 9;
		Assert.Equal(raftY + (Height(Host.raft) - raftY) * 0.02f, Host.raft.transform.position.y, 4);
		Assert.Equal(propY + (Height(Host.prop) - propY) * 0.02f, Host.prop.transform.position.y, 4);
		Quaternion now = Host.prop.transform.rotation;
		Assert.True(turned.x * now.x + turned.y * now.y + turned.z * now.z + turned.w * now.w > 0.999f);
	}

	[Fact]
	public void PlayerOffCentreTiltsTheRaftTowardsItsSideUntilGone() {
		Load("water");
		Float still = new GameObject("Still raft").AddComponent<Float>();
		for (int i = 1; i < 4; i++) Object.Destroy(Host.players[i].gameObject);
		Host.players[0].transform.position = new Vector3(2, 1, 0);
		Frames(100);
		Assert.True(Host.raft.transform.up.x > still.transform.up.x + 0.05f);
		Object.Destroy(Host.players[0].gameObject);
		Frames(2);
		Assert.Equal(still.transform.up, Host.raft.transform.up);
	}

	[Fact]
	public void FallenPlayersAreOutAndTheMenuComesBackThreeSecondsAfterOneIsLeft() {
		Load("water");
		Host.players[0].transform.position = Host.players[1].transform.position = new Vector3(0, -1, 0);
		Frames(200);
		Assert.True(Host.players[0] == null && Host.raft != null);
		Assert.Equal(2, Host.raft.playerCount);
		Host.players[2].transform.position = new Vector3(0, -1, 0);
		Frames(145);
		Assert.True(Host.raft != null);
		Frames(10);
		Assert.True(Host.raft == null && Host.menu != null);
	}

	[Fact]
	public void NoiseStaysBetweenZeroAndOneAndMoves() {
		WorleyNoise sea = new GameObject("Sea").AddComponent<WorleyNoise>();
		float[] Grid() => Enumerable.Range(0, 400).Select(i => sea.Sample(i % 20 * .37f, i / 20 * .37f)).ToArray();
		float[] before = Grid();
		Frames(50);
		Assert.All(before.Concat(Grid()), v => Assert.InRange(v, 0, 1));
		Assert.True(before.Max() - before.Min() > 0.5f);
		Assert.NotEqual(before, Grid());
	}

	[Fact]
	public void OceanGridIsMadeEachFrameIntoOneMesh() {
		Load("water");
		Engine.Frame();
		Mesh mesh = Host.ocean.mesh;
		Assert.Equal(101 * 101, mesh.vertices.Length);
		Assert.Equal(100 * 100 * 6, mesh.triangles.Length);
		Assert.Equal(new[] { 0, 101, 1, 1, 101, 102 }, mesh.triangles.Take(6));
		Assert.Equal(new[] { 10098, 10199, 10099, 10099, 10199, 10200 }, mesh.triangles.Skip(59994));
		Engine.Frame();
		Assert.Same(mesh, Host.ocean.mesh);
	}

	[Fact]
	public void WaveMovesUpByItsHeightAndBackEasedInAndOut() {
		Load("water");
		float start = Host.wave.transform.position.y;
		Frames(25);
		Assert.Equal(start + 0.1464f * Host.wave.height, Host.wave.transform.position.y, 3);
		Frames(75);
		Assert.Equal(start + Host.wave.height, Host.wave.transform.position.y, 3);
		Frames(100);
		Assert.Equal(start, Host.wave.transform.position.y, 3);
	}

	[Fact]
	public void PowerUpsDoubleTheirPlayersStatsForTheirTimeAndExpireUntouched() {
		Load("water");
		PowerUp weight = Find<WeightPowerUp>(), hit = Find<HitStrengthPowerUp>();
		PowerUp spare = Host.AddPowerUp<WeightPowerUp>(new Vector3(20, 1, 0));
		Transform crate = new GameObject("Crate").AddComponent<Collider>().transform;
		crate.position = hit.transform.position;
		Host.players[0].transform.position = weight.transform.position;
		Engine.Frame();
		Assert.False(weight.GetComponent<MeshRenderer>().enabled);
		Assert.True(hit.GetComponent<MeshRenderer>().enabled);
		crate.position = new Vector3(30, 1, 0);
		Host.players[1].transform.position = hit.transform.position;
		Engine.Frame();
		float[] Stats() => new[] { Host.players[0].playerWeight, Host.players[0].hitForce, Host.players[1].playerWeight, Host.players[1].hitForce };
		Assert.Equal(new[] { 2f, 1, 1, 2 }, Stats());
		Frames(260);
		Assert.Equal(new[] { 1f, 1, 1, 1 }, Stats());
		Assert.True(weight == null && hit == null && spare != null);
		Frames(250);
		Assert.True(spare == null);
	}

	[Fact]
	public void TimerRemovesItsObjectOnceItsTimeIsUp() {
		Load("water");
		DestroyAfterTimeLimit timer = Find<DestroyAfterTimeLimit>();
		Frames(95);
		Assert.True(timer != null);
		Frames(10);
		Assert.True(timer == null);
	}

	[Fact]
	public void MeanIsOfTheLast31Values() {
		FloatMean mean = new FloatMean();
		for (int i = 1; i <= 40; i++) mean.Add(i);
		Assert.Equal(25f, mean.GetValue());
	}
}
