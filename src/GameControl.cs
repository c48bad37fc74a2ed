using UnityEngine;

public class GameControl : MonoBehaviour {

	public GUIStyle gs_reklam;
	Rect rect_reklam;
	public float reklam_width = 200;
	public float reklam_height = 100;

	//the value below is used to determine if the player parks the car within a certain range
	public float proxDegree=0.8f;

	Transform car;		//our transform object that holds the car's mesh object 
	Transform park;		//our transform object that holds the prking lot object
	
	float startTime;	//counter used to countdown the allowed time
	int rTime;			//The time remaining
	int topTime;		//The overall time

	private float timer = 0; //counter used to countdown
	
	
	//the following variables define the ime remaining position and graphics:
    Rect timePosition ;
    public float timeWidth = 70;
    public float timeHeight = 70;
		
	public Texture2D textureTime;
    public Texture2D textureStar1;
    public Texture2D textureStar2;
    public Texture2D textureStar3;
	
    public Texture2D textureHome;
    public Texture2D textureLevels;
    public Texture2D textureNext;
    public Texture2D textureRestart;
	
    public Font fontPricedown;
	
    public GUIStyle gsTime;
    public GUIStyle gsHome;
    public GUIStyle gsRestart;
    public GUIStyle gsNext;
    public GUIStyle gsLevels;
	
    public GUIStyle gsStar1;
    public GUIStyle gsStar2;
    public GUIStyle gsStar3;

	


    //iphone graphics code 
	public GUIStyle gsTry;
	public Texture2D egBackgroundTexture;

	//setting rectangular positions for our GUI buttons using Rect funtion
	Rect homePosition;
	Rect restartPosition;
	Rect nextPosition;
	Rect levelsPosition;
	Rect egBackgroundPosition;
	Rect starPosition;
	
	//defining the sizes for every graphic button	
    public float homeWidth = 80;
    public float homeHeight =80;

    public float restartWidth = 80;
    public float restartHeight =80;

    public float nextWidth = 80;
    public float nextHeight =80;

    public float levelsWidth = 80;
    public float levelsHeight =80;

	float egBackgroundWidth = 480;
	float egBackgroundHeight = 357;

	public float starWidth = 129;
    public float starHeight =40;

    //two flags to determine if the player has lost/won the game + next level flag
	public static bool EndGameState;
	public static bool IsComplete;
	private bool StateNext;

	public static bool ReklamLoad;


	//StartApp: the end screens counted, and whether this one has shown its ad
	private static int reklamCountNew;
	private bool reklamContEs;

	/// <summary>
	/// These assignments override any values set on gsTime and gsTry in the Inspector.
	/// </summary>
	private void GuiStyleConfig(){
		gsTime.normal.background = textureTime;
		gsTime.fontSize = 34;
		gsTime.font = fontPricedown;
		gsTime.alignment = TextAnchor.MiddleCenter;
		gsTime.normal.textColor = Color.white;
		
		gsHome.normal.background = textureHome;
		gsRestart.normal.background = textureRestart;
		gsLevels.normal.background = textureLevels;
		gsNext.normal.background = textureNext;
		
		gsStar1.normal.background = textureStar1;
		gsStar2.normal.background = textureStar2;
		gsStar3.normal.background = textureStar3;
		
		
		gsTry.font = fontPricedown;
		gsTry.alignment = TextAnchor.MiddleCenter;
		gsTry.normal.textColor = Color.white;
		gsTry.fontSize = 60;
	}

