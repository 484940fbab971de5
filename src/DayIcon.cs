/*
 * Displays one day's reward amount and switches between a question mark and a collected state,
 * with an animator that only Animate turns on.
 */
using UnityEngine;
using UnityEngine.UI;


public class DayIcon : MonoBehaviour
{
    [SerializeField]
    Text rewardAmount;

    [SerializeField]
    GameObject questionMarkObj;

    [SerializeField]
    GameObject amountCollectedObj;

    [SerializeField]
    Animator animator;


    public void SetupIconAmount(int amount)
    {
        // Concatenating with an empty string turns the integer into its decimal text.
        rewardAmount.text = string.Empty + amount;
    }

    public void SetCollected(bool collected)
    {
        animator.enabled = false;

        if (collected)
        {
            amountCollectedObj.SetActive(true);
            questionMarkObj.SetActive(false);
        }
        else
        {
            questionMarkObj.SetActive(true);
            amountCollectedObj.SetActive(false);
        }
    }

    public void Animate()
    {
        animator.enabled = true;
    }
}
