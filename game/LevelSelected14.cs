using UnityEngine;

public class LevelSelected14 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void tryAgainClick(){
		Application.LoadLevel("challenge14_12_15");
	}
	void nextUnLockLe(){
		// Progress reaches 15 only when this level was the highest unlocked. Replays leave it.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 15;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
