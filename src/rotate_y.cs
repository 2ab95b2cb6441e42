using UnityEngine;
[System.Serializable]
public class rotate_y : MonoBehaviour {

	public float speed;
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		
	





		// speed is in degrees per second around the local up axis.
		transform.Rotate(Vector3.up * Time.deltaTime * speed);

		
	}
}
