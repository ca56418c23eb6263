using UnityEngine;

public class LevelSelected4 : MonoBehaviour {
	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
	}
	//点击try again 重玩此关卡
	private void tryAgainClick(){
		Application.LoadLevel("challenge04_24_70");
	}
	//点击next 解锁下一关
	private void nextUnLockLe(){
		// Only finishing the highest unlocked level raises progress to 5. Replaying an earlier
		// level leaves it unchanged.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 5;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
