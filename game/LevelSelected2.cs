using UnityEngine;

public class LevelSelected2 : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}
	private void tryAgainClick(){
		Application.LoadLevel("challenge02_12_40");
	}
	//点击next 解锁下一关
	private void nextUnLockLe(){
		// Progress moves to 3 only when this level was the highest unlocked. Replays keep it as it
		// is.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 3;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
