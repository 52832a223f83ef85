using TMPro;
using UnityEngine;

public class ObjectiveController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI objectiveText;
    [SerializeField]
    private string[] objectives;

    // Sent by the scripts that complete an objective. objectives is indexed by objective number.
    void setNewObjective(int objective)
    {
        objectiveText.text = objectives[objective];
    }
}
