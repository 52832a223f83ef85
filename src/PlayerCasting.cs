using UnityEngine;

/// <summary>
/// Every frame casts a ray straight ahead and shares the hit distance through a static field, which
/// the interaction scripts compare against their reach limits.
/// </summary>
public class PlayerCasting : MonoBehaviour
{
    public static float DistanceFromTarget;
    public float ToTarget;
    // Use this for initialization
    
    void Start()
    {
        FindObjectOfType<PauseMenu>().SendMessage("PauseGame");
        FindObjectOfType<PauseMenu>().SendMessage("ResumeGame");
    }
    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward),out hit))
        {
            ToTarget = hit.distance;        //find the distance between player and the object in front
            DistanceFromTarget = ToTarget;
        }
    }
}
