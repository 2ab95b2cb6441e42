using UnityEngine;

/// <summary>
/// Shared holder for extra effects; Start and Update do nothing.
/// </summary>
[System.Serializable]
public class additional_effect : MonoBehaviour {
	//общий класс для доп эффектов вроде покрышек или обломков)



	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
