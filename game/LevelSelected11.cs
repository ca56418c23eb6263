using UnityEngine;

public class LevelSelected11 : MonoBehaviour 
{
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	//Try again 
	private void tryAgainClick()
	{
		Application.LoadLevel("challenge11_20_48");
	}
	private void nextUnLockLe(){
		// Only finishing the highest unlocked level raises progress to 12. Replaying an earlier
		// level leaves it unchanged.
		if(PlayerPrefs.GetInt("LevelId") == LevelData._unLockLevels){
			LevelData._unLockLevels = 12;
		}
		LevelData.SaveData();
		Application.LoadLevel("challengeTestScene");
	}
}
