/*
 * Lets the player use a computer. While the object is hovered within 2 units, the E prompt shows.
 * Pressing E opens the screen UI, frees the cursor with a custom texture and disables the
 * first-person controller on player[0]. Nothing in this class clears isInteracting, so the prompt
 * no longer appears after use.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class UseComputer : MonoBehaviour
{
    [SerializeField]
    private GameObject Ebtn;
    [SerializeField]
    private GameObject screenUI;
    [SerializeField]
    private GameObject[] player;
    [SerializeField]
    private Texture2D cursorTexture;

    [SerializeField]
    private bool isInteracting;
    
    
    void OnMouseOver()
    {
        if (!isInteracting)
        {
            if (PlayerCasting.DistanceFromTarget <= 2f)
            {
                Ebtn.SetActive(true);
                if (Input.GetKeyDown(KeyCode.E))
                {
                    enableCS();  //CS==>computer screen

                }
            }
            else if (PlayerCasting.DistanceFromTarget > 2f)
            {
                Ebtn.SetActive(false);
            }
        }


    }
    void OnMouseExit()
    {
        Ebtn.SetActive(false);
    }
    void enableCS()   //CS==>computer screen
    {

        isInteracting = true;
        screenUI.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
        // Vector2.zero puts the cursor hotspot at the texture's top-left corner.
        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);
        Cursor.visible = true;
        player[0].GetComponent<FirstPersonController>().enabled = false;
       


    }



}
