using UnityEngine;
public class LevelSelected12 : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	//Try again 
	private void tryAgainClick(){
		Application.LoadLevel("challenge12_24_58");
	}
	//next
	private void nextUnLockLe(){
		// Only finishing the highest unlocked level raises progress to 13. Replaying an earlier
		// level leaves it unchanged.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 13;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
