/*
 * Draws the challenge level-select screen as a 4-by-4 grid of buttons laid out for a 480-by-800
 * reference screen, and opens any level marked unlocked. Awake computes the scale, and Start
 * ensures PlayerPrefs hold the level counts via LevelData.SaveData. Each OnGUI pass rebuilds
 * LevelData's lock list to label and gate every button. Holding Escape returns to the main scene.
 */
using UnityEngine;


public class MainGUI : MonoBehaviour
{
	public float m_fScreenWidth = 480.0f;			// 自分で作ったアプリの基準とする横サイズ
	public float m_fScreenHeight = 800.0f;			// 自分で作ったアプリの基準とする縦サイズ
	public float m_fScaleWidth;					// 横方向へのスケール値
	public float m_fScaleHeight;					// 縦方向へのスケール値
	public DisplayRatioHandler2 ratioSetting;
	/// <summary>
	/// Total number of challenge levels, read once in Start after SaveData has written it.
	/// </summary>
	int MaxLevel;
	private LevelData ld;
	private float guiRatio;
	private Vector3 guiScale;
	bool showLevelButtons = true;
	/// <summary>
	/// One style per button in grid order: levelStyle01 is level 1 at top left, levelStyle16 is
	/// level 16 at bottom right.
	/// </summary>
	public GUIStyle levelStyle01;
	public GUIStyle levelStyle02;
	public GUIStyle levelStyle03;
	public GUIStyle levelStyle04;
	public GUIStyle levelStyle05;
	public GUIStyle levelStyle06;
	public GUIStyle levelStyle07;
	public GUIStyle levelStyle08;
	public GUIStyle levelStyle09;
	public GUIStyle levelStyle10;
	public GUIStyle levelStyle11;
	public GUIStyle levelStyle12;
	public GUIStyle levelStyle13;
	public GUIStyle levelStyle14;
	public GUIStyle levelStyle15;
	public GUIStyle levelStyle16;
	
	void Awake()
	{
		// Float division, e.g. a 720-pixel-wide screen gives 720 / 480 = 1.5.
		m_fScaleWidth = Screen.width / m_fScreenWidth;				// 横方向へのスケールを取得
		m_fScaleHeight = Screen.height / m_fScreenHeight;					// 縦方向へのスケールを取得

		// Only the width ratio drives the GUI scale, and it is used for both x and y so buttons
		// stay square.
		guiRatio = Screen.width / m_fScreenWidth;
		guiScale = new Vector3(guiRatio, guiRatio, 1);
		
	}
	//选择关卡的地方
	void Start()
	{
		// Must run before MaxLevels is read: on a first launch it stores 16 levels with one
		// unlocked, so OnGUI has 16 entries to index.
		LevelData.SaveData();
		MaxLevel = PlayerPrefs.GetInt("MaxLevels");
	}
	
