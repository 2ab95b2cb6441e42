/*
 * Leapfrogs two road segments to make an endless track. Once this object passes 100 units beyond
 * the current segment's z, that segment jumps 1930 forward and scene switches, so scene1 and
 * scene2 alternate.
 */
using UnityEngine;

[System.Serializable]
public class noend : MonoBehaviour
{
    public GameObject scene1;
    public GameObject scene2;
    public float longZ;
    public int scene;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (scene == 0)
        {
            // Only the segment named by scene is checked, so each segment moves once per turn.
            if (transform.position.z > scene1.transform.position.z + 100)
            {
                Vector3 positions = scene1.transform.position;
                positions.z = scene1.transform.position.z + 1930;
                scene1.transform.position = positions;
                scene = 1;
            }
        }
        else
        {
            if (transform.position.z > scene2.transform.position.z + 100)
            {
                Vector3 positions = scene2.transform.position;
                positions.z = scene2.transform.position.z + 1930;
                scene2.transform.position = positions;
                scene = 0;
            }
        }
    }

    public virtual void Main()
    {
        scene1 = GameObject.Find("scene1");
        scene2 = GameObject.Find("scene2");
    }
}
