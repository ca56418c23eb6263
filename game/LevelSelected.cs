using UnityEngine;

public class LevelSelected : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//点击try again 重玩此关卡
	void tryAgainClick(){
		Application.LoadLevel("challenge01_8_20");
	}
	//点击next 解锁下一关
	void nextUnLockLe(){
		// Progress moves to level 2 only when level 1 was the highest unlocked, so replaying it
		// keeps progress as it is.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
		LevelData._unLockLevels = 2;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
