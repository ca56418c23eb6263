using UnityEngine;

public class LevelSelected10 : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	//Try again 重玩
	private void tryAgainClick(){
		Application.LoadLevel("challenge10_12_20");
	}
	////点击next 解锁下一关
	private void nextUnLockLe(){
		// Only finishing the highest unlocked level raises progress to 11. Replaying an earlier
		// level leaves it unchanged.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 11;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
