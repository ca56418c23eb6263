using UnityEngine;

public class LevelSelected9 : MonoBehaviour {
	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	private void tryAgainClick(){
		Application.LoadLevel("challenge09_8_9");
	}
	private void nextUnLockLe(){
		// Progress reaches 10 only when this level was the highest unlocked. Replays keep it as it
		// is.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 10;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
