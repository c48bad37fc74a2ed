/*
 * Runs one timed parking level. Start finds the car and parking spot, reads the level's time limit
 * from saved preferences and sizes every on-screen element to the screen. Update counts the
 * remaining whole seconds down and calls FinishControl until the level ends by timeout or by
 * parking. OnGUI draws the countdown and, once the level has ended, a result screen with the
 * rating, an ad banner and navigation buttons. The static EndGameState and IsComplete flags carry
 * the outcome between these methods, and the static currentLevel survives scene reloads so the
 * next button can advance it.
 */
using UnityEngine;
using StartApp;

public class GameControlWinter : MonoBehaviour {

	private float startTime;
	/// <summary>
	/// Whole seconds left; it is shown in the corner and picks the star rating.
	/// </summary>
	private int rTime;
	private int topTime;
	private float timer;

	public float reklam_width=100;
	public float reklam_height=100;
	
	Rect timePosition;
	public GUIStyle gs_reklam;
	
	public float proxDegree=0.8f;
	public float timeWidth = 70;
	public float timeHeight = 70;

	public Texture2D textureTime, textureStar1, textureStar2, textureStar3, textureHome, textureLevels, textureNext, textureRestart;
	public Font fontPricedown;
	public GUIStyle gsTime, gsHome, gsRestart, gsNext, gsLevels, gsStar1, gsStar2, gsStar3, gsTry;

	public float homeWidth = 80;
	public float homeHeight = 80;
	public float restartWidth = 80;
	public float restartHeight = 80;
	public float nextWidth = 80;
	public float nextHeight = 80;
	public float levelsWidth = 80;
	public float levelsHeight = 80;

	public Texture2D egBackgroundTexture;
	float egBackgroundWidth = 480;
	float egBackgroundHeight = 357;

	Rect homePosition,restartPosition, nextPosition,levelsPosition,egBackgroundPosition,rect_reklam;
	
	public float starWidth = 129;
	public float starHeight = 40;
	
	Rect starPosition;
	
	/// <summary>
	/// EndGameState freezes the countdown and switches OnGUI to the result screen, and IsComplete
	/// tells a win from a timeout; Start clears both.
	/// </summary>
	public static bool EndGameState;
	public static bool IsComplete;

	/// <summary>
	/// Set once the rating is saved, so it is written only once per scene load.
	/// </summary>
	private bool StateNext;

	/// <summary>
	/// Static, so it survives the scene reload done by the next button; it also selects the saved
	/// time-limit and rating keys.
	/// </summary>
	public static int currentLevel=2;

	private Transform car;
	private Transform park;
	public static bool ReklamLoad;

	/// <summary>
	/// Static counter kept across scene loads, bumped when the result screen first appears.
	/// </summary>
	private static int reklamCountNew;
	/// <summary>
	/// Makes the end-of-level ad request happen once per result screen rather than on every OnGUI
	/// pass.
	/// </summary>
	private bool reklamContEs;	
	
