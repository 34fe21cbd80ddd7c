/*
 * Animator state callbacks overridden with empty bodies, so update and move events do nothing.
 */
using UnityEngine;

public class AnimController : StateMachineBehaviour {

	override public void OnStateUpdate(Animator animator, 
		AnimatorStateInfo stateInfo, 
		int layerIndex) {
	}

	override public void OnStateMove(Animator animator, 
		AnimatorStateInfo stateInfo, 
		int layerIndex) {
	}
}
