// Stand-in for the Standard Assets' FirstPersonController: a behaviour that the scripts enable and
// disable to give the player movement or take it away; moving is the engine's part and is not here.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
    }
}
