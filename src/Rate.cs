/*
 * Shows a rating prompt after certain levels end. Start reads the saved 'rate' flag to decide
 * whether prompting is armed. Update makes the dialog visible when GameControlsNew reports a
 * finished game on level 3, 7, 13 or 20, and OnGUI draws the dialog and records the answer.
 */
using UnityEngine;

public class Rate : MonoBehaviour {
    public Texture2D background;
    
    public GUIStyle gsButtonNo;
    public GUIStyle gsButtonYes;
    public GUIStyle gsButtonRate;
    
    private bool visible;
    private bool state;

    private float bgWidth = 300;
    private float bgHeight = 228;

    private float btnWidth = 130;
    private float btnHeight = 83;
    
    // Use this for initialization
    void Start () {
				bgWidth *= Screen.width / Menu.scrWidth;
				bgHeight *= Screen.height / Menu.scrHeight;

        btnWidth *= Screen.width / Menu.scrWidth;
        btnHeight *= Screen.height / Menu.scrHeight;

        // An unset key reads as 0, so the prompt stays armed until the player picks Yes.
        if (PlayerPrefs.GetInt("rate", 0) == 0) { //first run
            state = true;
        } else {
            state = false;
        }
    }
    
    // Update is called once per frame
    void Update () {
        if (state) {
            if (GameControlsNew.end_game_state) {
                if (GameControlsNew.current_level == 3 ||
                    GameControlsNew.current_level == 7 ||
                    GameControlsNew.current_level == 13 ||
                    GameControlsNew.current_level == 20) {
                    visible = true;
                }
            }
        }
    }
    
    void OnGUI()
    {
        
        GUI.depth = 0;
        
        if (visible) {
            // Example at 800x480: the 300x228 background spans x 250 to 550 and starts at 480/1.3
            // - 152, about 217.
            GUI.DrawTexture(new Rect((Screen.width/2) - (bgWidth/2), (Screen.height/1.3f) - (bgHeight / 3f * 2f) , bgWidth, bgHeight), background);
            // The No button ends 5 pixels left of center and Yes starts 5 pixels right of it, both
            // centered vertically on Screen.height / 1.3.
            if (GUI.Button(new Rect((Screen.width / 2) - (btnWidth + 5), (Screen.height /1.3f) - (btnHeight/2), btnWidth, btnHeight), string.Empty, gsButtonNo))
            {
                // Stores 0, so the next run arms the prompt again; only this session stops asking.
                PlayerPrefs.SetInt("rate", 0);
                state = false;
                visible = false;
            }
            
            if (GUI.Button(new Rect((Screen.width / 2) + 5, (Screen.height /1.3f) - (btnHeight/2), btnWidth, btnHeight), string.Empty, gsButtonYes))
            {
                state = false;
                visible = false;
                // Storing 1 disarms the prompt for all later runs, before the store page is
                // opened.
                PlayerPrefs.SetInt("rate", 1);
                string url = "market://details?id=com.jalnolor.policecardriver";
                Application.OpenURL(url);
            }
        }
    }
}
