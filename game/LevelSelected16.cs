using UnityEngine;

public class LevelSelected16 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// This is the last level, so there is only a reload of its own scene here.
	/// </summary>
	void tryAgainClick(){
		Application.LoadLevel("challenge16_24_48");
		Debug.Log("try again");
	}
}
