/*
 * Runs the pause menu and finish check for a parking level. Awake reads the level number from the
 * loaded level's name and activates the first car. Start lays out a row of uniformly scaled
 * buttons across the top. Update watches for Escape and for the car stopping near the parking
 * spot, and OnGUI toggles pause and serves the pause menu. Pause is marked by Time.timeScale being
 * 0.0001, which the OnGUI tests compare against exactly.
 */
using UnityEngine;

using StartApp;



public class GameControlsNew : MonoBehaviour {
		
	public int c_level=1;
	public static int current_level = 1;
	
	public int game_mode;
	public static int game_mode_s;
	public Texture2D t_btn_stop,t_btn_resume;
	public Texture2D sound_on,sound_off;
	public Texture2D transparent_bg;
	public GUIStyle btn_sr,btn_replay,btn_sound,btn_levels,btn_home;
	Rect rect_btn_sr,rect_btn_replay,rect_btn_sound,rect_btn_levels,rect_btn_home,rect_transparent_bg;
	
	public float btn_width;
	public float btn_height;
	
	
	bool game_state=true;
	
		
	public GameObject arrow;
	public GameObject park;
	public GameObject car;

	public GameObject[] cars;
	
	float ratio_w,ratio_h;
	
	bool sr_start;
	bool sr_close;
	
	public static bool end_game_state;
	public static bool complete_game;
	
	void Awake() {
		
		// Copies the inspector mode into a static field.
		game_mode_s=game_mode;
		// The level select names the chosen level "Level N" or "LevelP4 N".
		current_level=int.Parse(MadLevelManager.MadLevel.currentLevelName.Split(' ')[1]);

		// The first car in the array is activated and renamed Car.
		car=cars[0];
		car.SetActive(true);
		car.name="Car";
		

	}
	
	void Start () {
		
		c_level=current_level;
		
		ratio_w=Screen.width/Menu.scrWidth;
		ratio_h=Screen.height/Menu.scrHeight;
		
		
		// Both axes use the larger ratio so the buttons scale evenly: ratios of 1.5 and 2 both
		// become 2.
		if(ratio_h>ratio_w){
			ratio_w=ratio_h;
		}else{
			ratio_h=ratio_w;	
		}
		
		
		// Buttons step right by btn_width plus 3, all scaled, in the order pause, replay, levels,
		// home and sound.
		rect_btn_sr=new Rect(1,1,btn_width*ratio_w, btn_height*ratio_h);
		rect_btn_replay=new Rect(1+3*ratio_w+btn_width*ratio_w,1,btn_width*ratio_w, btn_height*ratio_h);
		rect_btn_levels=new Rect(1+(3*2)*ratio_w+(btn_width*2)*ratio_w,1,btn_width*ratio_w, btn_height*ratio_h);
		rect_btn_home=new Rect(1+(3*3)*ratio_w+(btn_width*3)*ratio_w,1,btn_width*ratio_w, btn_height*ratio_h);
		rect_btn_sound=new Rect(1+(3*4)*ratio_w+(btn_width*4)*ratio_w,1,btn_width*ratio_w, btn_height*ratio_h);

		rect_transparent_bg=new Rect(0,0,Menu.scrWidth*ratio_w, Menu.scrHeight*ratio_h);
		
		if(!Menu.soundState){
			GameObject.Find("Audio_Crash_Sound").audio.volume=0;			
		}
		
		if(Menu.soundState){
			GameObject.Find("Audio_Crash_Sound").audio.volume=1;			
		}
		
		
	}
	

	void Update () {
		
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			
			
			if(end_game_state){
				
				StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
				
				
			}
			
			
			
			sr_start=false;
			Time.timeScale=1;
			// Escape always unpauses; only modes 3 and 4 also leave, each to its own scene.
			if(game_mode==3){
			Application.LoadLevel(5);
			}
			if(game_mode==4){
			Application.LoadLevel(6);
			}
			
		}
		
		// The distance is measured flat on x and z; the level completes when it is under 4, the
		// Damages finish flag is set and the speed is below 1.
		float dist=Mathf.Sqrt(Mathf.Pow(Mathf.Abs(car.transform.position.x-park.transform.position.x),2)+Mathf.Pow(Mathf.Abs(car.transform.position.z-park.transform.position.z),2));
		
		if(!end_game_state && dist<4 && Damages.finish_trig){
			if(car.rigidbody.velocity.magnitude<1){
				end_game_state=true;	
				complete_game=true;
			}
		}


	}
	
	void OnGUI () {
		
		GUI.depth=2;
		
		if(Time.timeScale==0.0001f){
		GUI.DrawTexture(rect_transparent_bg,transparent_bg);
		}
		
		// Pausing is ignored once the level has ended.
		if(GUI.Button(rect_btn_sr,string.Empty,btn_sr) && !end_game_state){
			
			
			
			// Pausing only sets sr_start; the block below sets the time scale in the same pass.
			if(Time.timeScale!=0.0001f){
				
				sr_start=true;				
				btn_sr.normal.background=t_btn_resume;
			
			}
			else{				
				Time.timeScale=1;
				btn_sr.normal.background=t_btn_stop;	
				sr_start=false;
				
			}
			
		}
		
		// Each pause-menu choice restores a time scale of 1 before loading, so the next scene
		// doesn't start slowed.
		if(sr_start){
			
			
			Time.timeScale=0.0001f;
			
			
			if(GUI.Button(rect_btn_replay,string.Empty,btn_replay)){
				Time.timeScale=1;
				sr_start=false;
				Application.LoadLevel(Application.loadedLevelName);
			}			
			if(GUI.Button(rect_btn_levels,string.Empty,btn_levels)){
				sr_start=false;
				Time.timeScale=1;
				if(game_mode==3){
				Application.LoadLevel(5);
				}
				if(game_mode==4){
				Application.LoadLevel(6);
				}
			}	
			
			if(GUI.Button(rect_btn_home,string.Empty,btn_home)){
				Time.timeScale=1;
				sr_start=false;
				Application.LoadLevel(0);
			}	
			
			// Toggling sound updates the shared menu flag and both audio sources; turning it on
			// also sets the listener volume to 1.
			if(GUI.Button(rect_btn_sound,string.Empty,btn_sound)){				
				if(Menu.soundState){
					Menu.soundState=false;
					btn_sound.normal.background=sound_off;					
					GameObject.Find("Audio_Crash_Sound").audio.volume=0;
					GameObject.Find("Audio_Car_Sound").audio.volume=0;
				}else{
					Menu.soundState=true;
					AudioListener.volume=1;
					btn_sound.normal.background=sound_on;
					GameObject.Find("Audio_Crash_Sound").audio.volume=1;
					GameObject.Find("Audio_Car_Sound").audio.volume=1;
				}
			}			
		}
	}
}
