/*
 * When an animator state exits, switches the whole Animator off unless its kiete_flag bool
 * parameter is true.
 */
using UnityEngine;

public class animeDisableSelf:StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("dsadsaads");

        if (!animator.GetBool("kiete_flag"))
        {
            animator.enabled = false;
        }
    }
}
