/*
 * Keeps the challenge level total and unlocked count in PlayerPrefs and expands them into one lock
 * marker per level.
 */
using UnityEngine;
using System.Collections.Generic;
//用来保存关卡数据
public class LevelData {
	//挑战关卡数据MaxLevels第一个数据，UnLockLevels为第二个数据
	public static int _maxLevels = PlayerPrefs.GetInt("MaxLevels");
	public static int _unLockLevels = PlayerPrefs.GetInt("UnLockedLevels");
	private static string unLock = "unLock";//这个是该关卡已经被解锁
	private static string Locked = "Locked";//这个是该关卡还没有被解锁
	public static List<string> TotalLevels;
	//创建一个列表存放数据
	public static List<string> addLevels(){
		TotalLevels = new List<string>();
		// Reads PlayerPrefs, not the static fields: 16 total and 3 unlocked gives three unLock
		// then thirteen Locked.
		for(int i = 0 ;i< PlayerPrefs.GetInt("UnLockedLevels") ;i++){
			TotalLevels.Add(unLock);
		}
		for(int j=0 ;j <PlayerPrefs.GetInt("MaxLevels")-PlayerPrefs.GetInt("UnLockedLevels");j++){
			TotalLevels.Add(Locked);
		}
		return TotalLevels;
	}
	//记录挑战关卡的最大关卡数和已解锁关卡数
	public static void SaveData(){
		// Both zero, as before any save, defaults to 16 levels with level 1 unlocked.
		if(_maxLevels == 0 && _unLockLevels == 0){
			_maxLevels = 16;
			_unLockLevels = 1;
		}
		PlayerPrefs.SetInt("MaxLevels",_maxLevels);
		PlayerPrefs.SetInt("UnLockedLevels",_unLockLevels);
	}
}
