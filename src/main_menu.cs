/*
 * Runs the menu screen. The background starts opaque and fades to half alpha. Clicking exit hides
 * its button and quits. Releasing the mouse after a play click raises the button group and fades
 * the background back in until level 1 loads. Main must run first to look up the objects by name.
 */
using UnityEngine;

[System.Serializable]
public class main_menu : MonoBehaviour {
    private GUITexture bg,
                       play1,
                       play2,
                       exit1,
                       exit2;
    private GameObject buttons;

    private float tdt;

	// Use this for initialization
    public void Start()
    {
        Color c = bg.color;
        c.a = 1;
        bg.color = c;
	}
	

    public void Update()
    {

        tdt = Time.deltaTime;

        if (bg.color.a > 0.5f && buttons.transform.position.y < 2)
        {
            Color c = bg.color;
            c.a -= tdt * 0.19f;
            bg.color = c;
        }
        else
        {
            // This branch also runs once play was chosen and drops buttons to 0. The release check
            // below lifts it back to 2 in the same frame, so the fade-in keeps going.
            Vector3 pos = buttons.transform.position;
            pos.y = 0;
            buttons.transform.position = pos;

        }

        if (Input.GetMouseButton(0))
        {
            if (play1.HitTest(Input.mousePosition))
            {
                Color c = play1.color;
                c.a = 0;
                play1.color = c;
            }
            if (exit1.HitTest(Input.mousePosition))
            {
                Color c = exit1.color;
                c.a = 0;
                exit1.color = c;
                Application.Quit();
            }
        }
        else
        {
            if (play1.color.a == 0)
            {
                Vector3 pos = buttons.transform.position;
                pos.y = 2;
                buttons.transform.position = pos;
            }
        }

        if (buttons.transform.position.y > 1)
        {

            Color c = bg.color;
            c.a += tdt * 0.19f;
            bg.color = c;
            // Rising from half alpha at 0.19 per second, this takes about 3.2 seconds.
            if (bg.color.a > 1.1f)
            {
                Application.LoadLevel(1);
            }
        }

	}

    public void Main()
    {


        bg = GameObject.Find("bg").guiTexture;
        play1 = GameObject.Find("play1").guiTexture;
        play2 = GameObject.Find("play2").guiTexture;
        exit1 = GameObject.Find("exit1").guiTexture;
        exit2 = GameObject.Find("exit2").guiTexture;

        buttons = GameObject.Find("buttons");



    }
}
