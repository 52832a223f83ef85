/*
 * Menu button handlers: one loads build scene 0 asynchronously, one opens a web page through the
 * system shell, and Start frees the cursor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class returnToMainMenubtn : MonoBehaviour
{
	public void onButtonClicked()
	{
		SceneManager.LoadSceneAsync(0);
	}

    public void btnDonate_Clicked()
    {

        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("www.donate.example/gamemaker") { UseShellExecute = true });

    }

    private void Start()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
