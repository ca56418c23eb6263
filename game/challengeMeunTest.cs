/*
 * Draws a menu of sixteen buttons in a four-by-four grid and loads the scene named by whichever
 * button is clicked. No state is kept: the whole menu is rebuilt on each OnGUI call, and Start and
 * Update do nothing.
 */
using UnityEngine;

public class challengeMeunTest : MonoBehaviour
{	
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity can call this several times per frame, once per GUI event, and GUI.Button returns true
    /// only for the event that completes a click, so each click starts one scene load.
    /// </summary>
    void OnGUI()
    {
        // Each button is 80 by 40 pixels. Columns sit at x = 30, 150, 270 and 390, and rows sit at
        // y = 160, 220, 280 and 340, so numbering runs down each column first.
        if (GUI.Button(new Rect(30, 160, 80, 40), "challenge01"))
        {
            // The string must match a scene name added to the build, or no scene will load.
            Application.LoadLevel("challenge01_8_20");
        }
        
        if (GUI.Button(new Rect(30, 220, 80, 40), "challenge02"))
        {
            Application.LoadLevel("challenge02_12_40");
        }
        if (GUI.Button(new Rect(30, 280, 80, 40), "challenge03"))
        {
            Application.LoadLevel("challenge03_20_60");
        }
        if (GUI.Button(new Rect(30, 340, 80, 40), "challenge04"))
        {
            Application.LoadLevel("challenge04_24_70");
        }
        
        
        // The second column starts here, so challenge05 is drawn at (150, 160), beside
        // challenge01.
        if (GUI.Button(new Rect(150, 160, 80, 40), "challenge05"))
        {
            Application.LoadLevel("challenge05_8_15");
        }
        
        if (GUI.Button(new Rect(150, 220, 80, 40), "challenge06"))
        {
            Application.LoadLevel("challenge06_12_32");
        }
        if (GUI.Button(new Rect(150, 280, 80, 40), "challenge07"))
        {
            Application.LoadLevel("challenge07_20_50");
        }
        if (GUI.Button(new Rect(150, 340, 80, 40), "challenge08"))
        {
            Application.LoadLevel("challenge08_24_60");
        }
        
        
        if (GUI.Button(new Rect(270, 160, 80, 40), "challenge09"))
        {
            Application.LoadLevel("challenge09_8_9");
        }
        
        if (GUI.Button(new Rect(270, 220, 80, 40), "challenge10"))
        {
            Application.LoadLevel("challenge10_12_20");
        }
        if (GUI.Button(new Rect(270, 280, 80, 40), "challenge11"))
        {
            Application.LoadLevel("challenge11_20_48");
        }
        if (GUI.Button(new Rect(270, 340, 80, 40), "challenge12"))
        {
            Application.LoadLevel("challenge12_24_58");
        }
        
        
        if (GUI.Button(new Rect(390, 160, 80, 40), "challenge13"))
        {
            Application.LoadLevel("challenge13_8_7");
        }
        
        if (GUI.Button(new Rect(390, 220, 80, 40), "challenge14"))
        {
            Application.LoadLevel("challenge14_12_15");
        }
        if (GUI.Button(new Rect(390, 280, 80, 40), "challenge15"))
        {
            Application.LoadLevel("challenge15_20_36");
        }
        if (GUI.Button(new Rect(390, 340, 80, 40), "challenge16"))
        {
            Application.LoadLevel("challenge16_24_48");
        }
        
    }
}
