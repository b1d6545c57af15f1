/*
 * Destroys its own object once animator layer 0 reaches a state tagged INVISIBLE.
 */
using UnityEngine;

public class OneShotEffect : MonoBehaviour {
	const string ANIM_IDLE = "IDLE";
	const string ANIM_INVISIBLE = "INVISIBLE";
	
	Animator myAnim;

	void Start () {
		myAnim = GetComponent<Animator>();
	}

	void Update () {
		AnimatorStateInfo aInfo = myAnim.GetCurrentAnimatorStateInfo(0);
		if (aInfo.IsTag(ANIM_INVISIBLE)) {
			Destroy(gameObject);
		}
	}
}
