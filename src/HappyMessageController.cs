/*
 * Displays a text message and drives its show and hide through the Animator integer parameter
 * "state": showing sets the text and state 1, and hiding moves 1 to 2.
 */
using UnityEngine;

public class HappyMessageController : MonoBehaviour {
    private Animator mAnimator;
    public TMPro.TextMeshPro mMessage;
    private int mAnimatorStateIdHash;

    void Awake() {
        mAnimator = gameObject.GetComponent<Animator>();
        mAnimatorStateIdHash = Animator.StringToHash("state");
        // Starts hidden until ShowMessage activates it.
        gameObject.SetActive(false);
    }

    public void ShowMessage(string message) {
        SetMessage(message);        
        // Activation comes first because an inactive Animator does not take parameter changes.
        gameObject.SetActive(true);
        mAnimator.SetInteger(mAnimatorStateIdHash, 1);
    }

    public void HideMessage() {
        // Only state 1 moves to 2, so hiding when nothing is shown does nothing.
        if (mAnimator!=null&&mAnimator.GetInteger(mAnimatorStateIdHash) == 1) {
            mAnimator.SetInteger(mAnimatorStateIdHash, 2);
        }
    }

    public void SetMessage(string message) {
        if (mMessage != null) {
            mMessage.text = message;
        }
    }

    public void SetInactive() {
        // Hides outright and leaves the animator state unchanged.
        gameObject.SetActive(false);
    }
}