	void OnGUI()
	{
		// Scales every GUI rectangle by guiRatio and shifts the origin by guiRatio pixels; ratio
		// 1.5 puts the first button at 76.5,226.5 with size 120.
		GUI.matrix = Matrix4x4.TRS(new Vector3(guiScale.x,guiScale.y), Quaternion.identity, guiScale);
		
		if (showLevelButtons)
		{
			//为了方便管理关卡 写成这啰嗦的判断。之前用一个判断来的，后来发现关卡数多了之后有bug 就改成这种无脑判断、
			if(GUI.Button(new Rect(50.0f,150.0f,80.0f,80.0f),LevelData.addLevels()[0],levelStyle01)){
				// addLevels rebuilds the list from PlayerPrefs on each call; indexes 0 to 15 need
				// MaxLevels of at least 16, or the lookup is out of range.
				if(LevelData.addLevels()[0] == "unLock"){
					// The LevelSelected scripts compare LevelId with LevelData._unLockLevels
					// before raising the unlocked count.
					PlayerPrefs.SetInt("LevelId",1);
					// Scenes load by build index, from 30 for level 1 to 45 for level 16, always
					// LevelId plus 29.
					Application.LoadLevel(30);
				}
			}
			if(GUI.Button(new Rect(150.0f,150.0f,80.0f,80.0f),LevelData.addLevels()[1],levelStyle02)){
				if(LevelData.addLevels()[1] == "unLock"){
					PlayerPrefs.SetInt("LevelId",2);
					Application.LoadLevel (31);
				}
			}
			if(GUI.Button(new Rect(250.0f,150.0f,80.0f,80.0f),LevelData.addLevels()[2],levelStyle03)){
				if(LevelData.addLevels()[2] == "unLock"){
					PlayerPrefs.SetInt("LevelId",3);
					Application.LoadLevel (32);
				}
			}
			if(GUI.Button(new Rect(350.0f,150.0f,80.0f,80.0f),LevelData.addLevels()[3],levelStyle04)){
				if(LevelData.addLevels()[3] == "unLock"){
					PlayerPrefs.SetInt("LevelId",4);
					Application.LoadLevel (33);
				}
			}
			//------------------------------------------------
			if(GUI.Button(new Rect(50.0f,250.0f,80.0f,80.0f),LevelData.addLevels()[4],levelStyle05)){
				if(LevelData.addLevels()[4] == "unLock"){
					PlayerPrefs.SetInt("LevelId",5);
					Application.LoadLevel (34);
				}
			}
			if(GUI.Button(new Rect(150.0f,250.0f,80.0f,80.0f),LevelData.addLevels()[5],levelStyle06)){
				if(LevelData.addLevels()[5] == "unLock"){
					PlayerPrefs.SetInt("LevelId",6);
					Application.LoadLevel (35);
				}
			}
			if(GUI.Button(new Rect(250.0f,250.0f,80.0f,80.0f),LevelData.addLevels()[6],levelStyle07)){
				if(LevelData.addLevels()[6] == "unLock"){
					PlayerPrefs.SetInt("LevelId",7);
					Application.LoadLevel (36);
				}
			}
			if(GUI.Button(new Rect(350.0f,250.0f,80.0f,80.0f),LevelData.addLevels()[7],levelStyle08)){
				if(LevelData.addLevels()[7] == "unLock"){
					PlayerPrefs.SetInt("LevelId",8);
					Application.LoadLevel (37);
				}
			}
			//--------------------------------------------------------
			if(GUI.Button(new Rect(50.0f,350.0f,80.0f,80.0f),LevelData.addLevels()[8],levelStyle09)){
				if(LevelData.addLevels()[8] == "unLock"){
					PlayerPrefs.SetInt("LevelId",9);
					Application.LoadLevel (38);
				}
			}
			if(GUI.Button(new Rect(150.0f,350.0f,80.0f,80.0f),LevelData.addLevels()[9],levelStyle10)){
				if(LevelData.addLevels()[9] == "unLock"){
					PlayerPrefs.SetInt("LevelId",10);
					Application.LoadLevel (39);
				}
			}
			if(GUI.Button(new Rect(250.0f,350.0f,80.0f,80.0f),LevelData.addLevels()[10],levelStyle11)){
				if(LevelData.addLevels()[10] == "unLock"){
					PlayerPrefs.SetInt("LevelId",11);
					Application.LoadLevel (40);
				}
			}
			if(GUI.Button(new Rect(350.0f,350.0f,80.0f,80.0f),LevelData.addLevels()[11],levelStyle12)){
				if(LevelData.addLevels()[11] == "unLock"){
					PlayerPrefs.SetInt("LevelId",12);
					Application.LoadLevel (41);
				}
			}
			//-----------------------------------------------------
			if(GUI.Button(new Rect(50.0f,450.0f,80.0f,80.0f),LevelData.addLevels()[12],levelStyle13)){
				if(LevelData.addLevels()[12] == "unLock"){
					PlayerPrefs.SetInt("LevelId",13);
					Application.LoadLevel (42);
				}
			}
			if(GUI.Button(new Rect(150.0f,450.0f,80.0f,80.0f),LevelData.addLevels()[13],levelStyle14)){
				if(LevelData.addLevels()[13] == "unLock"){
					PlayerPrefs.SetInt("LevelId",14);
					Application.LoadLevel (43);
				}
			}
			if(GUI.Button(new Rect(250.0f,450.0f,80.0f,80.0f),LevelData.addLevels()[14],levelStyle15)){
				if(LevelData.addLevels()[14] == "unLock"){
					PlayerPrefs.SetInt("LevelId",15);
					Application.LoadLevel (44);
				}
			}
			if(GUI.Button(new Rect(350.0f,450.0f,80.0f,80.0f),LevelData.addLevels()[15],levelStyle16)){
				if(LevelData.addLevels()[15] == "unLock"){
					PlayerPrefs.SetInt("LevelId",16);
					Application.LoadLevel (45);
				}
			}			
		}
	}
	private void purchasedChallengeCon(){
		// Each assignment overwrites the last, so the net result is 16 unlocked levels, which
		// SaveData writes; its default branch is skipped because the count is nonzero.
		LevelData._unLockLevels = 2;
		LevelData._unLockLevels = 3;
		LevelData._unLockLevels = 4;
		LevelData._unLockLevels = 5;
		LevelData._unLockLevels = 6;
		LevelData._unLockLevels = 7;
		LevelData._unLockLevels = 8;
		LevelData._unLockLevels = 9;
		LevelData._unLockLevels = 10;
		LevelData._unLockLevels = 11;
		LevelData._unLockLevels = 12;
		LevelData._unLockLevels = 13;
		LevelData._unLockLevels = 14;
		LevelData._unLockLevels = 15;
		LevelData._unLockLevels = 16;
		LevelData.SaveData();
	}
	//返回到挑战关卡界面
	void backToChallengeLevels(){
		Application.LoadLevel("challengeTestScene");
	}
	void Update ()
	{
		//监听手机的返回键
		if(Input.GetKey(KeyCode.Escape))
		{
			// GetKey is true on every frame the key is held, so the load is requested each frame
			// until the scene changes.
			Application.LoadLevel("mainScene");
		}
	}
}
