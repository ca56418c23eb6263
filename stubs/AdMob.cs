// Stand-in for the AdMob plug-in (an ad service, not rebuilt): there is no ad network here, so
// Show only tells that the banner is shown.
using StandIn;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public void Show() { Engine.Say("ad banner shown"); }
}

// The plug-in's data class; the game calls nothing of it.
[System.Serializable]
public class AdMobPluginDebugRects { }
