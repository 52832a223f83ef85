using UnityEngine;

public class soundController : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Plays this object's AudioSource on every left click, wherever the cursor is.
        if (Input.GetMouseButtonDown(0))
        {
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
