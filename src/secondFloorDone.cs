/*
 * When the object named FPSController enters this trigger, it advances to objective 3 and
 * deactivates itself, so it fires once.
 */
using UnityEngine;

public class secondFloorDone : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.name == "FPSController")
        {
            FindObjectOfType<ObjectiveController>().SendMessage("setNewObjective", 3);
            this.gameObject.SetActive(false);
        }

    }
}
