/*
 * Turns the main camera every frame so it keeps facing this object.
 */
using UnityEngine;

[System.Serializable]
public class CameraZoom : MonoBehaviour
{

    public void Update()
    {
        Camera.main.transform.LookAt(this.transform);
    }

}
