/*
 * Draws a 10-column grid of 40 level buttons with Unity's immediate-mode GUI. Each button's look
 * comes from a saved per-level state under the key '<level>d'. State 0 draws a button that does
 * nothing; states 1, 2, 3 and 4 draw a numbered button in gs1Star, gs2Star, gs3Star or gsOpen.
 * Clicking a numbered button stores the level in GameControl.currentLevel and loads scene 2. Start
 * scales all sizes from Menu's 800x480 reference to the real screen before OnGUI uses them.
 */
using UnityEngine;

public class Levels : MonoBehaviour {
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

    private Rect[] position = new Rect[40];

    private Rect homePosition;

    private bool startState;
    public Texture2D loadingTexture;
    
    /// <summary>
    /// Starts at the reference size; Start multiplies it by Screen.width / scrWidth, which yields
    /// the full screen width.
    /// </summary>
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

				// Screen.width is an int but Menu.scrWidth is a float, so this divides in floating
				// point; on a 1600x960 screen both factors are 2.
				loadingTextureWidth *= Screen.width / Menu.scrWidth;
				loadingTextureHeight *= Screen.height / Menu.scrHeight;

        width *= Screen.width / Menu.scrWidth;
        height *= Screen.height / Menu.scrHeight;

        // Makes level 1 playable when its state is unset or 0, so a fresh install always has one
        // open button.
        if (PlayerPrefs.GetInt("1d", 0) == 0) { 
            PlayerPrefs.SetInt("1d", 4); //4 marks an open level
        }
        
        homePosition = new Rect(width / 2, 65, width, height);

        int j = 0;

        // Example with the unscaled 70x70 size: j becomes 1 before the first row, so i = 13
        // (column 3, row 2) lands at x = 3*72 + 42 = 258 and y = 2*72 + 15 = 159. The first row
        // therefore starts one row-height below the top.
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
            // Holding Escape returns to scene 0.
            Application.LoadLevel(0);
        }
    }
    
    void OnGUI()
    {
        for (int i = 0; i < 40; i++)//40 is level number
        {
            // The state is read again in each branch below. Only the branch matching it draws a
            // button, and a value outside 0 to 4 draws none.
            if (PlayerPrefs.GetInt((i+1)+"d", 0) == 0)
            {
                if (GUI.Button(position[i], string.Empty, gsLocked))
                {

                }
            }

            if (PlayerPrefs.GetInt((i + 1) + "d", 0) == 1 && GUI.Button(position[i], (i + 1) + string.Empty, gs1Star)){
                GameControl.currentLevel = (i+1);
                Application.LoadLevel(2);
								// Set after the load request, so this OnGUI pass and later ones
								// draw the loading image over the grid until the scene changes.
								startState = true;
            }
            
            if (PlayerPrefs.GetInt((i + 1) + "d", 0) == 2 && GUI.Button(position[i], (i + 1) + string.Empty, gs2Star)){
                GameControl.currentLevel = (i+1);
                Application.LoadLevel(2);
								startState = true;
            }
            
            if (PlayerPrefs.GetInt((i + 1) + "d", 0) == 3 && GUI.Button(position[i], (i + 1) + string.Empty, gs3Star)){
                GameControl.currentLevel = (i+1);
                Application.LoadLevel(2);
								startState = true;
            }
            
            if (PlayerPrefs.GetInt((i + 1) + "d", 0) == 4 && GUI.Button(position[i], (i + 1) + string.Empty, gsOpen)){
                GameControl.currentLevel = (i+1);
                Application.LoadLevel(2);
								startState = true;
            }
        }

				if (startState) {
						GUI.DrawTexture (new Rect (0, 0, loadingTextureWidth, loadingTextureHeight), loadingTexture);
				}
    }
}
