/*
 * Sets the animator's Visible flag only when the requested value differs.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	[SerializeField]
	private Animator animator;

	public void Action(bool value) {
		if (animator.GetBool ("Visible") != value) {
			animator.SetBool ("Visible", value);
		}
	}
}
