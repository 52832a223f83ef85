/*
 * Holds only the _isOn flag, which repairing the wires turns true.
 */
using UnityEngine;

public class FuseboxController : MonoBehaviour
{
    public bool _isOn;
}
