using UnityEngine;

[System.Serializable]
public class shipi1 : MonoBehaviour {







    // Use this for initialization
    public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

    public void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.name == "controller")
        {
            // Affects only the object named controller; each entry cuts its speed by a third, so
            // 12 becomes 8.
            other.gameObject.GetComponent<controller>().speed = other.gameObject.GetComponent<controller>().speed - other.gameObject.GetComponent<controller>().speed / 3; 
        }
    }

}
