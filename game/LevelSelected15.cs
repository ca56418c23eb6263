using UnityEngine;

public class LevelSelected15 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void tryAgainClick(){
		Application.LoadLevel("challenge15_20_36");
	}
	void nextUnLockLe(){
		// Progress reaches 16 only when this level was the highest unlocked. Replays leave it.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 16;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