	/// <summary>
	/// Copies the inspector textures and font into the button styles; Start calls it before OnGUI
	/// draws with them.
	/// </summary>
	void GuiStyleConfig()
	{
		gsTime.normal.background =textureTime;
		
		gsTime.fontSize = 34;
		gsTime.font=fontPricedown;
		
		gsTime.alignment = TextAnchor.MiddleCenter;
		gsTime.normal.textColor =Color.white;
		
		gsHome.normal.background = textureHome;
		gsRestart.normal.background = textureRestart;
		gsLevels.normal.background = textureLevels;
		gsNext.normal.background =textureNext;
		gsStar1.normal.background =textureStar1;
		gsStar2.normal.background =textureStar2;
		gsStar3.normal.background =textureStar3;
		gsTry.font=fontPricedown;
		gsTry.alignment = TextAnchor.MiddleCenter;
		gsTry.normal.textColor =Color.white;
		gsTry.fontSize=60;
		
	}
	
	
	// Use this for initialization
	void Start () {
	
		reklamContEs=false;
		
		// Both objects must exist in the scene, since FinishControl compares their positions every
		// frame.
		car=GameObject.Find("Car").transform;
		park=GameObject.Find("Park").transform;
		
		GuiStyleConfig();

		// Any exception from the ad call is swallowed, so the rest of Start still runs.
		try{
			StartAppWrapper.loadAd();
		}
		catch{}
		
		if(Menu.soundState){
			GameObject.Find("Car").transform.audio.volume=1;
			GameObject.Find("CrashSound").transform.audio.volume=1;
		}else{
			GameObject.Find("Car").transform.audio.volume=0;
			GameObject.Find("CrashSound").transform.audio.volume=0;
		}
			
		
		EndGameState=false;
		IsComplete=false;
		
		startTime=Time.time;		
		// Time limit in seconds, stored under 40 plus the level number as key (level 2 reads "42");
		// 50 when nothing is saved.
		topTime=PlayerPrefs.GetInt(40+currentLevel+"",50);	
		
		
		// Each size is scaled by the real screen over the menu's reference size: on a screen twice
		// the reference width, a 70-wide timer becomes 140.
		timeWidth=timeWidth*Screen.width/Menu.scrWidth;
		timeHeight=timeHeight*Screen.height/Menu.scrHeight;
	
		timePosition = new Rect (Screen.width-timeWidth-1,1,timeWidth,timeHeight);
		
		
		homeWidth=homeWidth*Screen.width/Menu.scrWidth;
		homeHeight=homeHeight*Screen.height/Menu.scrHeight;
		
		nextWidth=nextWidth*Screen.width/Menu.scrWidth;
		nextHeight=nextHeight*Screen.height/Menu.scrHeight;
		
		restartWidth=restartWidth*Screen.width/Menu.scrWidth;	
		restartHeight=restartHeight*Screen.height/Menu.scrHeight;
		
		levelsWidth=levelsWidth*Screen.width/Menu.scrWidth;
		levelsHeight=levelsHeight*Screen.height/Menu.scrHeight;

		egBackgroundWidth=egBackgroundWidth*Screen.width/Menu.scrWidth;
		egBackgroundHeight=egBackgroundHeight*Screen.height/Menu.scrHeight;
		
		
		starWidth=starWidth*Screen.width/Menu.scrWidth;
		starHeight=starHeight*Screen.height/Menu.scrHeight;
		
		reklam_width=reklam_width*Screen.width/Menu.scrWidth;
		reklam_height=reklam_height*Screen.height/Menu.scrHeight;
			
		// The four result buttons form one row two-thirds of the way down, left to right home,
		// levels, restart and next, with 3-pixel gaps and centred on their summed widths.
		homePosition = new Rect (Screen.width/2-(homeWidth+restartWidth+nextWidth+levelsWidth)/2,Screen.height/1.5f,homeWidth,homeHeight);
		levelsPosition=new Rect(Screen.width/2-(homeWidth+restartWidth+nextWidth+levelsWidth)/2+homeWidth+3,Screen.height/1.5f,levelsWidth,levelsHeight);
		restartPosition = new Rect (Screen.width/2-(homeWidth+restartWidth+nextWidth+levelsWidth)/2+homeWidth+levelsWidth+6 ,Screen.height/1.5f,restartWidth,restartHeight);
		nextPosition = new Rect (Screen.width/2-(homeWidth+restartWidth+nextWidth+levelsWidth)/2+homeWidth+restartWidth+levelsWidth+9,Screen.height/1.5f,nextWidth,nextHeight);
		
        // The result panel is centred and nudged 5 pixels right; the star or retry label sits
        // three star-heights above the centre.
        egBackgroundPosition = new Rect(Screen.width/2-egBackgroundWidth/2+5, Screen.height/2-egBackgroundHeight/2, egBackgroundWidth, egBackgroundHeight);
		starPosition = new Rect(Screen.width/2-starWidth/2, Screen.height/2-3*starHeight, starWidth, starHeight);
		rect_reklam=new Rect(Screen.width / 2 - reklam_width / 2,Screen.height/2.55f,reklam_width, reklam_height);
	}
	
	void Update() {
		
		if (Input.GetKey (KeyCode.Escape))
		{	
			
			if(EndGameState){
				StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
			
			}
			Application.LoadLevel (3);
			
		}
		
		timer += Time.deltaTime;
		
		if (!EndGameState) {
			// The cast drops the fraction: with a 50 s limit and 12.7 s elapsed, rTime is 38.
			// Skipping this once the level has ended freezes the shown time.
			rTime = topTime - (int)(Time.time - startTime);
		}
		
		
		
		// Running out of time ends the level as failed and clamps the display to zero.
		if (rTime < 0){
			EndGameState = true;
			IsComplete = false;
			rTime = 0;
		}
		
		// Parking is checked only while playing, so a timeout can't later become a win.
		if (!EndGameState) {
			FinishControl ();
		}
	
	}
	
