/*
 * Holds only the crossSeq flag, which the cross button turns true.
 */
using UnityEngine;

public class BlackCapeController : MonoBehaviour
{
    public bool crossSeq;
}
