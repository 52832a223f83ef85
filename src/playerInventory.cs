/*
 * Keeps the player's hand and inventory state. Update toggles the inventory panel on I, freezing
 * the first-person controller and freeing the cursor while the panel is open, and toggles the
 * flashlight on F. Each item button handler hides every model under fpsHolder, then searches the
 * InventoryItem components on itemsScriptController for one fixed name. It shows that item's
 * model, records the name, shows its information text and plays its pick-up sound. WiresController
 * reads the recorded name in _itemInHand to decide whether the tape is held.
 */
using Invector.charactherController.vItemManager;
using TMPro;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class playerInventory : MonoBehaviour
{
    

    //Declerations

    [SerializeField]
    private GameObject itemsHolder;
    [SerializeField]
    private GameObject inventoryUI;
    [SerializeField]
    private GameObject fpsController;
    [SerializeField]
    private GameObject fpsHolder;
    [SerializeField]
    private string itemInHand;
    /// <summary>
    /// Public copy of itemInHand that other scripts read. Every handler writes both fields so they
    /// stay equal, and an empty string means bare hands.
    /// </summary>
    public string _itemInHand;
    [SerializeField]
    private GameObject spotLight;
    [SerializeField]
    private bool flashlightIsOn;
    [SerializeField]
    private AudioSource flashlightSound;
    [SerializeField]
    private TextMeshProUGUI txtInfo;
    [SerializeField]
    private GameObject itemsScriptController;

    // Update is called once per frame
    void Update()
    {
        // The panel's own active state serves as the open flag, so the controller, cursor lock and
        // visibility change together with it.
        if (Input.GetKeyDown(KeyCode.I))
        {
            if (inventoryUI.activeSelf == false)   // it shows the UI of the system
            {
                inventoryUI.SetActive(true);
                // Disabling FirstPersonController stops mouse look and movement, so the cursor can
                // be used on the panel.
                fpsController.GetComponent<FirstPersonController>().enabled = false;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
            else if (inventoryUI.activeSelf == true)
            {
                inventoryUI.SetActive(false);
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                fpsController.GetComponent<FirstPersonController>().enabled = true;
            }
        }

        // flashlightIsOn mirrors the spotlight's active state. The click sound plays on every
        // press, whether switching on or off.
        if (Input.GetKeyDown(KeyCode.F))  //Flashlight system
        {
            if (flashlightIsOn==false)
            {
                flashlightIsOn = true;
                spotLight.SetActive(true);
            }
            else if (flashlightIsOn==true)
            {
                flashlightIsOn = false;
                spotLight.SetActive(false);

            }
            flashlightSound.Play();
        }


    }

    /// <summary>
    /// Hides every model under fpsHolder before showing the chosen one. If no InventoryItem on
    /// itemsScriptController has this name, the models stay hidden but itemInHand and the info text
    /// keep their previous values.
    /// </summary>
    public void itemKey_Clicked()  //button .. Casting the item with the same name on fps hand
    {

        if (fpsHolder.gameObject.transform.childCount>0)
        {

            for (int i=0; i < fpsHolder.gameObject.transform.childCount;i++)
            {
                fpsHolder.gameObject.transform.GetChild(i).gameObject.SetActive(false);

            }
        }

        // GetComponents returns every InventoryItem on the controller, and each one whose name
        // matches is shown. With duplicates, the last match sets the text and sound.
        foreach (InventoryItem item in itemsScriptController.GetComponents<InventoryItem>())
        {

            if (item._itemName=="Main_Door_Key")
            {

                item._prefab.SetActive(true);
                itemInHand = item._itemName;
                _itemInHand = itemInHand;
                txtInfo.text = item._information;
                // The shared AudioSource on itemsScriptController gets its clip replaced, and Play
                // restarts it, so a new selection cuts off the previous pick-up sound.
                itemsScriptController.GetComponent<AudioSource>().clip = item._pickUpSound;
                itemsScriptController.GetComponent<AudioSource>().Play();

            }


        }
    }

    /// <summary>
    /// Same steps as the key button, looking for "Screwdriver".
    /// </summary>
    public void itemSD_Clicked()  //button .. Casting the item with the same name on fps hand  SD==>ScrewDriver
    {

        if (fpsHolder.gameObject.transform.childCount > 0)
        {

            for (int i = 0; i < fpsHolder.gameObject.transform.childCount; i++)
            {
                fpsHolder.gameObject.transform.GetChild(i).gameObject.SetActive(false);

            }
        }

        foreach (InventoryItem item in itemsScriptController.GetComponents<InventoryItem>())
        {

            if (item._itemName == "Screwdriver")
            {

                item._prefab.SetActive(true);
                itemInHand = item._itemName;
                _itemInHand = itemInHand;
                txtInfo.text = item._information;
                itemsScriptController.GetComponent<AudioSource>().clip = item._pickUpSound;
                itemsScriptController.GetComponent<AudioSource>().Play();

            }


        }
    }
    /// <summary>
    /// WiresController requires this selection, since it checks _itemInHand for exactly "Tape
    /// Duct".
    /// </summary>
    public void itemTape_Clicked()  //button .. Casting the item with the same name on fps hand  
    {

        if (fpsHolder.gameObject.transform.childCount > 0)
        {

            for (int i = 0; i < fpsHolder.gameObject.transform.childCount; i++)
            {
                fpsHolder.gameObject.transform.GetChild(i).gameObject.SetActive(false);

            }
        }

        foreach (InventoryItem item in itemsScriptController.GetComponents<InventoryItem>())
        {

            if (item._itemName == "Tape Duct")
            {

                item._prefab.SetActive(true);
                itemInHand = item._itemName;
                _itemInHand = itemInHand;
                txtInfo.text = item._information;
                itemsScriptController.GetComponent<AudioSource>().clip = item._pickUpSound;
                itemsScriptController.GetComponent<AudioSource>().Play();

            }


        }
    }
    /// <summary>
    /// Same steps, for "KeyToFuseRoom".
    /// </summary>
    public void itemKeyToFuseRoom_Clicked()  //button .. Casting the item with the same name on fps hand  
    {

        if (fpsHolder.gameObject.transform.childCount > 0)
        {

            for (int i = 0; i < fpsHolder.gameObject.transform.childCount; i++)
            {
                fpsHolder.gameObject.transform.GetChild(i).gameObject.SetActive(false);

            }
        }

        foreach (InventoryItem item in itemsScriptController.GetComponents<InventoryItem>())
        {

            if (item._itemName == "KeyToFuseRoom")
            {

                item._prefab.SetActive(true);
                itemInHand = item._itemName;
                _itemInHand = itemInHand;
                txtInfo.text = item._information;
                itemsScriptController.GetComponent<AudioSource>().clip = item._pickUpSound;
                itemsScriptController.GetComponent<AudioSource>().Play();

            }


        }
    }
    public void itemCross_Clicked()  //button .. Casting the item with the same name on fps hand 
    {

        if (fpsHolder.gameObject.transform.childCount > 0)
        {

            for (int i = 0; i < fpsHolder.gameObject.transform.childCount; i++)
            {
                fpsHolder.gameObject.transform.GetChild(i).gameObject.SetActive(false);

            }
        }

        foreach (InventoryItem item in itemsScriptController.GetComponents<InventoryItem>())
        {

            if (item._itemName == "Cross")
            {

                item._prefab.SetActive(true);
                itemInHand = item._itemName;
                _itemInHand = itemInHand;
                txtInfo.text = item._information;
                itemsScriptController.GetComponent<AudioSource>().clip = item._pickUpSound;
                itemsScriptController.GetComponent<AudioSource>().Play();
                // Selecting the cross also sets crossSeq on the scene's BlackCapeController for
                // each matching item, while the other handlers only change the hand.
                FindObjectOfType<BlackCapeController>().crossSeq = true;

            }


        }
    }
    /// <summary>
    /// This hides the held models, empties the hand and resets the info text.
    /// </summary>
    public void bareHandsItem_Clicked()
    {
        if (fpsHolder.gameObject.transform.childCount > 0)
        {

            for (int i = 0; i < fpsHolder.gameObject.transform.childCount; i++)
            {
                fpsHolder.gameObject.transform.GetChild(i).gameObject.SetActive(false);

            }
        }
        // The empty name fails WiresController's tape test, which sends it to its wrong-item
        // branch.
        itemInHand = "";
        _itemInHand = itemInHand;
        txtInfo.text = "Empty";
    }
}
