using UnityEngine;

/// <summary>
/// One item of the inventory, carried by the items holder once per item. Its held model is _prefab.
/// </summary>
public class InventoryItem : MonoBehaviour
{
    public string _itemName;
    public GameObject _prefab;
    public string _information;
    public AudioClip _pickUpSound;
}
