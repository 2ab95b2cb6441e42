/*
 * Once at start, rescales an attached GUI texture and text from a 480x320 layout to the screen
 * size, then destroys this component.
 */
using UnityEngine;
 
[System.Serializable]
public class GUI_fix_resolution : MonoBehaviour {
	
		
	private float width;
	private float height;
	public float text_height; //тут выставляешь размер шрифта для 480х320

	// Use this for initialization
	public void Start () {

		if (guiTexture)
		{
			width = 480/guiTexture.pixelInset.width;
			height = 320/guiTexture.pixelInset.height;
			guiTexture.pixelInset = new Rect (0,0, Screen.width/width, Screen.height/height);
		}



		if (guiText)
		{
			// Text 20 high on a 640-pixel-high screen gives 640/(320/20) = 40.
			height = Screen.height/(320/text_height);
			guiText.fontSize = (int)height;
		}

        Destroy(this);
	}


}
