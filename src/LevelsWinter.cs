/*
 * Draws the winter level grid: 40 buttons in a 10-column layout, each styled by the saved state at
 * key '<40+n>d'. The winter levels therefore read keys 41d to 80d while their buttons are labelled
 * 1 to 40. State 0 draws a button that does nothing, and states 1 to 4 draw a numbered, styled
 * button. A click stores the 1-based winter level in GameControlWinter.currentLevel and loads
 * scene 4. Start scales sizes from Menu's 800x480 reference before OnGUI lays out the buttons.
 */
using UnityEngine;

public class LevelsWinter : MonoBehaviour {
    public Texture2D texture1Star;
    public Texture2D texture2Star;
    public Texture2D texture3Star;
    public Texture2D textureLocked;
    public Texture2D textureOpen;

    public Font fontPricedown;
    
    public GUIStyle gs1Star;
    public GUIStyle gs2Star;
    public GUIStyle gs3Star;
    public GUIStyle gsLocked;
    public GUIStyle gsOpen;

    private float width = 70;
    private float height = 70;

    /// <summary>
    /// Holds 50 slots, but Start fills and OnGUI reads only the first 40.
    /// </summary>
    private Rect[] position = new Rect[50];

    private Rect homePosition;

    private bool startState;
    public Texture2D loadingTexture;
    
    private float loadingTextureWidth = Menu.scrWidth;
    private float loadingTextureHeight = Menu.scrHeight;
    

    // Use this for initialization
    void Start () {
		gs1Star.normal.background = texture1Star;
		gs1Star.font = fontPricedown;
		gs1Star.fontSize = 25;
		gs1Star.normal.textColor = Color.white;
		gs1Star.alignment = TextAnchor.MiddleCenter;
            
		gs2Star.normal.background = texture2Star;
		gs2Star.font = fontPricedown;
		gs2Star.fontSize = 25;
		gs2Star.normal.textColor = Color.white;
		gs2Star.alignment = TextAnchor.MiddleCenter;
            
		gs3Star.normal.background = texture3Star;
		gs3Star.font = fontPricedown;
		gs3Star.fontSize = 25;
		gs3Star.normal.textColor = Color.white;
		gs3Star.alignment = TextAnchor.MiddleCenter;
            
		gsLocked.normal.background = textureLocked;

		gsOpen.normal.background = textureOpen;
		gsOpen.font = fontPricedown;
		gsOpen.fontSize = 25;
		gsOpen.normal.textColor = Color.white;
		gsOpen.alignment = TextAnchor.MiddleCenter;

				// Multiplying the reference size by Screen.width / scrWidth yields the screen
				// size, so the loading image fills the screen.
				loadingTextureWidth *= Screen.width / Menu.scrWidth;
				loadingTextureHeight *= Screen.height / Menu.scrHeight;

        width *= Screen.width / Menu.scrWidth;
        height *= Screen.height / Menu.scrHeight;

        // Opens winter level 1 on first run. Its key is 41d because keys 1d to 40d are read by the
        // other grid.
        if (PlayerPrefs.GetInt("41d", 0) == 0) { 
            PlayerPrefs.SetInt("41d", 4); //4 marks an open level
        }
        
        homePosition = new Rect(width / 2, 65, width, height);

        int j = 0;

        // Rows are counted from 1, so the first row already sits one row-height plus 17 pixels
        // down.
        for (int i = 0; i < 40; i++) {
            if (i % 10 == 0) {
                j++;
            }

            position[i] = new Rect((i % 10) * (width + 2) + (width * 0.6f), (height + 2) * j + 15, width, height);   
        }
    }
    
    // Update is called once per frame
    void Update () {
        if (Input.GetKey(KeyCode.Escape)) {
            Application.LoadLevel(0);
        }
    }
    
    void OnGUI()
    {
        for (int i = 0; i < 40; i++)//40 is level number
        {
            // Example: i = 0 reads key 41d, labels the button 1 and, on click, sets currentLevel
            // to 1, not 41.
            if (PlayerPrefs.GetInt((40+i+1)+"d", 0) == 0)
            {
                if (GUI.Button(position[i], string.Empty, gsLocked))
                {

                }
            }

            // Each state value has its own branch and at most one matches, so each level draws one
            // button, or none for a value outside 0 to 4.
            if (PlayerPrefs.GetInt((40 + i + 1) + "d", 0) == 1 && GUI.Button(position[i], (i + 1) + string.Empty, gs1Star)){
                GameControlWinter.currentLevel = (i+1);
                Application.LoadLevel(4);
								startState = true;
            }
            
            if (PlayerPrefs.GetInt((40 + i + 1) + "d", 0) == 2 && GUI.Button(position[i], (i + 1) + string.Empty, gs2Star)){
                GameControlWinter.currentLevel = (i+1);
                Application.LoadLevel(4);
								startState = true;
            }
            
            if (PlayerPrefs.GetInt((40 + i + 1) + "d", 0) == 3 && GUI.Button(position[i], (i + 1) + string.Empty, gs3Star)){
                GameControlWinter.currentLevel = (i+1);
                Application.LoadLevel(4);
								startState = true;
            }
            
            if (PlayerPrefs.GetInt((40 + i + 1) + "d", 0) == 4 && GUI.Button(position[i], (i + 1) + string.Empty, gsOpen)){
                GameControlWinter.currentLevel = (i+1);
                Application.LoadLevel(4);
								startState = true;
            }
        }


				// Drawn after the buttons in the same pass, so the image covers them once a level
				// has been picked.
				if (startState) {
						GUI.DrawTexture (new Rect (0, 0, loadingTextureWidth, loadingTextureHeight), loadingTexture);
				}
    }
}
