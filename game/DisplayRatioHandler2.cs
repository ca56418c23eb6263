using UnityEngine;

/// <summary>
/// MainGUI's ratioSetting slot; MainGUI scales its buttons itself and calls nothing of it.
/// </summary>
public class DisplayRatioHandler2 : MonoBehaviour {
}
