/*
 * Finds the required AdMobPlugin on the same object at start and calls its Show method once.
 */
using UnityEngine;

[RequireComponent( typeof( AdMobPlugin ) )]
[ExecuteInEditMode]
public class AdMobPluginDebug : MonoBehaviour
{
	AdMobPlugin plugin;
	string lastError;
	public AdMobPluginDebugRects rectangles = new AdMobPluginDebugRects();
	
	void Start()
	{
		plugin = GetComponent<AdMobPlugin>();
		
		plugin.Show();
	}
}
