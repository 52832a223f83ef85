/*
 * Handles a hovered wire object that the player repairs with the item named "Tape Duct". Within
 * 1.8 units, the name in playerInventory._itemInHand picks the prompt. With the tape, E plays
 * sounds, turns the FuseboxController on, hides the interactive wires and sets objective 2, and
 * isDone makes this happen once. With anything else, E only plays a clip and can be repeated. The
 * prompts hide on mouse exit or beyond 2 units.
 */
using UnityEngine;
using UnityEngine.UI;

public class WiresController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] buttons;

    [SerializeField]
    private AudioClip[] clips;

    [SerializeField]
    private GameObject fpsController;
  
    private AudioSource audioSource;
    [SerializeField]
    private AudioSource audioSource1;
    [SerializeField]
    private AudioSource audioSource2;

    [SerializeField]
    private bool isDone;
    [SerializeField]
    private GameObject IW;   //IW==>Interactive Wires

    
    void Start ()
    {
        // This is the same component that the tape branch reaches again through GetComponent.
        audioSource = GetComponent<AudioSource>();
    }

    void OnMouseOver()
    {
       if (PlayerCasting.DistanceFromTarget <= 1.8f && !isDone)
        {

            if(fpsController.GetComponent<playerInventory>()._itemInHand=="Tape Duct")
            {
                buttons[0].SetActive(true);
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // Takes the pick-up sound of the scene's InventoryItem named "Tape Duct". If
                    // several match, the last one found wins; if none match, the source keeps its
                    // previous clip.
                    foreach (var item in FindObjectsOfType<InventoryItem>())
                    {
                        if (item._itemName=="Tape Duct")
                        {
                            GetComponent<AudioSource>().clip = item._pickUpSound;

                        }
                    }
                    GetComponent<AudioSource>().Play();
                    audioSource1.clip = clips[0];
                    audioSource1.Play();
                    audioSource2.clip = clips[2];
                    audioSource2.Play();
                    FindObjectOfType<FuseboxController>()._isOn = true;
                    isDone = true;
                    IW.SetActive(false);
                    FindObjectOfType<ObjectiveController>().SendMessage("setNewObjective", 2);
                    foreach (var item in buttons)
                    {
                        item.SetActive(false);
                    }
                }
            }
            else if ( fpsController.GetComponent<playerInventory>()._itemInHand != "Tape Duct" && !isDone)
            {
                buttons[1].SetActive(true);
                if (Input.GetKeyDown(KeyCode.E))
                {
                    audioSource.clip = clips[2];
                    audioSource.Play();
                    foreach (var item in buttons)
                    {
                        item.SetActive(false);
                    }
                }
            }

           
        }
       else if( PlayerCasting.DistanceFromTarget >2f)
        {
            foreach (var item in buttons)
            {
                item.SetActive(false);
            }
        }
    }
    void OnMouseExit()
    {
        foreach (var item in buttons)
        {
            item.SetActive(false);
        }
    }
}
