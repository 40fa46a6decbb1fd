/*
 * Drives the main menu by toggling canvas and button enabled flags. Exit shows the quit prompt,
 * Credits shows the credits canvas, and No and Back both restore the play and exit buttons. The
 * remaining handlers load the water scene or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuScript : MonoBehaviour {

	public Canvas quitMenu;
	public Button playText;
	public Button exitText;
	public Canvas creditsMenu;


	// Use this for initialization
	void Start () {
		// Each field must be assigned beforehand; these calls fetch the same component type from
		// the assigned object.
		quitMenu = quitMenu.GetComponent<Canvas>();
		playText = playText.GetComponent<Button>();
		exitText = exitText.GetComponent<Button> ();
		creditsMenu = creditsMenu.GetComponent<Canvas> ();
		quitMenu.enabled = false;
		creditsMenu.enabled = false;

	}

	public void CreditsPress()
	{
		quitMenu.enabled = false;
		playText.enabled=false;
		exitText.enabled=false;
		creditsMenu.enabled = true;

	}

	public void ExitPress()
	{
		quitMenu.enabled=true;
		playText.enabled = false;
		exitText.enabled = false;
	}

	public void NoPress()
	{
		quitMenu.enabled = false;
		playText.enabled=true;
		exitText.enabled=true;
		creditsMenu.enabled = false;

	}

	public void BackPress()
	{
		quitMenu.enabled=false;
		playText.enabled = true;
		exitText.enabled = true;
		creditsMenu.enabled = false;

	}

	public void StartLevel()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("water");


	}



	public void ExitGame ()
	{
		Application.Quit ();
	}
}
