/*
 * Puts two barricades back at their Start-time local positions and fixed yaw angles whenever
 * refresh is set to 0, then sets refresh to 1 so each request resets them once.
 */
using UnityEngine;

[System.Serializable]
public class auto_baricade1 : MonoBehaviour
{
    //перезагружаем баррики
    public int refresh;
    //Баррикады
    public GameObject cop1,
                      cop2;
    //позиция баррикад по умолчанию
    private Vector3 v1,
                    v2;
    //поворот баррикад по умолчанию
    private float r1,
                  r2;

    public void Start()
    {
        v1 = cop1.transform.localPosition;
        v2 = cop2.transform.localPosition;

        r1 = 280;
        r2 = 80;
    }

    public void Update()
    {
        if (refresh == 0)
        {
            cop1.transform.localPosition = v1;
            cop2.transform.localPosition = v2;
            // Only the world yaw is replaced; the current x and z rotation are read back and kept.
            Vector3 rot1 = cop1.transform.eulerAngles;
            rot1.y = r1;
            cop1.transform.eulerAngles = rot1;
            Vector3 rot2 = cop2.transform.eulerAngles;
            rot2.y = r2;
            cop2.transform.eulerAngles = rot2;
            refresh = 1;
        }
    }


}
