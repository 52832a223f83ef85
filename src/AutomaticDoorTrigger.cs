/*
 * Opens the door with a sound when anything enters this trigger, and closes it on exit.
 */
using UnityEngine;

public class AutomaticDoorTrigger : MonoBehaviour
{
    [SerializeField] private GameObject door;
    [SerializeField] private AudioSource audio;

    private void OnTriggerEnter()
    {
        // PlayQueued waits for any playing clip to end, so a quick exit still finishes opening
        // first.
        door.GetComponent<Animation>().PlayQueued("SlidingDoorAnimOpen");
        audio.Play();
    }

    private void OnTriggerExit()
    {
        door.GetComponent<Animation>().PlayQueued("SlidingDoorAnimClose");
        audio.Play();
    }
}
