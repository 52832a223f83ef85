/*
 * Starts loading the next scene by build index in the background as soon as the scene starts, and
 * shows a prompt. The first key press in Update then lets the loaded scene activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SM : MonoBehaviour
{
    [SerializeField]
    private AsyncOperation operation;
    [SerializeField]
    private Text text;
    void Start ()
    {

        operation = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1, LoadSceneMode.Single);
        // With activation off, the load holds at about 90% progress and the new scene stays hidden
        // until the flag is set to true.
        operation.allowSceneActivation = false;
        operation.completed += Operation_completed;
        text.text = "Press Any Key...";
    }

    private void Operation_completed(AsyncOperation obj)
    {
        obj.allowSceneActivation = false;
        
    }

    void Update ()
    {

        if (Input.anyKeyDown)
        {
            operation.allowSceneActivation = true;
           
        }
    }

   
}