	void FinishControl()
	{
		// The car must be within proxDegree on both ground axes, x and z, so the zone is a square,
		// not a circle.
		float xDistance=Mathf.Abs(car.position.x - park.position.x);
        float zDistance = Mathf.Abs(car.position.z - park.position.z);

        if (xDistance < proxDegree && zDistance < proxDegree)
		{
            // The car must nearly stop, with speed under 1, and more than 3 whole seconds must
            // have passed, so no level finishes in its first four seconds.
            if (Mathf.Abs(car.rigidbody.velocity.magnitude) < 1 && topTime - rTime > 3)
			{

				IsComplete = true;
				EndGameState = true;
				
			}

		}
		
	}
	
	void OnGUI () {
				

		// Buttons with empty bodies here and below only draw a styled label.
		if (GUI.Button (timePosition, rTime.ToString(),gsTime)) {
		}
		
		if (EndGameState) {
			
			
			// On the first result pass only, a banner and an ad are requested, again ignoring
			// exceptions.
			if(!reklamContEs){
				try
				{
					StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.TOP);
					StartAppWrapper.showAd();	
										
				}
				catch{}
				
				// Once the counter exceeds 1, a coin flip resets it, so after the increment it
				// reads 1 again.
				if(Random.Range(0,2)==0 && reklamCountNew>1)
				{
					reklamCountNew=0;
				}
				
				reklamCountNew++;
				
				
				reklamContEs=true;
				
			}
			
			GUI.DrawTexture (egBackgroundPosition, egBackgroundTexture);
			
			// Stars come from thirds of the limit in integer division: for 50 s, under 16 s left
			// gives one star, 16 to 31 gives two, and 32 or more gives three.
			if(IsComplete && rTime < topTime/3){
				if (GUI.Button (starPosition,string.Empty,gsStar1)){
				}	
			}
			if(IsComplete && rTime >= topTime/3 && rTime < (topTime/3)*2){
				if (GUI.Button (starPosition,string.Empty,gsStar2)){					
				}	
			}
			if(IsComplete && rTime >= (topTime/3)*2){
				if (GUI.Button (starPosition,string.Empty,gsStar3)){
				}	
			}
			
			if(!IsComplete){
				if (GUI.Button (starPosition,"TRY AGAIN",gsTry)){
				}	
			}
			
			if(GUI.Button(rect_reklam,"",gs_reklam))
			{
				string url="market://details?id=com.example.nightparking";
				Application.OpenURL(url);
				
			}
			
			
			
			// Each navigation button removes the top banner before loading another scene.
			if (GUI.Button (homePosition,"",gsHome)){
				
				
				StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
				
				
				Application.LoadLevel (0);
		}
			if (GUI.Button (restartPosition,"",gsRestart)){
				
				
				StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
				
				// Reloading the current scene lets Start reset the timer and flags.
				Application.LoadLevel (Application.loadedLevelName);
			}
			if (GUI.Button (levelsPosition,"",gsLevels)){
				
				
				StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
				
				Application.LoadLevel (3);
			}
			
			// The gray tint marks next as unavailable after a failure; pressing it then only
			// removes the banner.
			if(!IsComplete)GUI.backgroundColor=Color.gray;
			if (GUI.Button (nextPosition,"",gsNext)){
				
				StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
				
				// Only a win advances the static level and reloads this scene, whose Start then
				// reads the new level's limit.
				if(IsComplete){
					EndGameState = false;
					IsComplete = false;
					currentLevel++;
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			
			
			// The rating key is the level key plus d, so 42d for level 2. A lower rating never
			// replaces a higher one, while three stars is always written.
			if(IsComplete && !StateNext){
				//Rating
				
				if(IsComplete && rTime < topTime/3 && PlayerPrefs.GetInt(40+currentLevel+"d")!=2 && PlayerPrefs.GetInt(40+currentLevel+"d")!=3){
					PlayerPrefs.SetInt(40+currentLevel+"d",1);
				}
				if(IsComplete && rTime >= topTime/3 && rTime < (topTime/3)*2 && PlayerPrefs.GetInt(40+currentLevel+"d")!=3){
					PlayerPrefs.SetInt(40+currentLevel+"d",2);
				}
				if(IsComplete && rTime >= (topTime/3)*2){
					PlayerPrefs.SetInt(40+currentLevel+"d",3);
				}
				
				// Unlocks the following level (43d in that example) by storing 4, but only when it
				// has no saved value yet.
				if(PlayerPrefs.GetInt((40+currentLevel+1)+"d",0)==0){
					PlayerPrefs.SetInt((40+currentLevel+1)+"d",4);
				}				
				
				
				StateNext=true;
			}
		}
	}
}
