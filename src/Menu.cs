/*
 * Runs on the main menu. It holds static settings that other scripts read, and on every start it
 * writes one integer per level number into PlayerPrefs under the plain keys 1 to 80. These keys
 * differ from the '<n>d' keys that the level grids read for button state, so these writes do not
 * change button states. Escape quits the application.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
    /// <summary>
    /// Static with a default of true, so other scripts can read or change it without a Menu
    /// instance.
    /// </summary>
    public static bool soundState = true;
	/// <summary>
	/// Reference resolution: the grid and rating screens multiply their pixel sizes by Screen.width
	/// / scrWidth and Screen.height / scrHeight. A size given for 800x480 therefore stays
	/// proportional on any screen.
	/// </summary>
	public static float scrWidth = 800f;
	public static float scrHeight = 480f;
    // Use this for initialization
    void Start () {
        // Runs on every Start, so any value stored under these keys elsewhere is overwritten each
        // time the menu loads.
        PlayerPrefs.SetInt("1", 50);
        PlayerPrefs.SetInt("2", 50);
        PlayerPrefs.SetInt("3", 50);
        PlayerPrefs.SetInt("4", 50);
        PlayerPrefs.SetInt("5", 55);
        PlayerPrefs.SetInt("6", 60);
        PlayerPrefs.SetInt("7", 70);
        PlayerPrefs.SetInt("8", 70);
        PlayerPrefs.SetInt("9", 75);
        PlayerPrefs.SetInt("10", 80);
        PlayerPrefs.SetInt("11", 85);
        PlayerPrefs.SetInt("12", 85);
        PlayerPrefs.SetInt("13", 95);
        PlayerPrefs.SetInt("14", 50);
        PlayerPrefs.SetInt("15", 75);
        PlayerPrefs.SetInt("16", 60);
        PlayerPrefs.SetInt("17", 75);
        PlayerPrefs.SetInt("18", 85);
        PlayerPrefs.SetInt("19", 80);
        PlayerPrefs.SetInt("20", 80);
        PlayerPrefs.SetInt("21", 80);
        PlayerPrefs.SetInt("22", 90);
        // Key 22 is written twice; the later call wins, so it ends as 80.
        PlayerPrefs.SetInt("22", 80);
        PlayerPrefs.SetInt("23", 90);
        PlayerPrefs.SetInt("24", 100);
        PlayerPrefs.SetInt("25", 100);
        PlayerPrefs.SetInt("26", 100);
        PlayerPrefs.SetInt("27", 100);
        PlayerPrefs.SetInt("28", 100);
        PlayerPrefs.SetInt("29", 110);
        PlayerPrefs.SetInt("30", 150);
        PlayerPrefs.SetInt("31", 150);
        PlayerPrefs.SetInt("32", 150);
        PlayerPrefs.SetInt("33", 150);
        PlayerPrefs.SetInt("34", 150);
        PlayerPrefs.SetInt("35", 150);
        PlayerPrefs.SetInt("36", 150);
        PlayerPrefs.SetInt("37", 150);
        PlayerPrefs.SetInt("38", 150);
        PlayerPrefs.SetInt("39", 150);
        PlayerPrefs.SetInt("40", 150);

        // Keys 41 to 80 follow the same +40 numbering the winter grid uses for its '<n>d' keys,
        // and all get the same value.
        PlayerPrefs.SetInt("41", 50);
        PlayerPrefs.SetInt("42", 50);
        PlayerPrefs.SetInt("43", 50);
        PlayerPrefs.SetInt("44", 50);
        PlayerPrefs.SetInt("45", 50);
        PlayerPrefs.SetInt("46", 50);
        PlayerPrefs.SetInt("47", 50);
        PlayerPrefs.SetInt("48", 50);
        PlayerPrefs.SetInt("49", 50);
        PlayerPrefs.SetInt("50", 50);
        PlayerPrefs.SetInt("51", 50);
        PlayerPrefs.SetInt("52", 50);
        PlayerPrefs.SetInt("53", 50);
        PlayerPrefs.SetInt("54", 50);
        PlayerPrefs.SetInt("55", 50);
        PlayerPrefs.SetInt("56", 50);
        PlayerPrefs.SetInt("57", 50);
        PlayerPrefs.SetInt("58", 50);
        PlayerPrefs.SetInt("59", 50);
        PlayerPrefs.SetInt("60", 50);
        PlayerPrefs.SetInt("61", 50);
        PlayerPrefs.SetInt("62", 50);
        PlayerPrefs.SetInt("63", 50);
        PlayerPrefs.SetInt("64", 50);
        PlayerPrefs.SetInt("65", 50);
        PlayerPrefs.SetInt("66", 50);
        PlayerPrefs.SetInt("67", 50);
        PlayerPrefs.SetInt("68", 50);
        PlayerPrefs.SetInt("69", 50);
        PlayerPrefs.SetInt("70", 50);
        PlayerPrefs.SetInt("71", 50);
        PlayerPrefs.SetInt("72", 50);
        PlayerPrefs.SetInt("73", 50);
        PlayerPrefs.SetInt("74", 50);
        PlayerPrefs.SetInt("75", 50);
        PlayerPrefs.SetInt("76", 50);
        PlayerPrefs.SetInt("77", 50);
        PlayerPrefs.SetInt("78", 50);
        PlayerPrefs.SetInt("79", 50);
        PlayerPrefs.SetInt("80", 50);
    }
    
    // Update is called once per frame
    void Update () {
        // GetKeyDown fires once per press, so a single press quits.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();   
        }
    }
    
    void OnGUI()
    {

    }
}