	void Start () {
		reklamContEs = false;
		//the two transforms are created at runtime using the Find function
		car = GameObject.Find("Car").transform; 
		park = GameObject.Find("Park").transform;
		
		GuiStyleConfig();

		//set the mute button
		try {
			StartApp.StartAppWrapper.loadAd();
		}
		catch {
		}
		// Muting works by setting the volume of both audio sources to 0.
		if(Menu.soundState){
			GameObject.Find("Car").transform.audio.volume = 1;
			GameObject.Find("CrashSound").transform.audio.volume = 1;
		}
		else{
			GameObject.Find("Car").transform.audio.volume = 0;
			GameObject.Find("CrashSound").transform.audio.volume = 0;
		}

		//the default value mark that the level is not complete and the time has not run out:
		EndGameState = false;
		IsComplete = false;


		//start value of used counter
		startTime = Time.time;

		//retrieving the default time for the level
		topTime = PlayerPrefs.GetInt(currentLevel + "", 50);


		//this section determines the GUI buttons screen position using absolute values 
		//WHICH IS BAD coding practice but Unity 3.4 does not support native GUI alignment functions
		
		//calculating the sizes of our buttons on all devices
		timeWidth = timeWidth * Screen.width/Menu.scrWidth;
		timeHeight = timeHeight * Screen.height/Menu.scrHeight;


		timePosition = new Rect(Screen.width - timeWidth - 1,1,timeWidth , timeHeight);



		//end game graphics

		homeWidth = homeWidth * Screen.width/Menu.scrWidth;			
		homeHeight = homeHeight * Screen.height/Menu.scrHeight;


		nextWidth = nextWidth * Screen.width/Menu.scrWidth;		
		nextHeight = nextHeight * Screen.height/Menu.scrHeight;
		restartWidth = restartWidth * Screen.width/Menu.scrWidth;		
		restartHeight = restartHeight * Screen.height/Menu.scrHeight;
		levelsWidth = levelsWidth * Screen.width/Menu.scrWidth;			
		levelsHeight = levelsHeight * Screen.height/Menu.scrHeight;
		egBackgroundWidth = egBackgroundWidth * Screen.width/Menu.scrWidth;					
		egBackgroundHeight = egBackgroundHeight * Screen.height/Menu.scrHeight;
		starWidth = starWidth * Screen.width/Menu.scrWidth;						
		starHeight = starHeight * Screen.height/Menu.scrHeight;

		//startapp reklam
		reklam_width = reklam_width * Screen.width/Menu.scrWidth;						
		reklam_height = reklam_height * Screen.height/Menu.scrHeight;



		//calculating the final rectangular coordinates by calculating which column they reside in and which row
		// Rect (left_x, top_y, width, height)
		homePosition = new Rect(Screen.width/2 - (homeWidth + restartWidth + nextWidth + levelsWidth)/2 , Screen.height/1.5f,
		                        homeWidth , homeHeight);

		levelsPosition = new Rect(Screen.width/2 - (homeWidth + restartWidth + nextWidth+ levelsWidth)/2 +homeWidth + 3, Screen.height/1.5f, 
		                        levelsWidth , levelsHeight);

		restartPosition = new Rect(Screen.width/2 - (homeWidth + restartWidth + nextWidth+ levelsWidth)/2+homeWidth + levelsWidth+ 6 , 
		                           Screen.height/1.5f,
		                           restartWidth , restartHeight);
		
		nextPosition = new Rect(Screen.width/2 - (homeWidth + restartWidth + nextWidth + levelsWidth)/2+homeWidth + restartWidth+ levelsWidth+ 9 , 
		                        Screen.height/1.5f,
		                        nextWidth , nextHeight);

		egBackgroundPosition = new Rect(0 , 0, Screen.width, Screen.height);

		// The star is centred horizontally, and its top sits three star heights above the middle
		// of the screen.
		starPosition = new Rect( Screen.width/2 - starWidth/2  , Screen.height/2 - 3*starHeight,
		                        starWidth , starHeight);


		rect_reklam = new Rect( Screen.width/2 - reklam_width/2, Screen.height/2.55f, reklam_width, reklam_height);

	}


	void Update () {
		if (Input.GetKey(KeyCode.Escape)){
			// The banner is only added on the end screen, so it only needs removing then.
			if (EndGameState){
				StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
			}
			Application.LoadLevel(1);
		}

		timer += Time.deltaTime;
		//We want the timer stop when one of the end game status comes up ( success or fail)
		if (!EndGameState){
			// Elapsed time is cut to whole seconds. With topTime 50, rTime stays 0 until 51 s have
			// passed.
			rTime = topTime-(int)(Time.time - startTime);
		}

		if(rTime <0) {
			EndGameState = true;
			IsComplete = false;
			rTime =0;
		}
		
		//if the game hasn't ended yet we need to check if the player had completed his task or not
		if (!EndGameState) {
			FinishControl();
		}
	}
	
	void FinishControl () {
		
		// Only X and Z are compared, so height does not count. Both offsets must be below
		// proxDegree, which makes a square of 2 × proxDegree (1.6 at the 0.8 default).
		float absX = Mathf.Abs(car.position.x - park.position.x);
		float absZ = Mathf.Abs(car.position.z - park.position.z);

		//checking if the car is within proximity (X,Z)
		if (absX < proxDegree && absZ < proxDegree) {

			//then check if the car has stopped completely (velocity == 0) for a 3 seconds period,
			//This assumes that if the car is still moving then it hasn't stopped forcefully.
			//so the play would have to press the handbrake to stop his car!
			
			if (    Mathf.Abs(car.rigidbody.velocity.magnitude) < 1 && 
			        topTime - rTime > 3 ) {

				//marking the success :)
				IsComplete = true;
				EndGameState = true;
			}
		}
	}
	
