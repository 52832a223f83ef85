/*
 * Runs a one-time interaction on the hovered object. When PlayerCasting reports the player within
 * 1.8 units and E is pressed, it plays the "Suicide" animation, queues two sound clips and the
 * canvas transition, then loads build scene 5 after 18 seconds. isDone blocks any repeat. The
 * prompt buttons show while the player is close and hide on mouse exit, after use, or beyond 2
 * units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RopeCommitSuicide : MonoBehaviour
{
    [SerializeField]
    private GameObject[] buttons;

    [SerializeField]
    private GameObject animationC;

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioSource audioSource1;

    [SerializeField]
    private AudioClip[] clips;
    [SerializeField]
    private GameObject canvas;

    [SerializeField]
    private bool isDone;

    void OnMouseOver()
    {
        if (PlayerCasting.DistanceFromTarget <= 1.8f && !isDone)
        {
            buttons[0].SetActive(true);
            if (Input.GetKeyDown(KeyCode.E))
            {
                isDone = true;
                animationC.GetComponent<Animation>().Play("Suicide");
                audioSource.clip = clips[0];
                audioSource1.clip = clips[1];
                // Both delays count from this call: the first clip starts at 2.5 s and the second
                // at 10.5 s, both before the scene load at 18 s.
                audioSource.PlayDelayed(2.5f);
                audioSource1.PlayDelayed(10.5f);
                canvas.GetComponent<Animation>().Play("introToAnotherScene");
                StartCoroutine("AS");
                foreach (var item in buttons)
                {
                    item.SetActive(false);
                }
                

            }
        }
        else if (PlayerCasting.DistanceFromTarget > 2f)
        {
            foreach (var item in buttons)
            {
                item.SetActive(false);
            }
        }
    }
    private IEnumerator AS()
    {         //AS==>async  Scene
        
        yield return new WaitForSeconds(18);
        SceneManager.LoadSceneAsync(5);

    }
    void OnMouseExit()
    {
        foreach (var item in buttons)
        {
            item.SetActive(false);
        }
    }
}
