using UnityEngine;

public class LevelSelected13 : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	private void tryAgainClick(){
		Application.LoadLevel("challenge13_8_7");
	}
	private void nextUnLockLe(){
		// Progress reaches 14 only when this level was the highest unlocked. Replays leave it
		// unchanged.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 14;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
