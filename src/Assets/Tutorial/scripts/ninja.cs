/*
 * Plays a named clip on this object's legacy Animation component.
 */
using UnityEngine;

public class ninja : MonoBehaviour {

public void PlayAnimationClip (string anim) {
	animation.Play(anim);
	}

public void Main() {}
}
