/*
 * Swaps the Animator's whole controller for one of three assigned controllers, so UI events or
 * other components can choose talking, second talking or idle animation.
 */
using UnityEngine;

public class ChangeAnimation : MonoBehaviour {
    public Animator animator;
    public RuntimeAnimatorController talkingAnimator;
    public RuntimeAnimatorController talking2Animator;
    public RuntimeAnimatorController idleAnimator;

    public void PlayTalkingAnimation()
    {
        animator.runtimeAnimatorController = talkingAnimator;
    }

    public void PlayTalking2Animation()
    {
        animator.runtimeAnimatorController = talking2Animator;
    }

    public void PlayIdleAnimation()
    {
        animator.runtimeAnimatorController = idleAnimator;
    }
}
