/*
 * Flips the object half a turn about z whenever the timer passes speed; random starts stagger
 * copies.
 */
using UnityEngine;

public class rotate_z : MonoBehaviour {

public float speed;
private float time;

public void Start() {
	time = Random.Range(0,1f);
	}

public void Update() {
	time+=Time.deltaTime;
	if(time > speed) {
		transform.Rotate (Vector3.forward * 180);
		time=0;
		}
	}

public void Main() {}
}