	void OnGUI () {

		//remaining time monitoring
		if(	GUI.Button(timePosition, rTime.ToString() ,gsTime)){} //time
		
		//the graphics that will be shown if the game ends fail or success
		if (EndGameState== true){

			// The empty catch lets the end screen draw even if the ad SDK throws.
			if (!reklamContEs) {
				try {
					StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
					StartApp.StartAppWrapper.showAd();
				}
				catch {
				}




				if(UnityEngine.Random.Range(0,2) == 0 && reklamCountNew > 1){
					reklamCountNew = 0;
				}
				reklamCountNew++;
				reklamContEs = true;
			}
			GUI.DrawTexture(egBackgroundPosition, egBackgroundTexture);//the background for the end of game screen
			
			// The thirds use integer division. With topTime 50 the limits are 16 and 32, so rTime
			// 0 to 15 gives 1 star, 16 to 31 gives 2 stars, and 32 or more gives 3.
			if(IsComplete && rTime < topTime/3				&& GUI.Button(starPosition, "",gsStar1)){} 			//returns 1 star
			if(IsComplete && rTime >=topTime/3 && rTime < topTime/3*2			&& GUI.Button(starPosition, "",gsStar2)){} 		//returns 2 star
			if(IsComplete && rTime >= topTime/3*2						&& GUI.Button(starPosition, "",gsStar3)){} 		//returns 3 star
			if(!IsComplete 												&& GUI.Button(starPosition,"TRY AGAIN",gsTry)){} 				//failed - try again message
			
			if(	GUI.Button(rect_reklam, "", gs_reklam)){
				string url = "market://details?id=com.valbedex.nightparking";
				Application.OpenURL(url);
			}

			if(	GUI.Button(homePosition, "",gsHome)){
				StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
				Application.LoadLevel(0);
			} //level home button
			if(	GUI.Button(restartPosition, "",gsRestart)){
				StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
				Application.LoadLevel(Application.loadedLevelName);
			} //level restart button
			if(	GUI.Button(levelsPosition, "",gsLevels)){
				StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
				Application.LoadLevel(1);
			} //level select button

			//the next level button can be pressed iff the level has been completed
			if(!IsComplete){
				GUI.backgroundColor = Color.gray;
			}
			if(	GUI.Button(nextPosition, "",gsNext)){
				StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
				// On a failed level a click only removes the banner, and the end screen stays up.
				if (IsComplete) {
					//mark back as everything is activated
					EndGameState = false;
					IsComplete = false;
					
					// Reloading the same scene makes Start read the time for the new currentLevel.
					currentLevel ++;
					
					Application.LoadLevel(Application.loadedLevel);
				}
			} 
			
			if(IsComplete && !StateNext){
				// The best rating is kept: 1 never overwrites 2 or 3, 2 never overwrites 3, and 3
				// is always written.
				if(IsComplete && rTime < topTime/3 && PlayerPrefs.GetInt(currentLevel+"d")!=2 && PlayerPrefs.GetInt(currentLevel+"d")!=3){
					PlayerPrefs.SetInt(currentLevel+"d", 1);
				}
				
				if(IsComplete && rTime >= topTime/3&& rTime < topTime/3*2 && PlayerPrefs.GetInt(currentLevel+"d")!=3) {
					PlayerPrefs.SetInt(currentLevel+"d", 2);
				}
				if(IsComplete && rTime >= topTime/3*2)	{
					PlayerPrefs.SetInt(currentLevel+"d", 3);
				}
				
				// A value of 4 marks the next level as unlocked. It is written only when that
				// level has no entry yet, so earned stars are not replaced.
				if (PlayerPrefs.GetInt((currentLevel + 1) + "d",0)==0) {
					PlayerPrefs.SetInt((currentLevel + 1) + "d", 4); //make the next level availible
				}
				// StateNext makes the progress writes happen once per end screen.
				StateNext = true;
			}
		}
	}
	
	/// <summary>
	/// Because this is static, it survives scene reloads and carries the level number forward when
	/// next is pressed.
	/// </summary>
	public static int currentLevel = 2; //which level the game is currently in - for testing
}
