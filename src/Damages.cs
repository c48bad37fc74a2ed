using UnityEngine;

public class Damages : MonoBehaviour {

	//the sound played when something collides with the car
	public GameObject crash_sound;

	// GUIStyle
	public GUIStyle gs_time;		

	//timer gui rect
	public float time_width = 78;
	public float time_height = 38;
	Rect rect_time;
	float top_time;
	public static float left_time;

	//this value is used to determine if the player has finished the level
	public static bool finish_trig = false;

	void Start(){
		// finish_trig is static and keeps its value across scene loads, so each level starts with
		// it cleared.
		finish_trig = false; //reset it once the level starts
		//to set the size of the gui rect:
		float w = Screen.width / Menu.scrWidth;
		float h = Screen.height / Menu.scrHeight;
		float ratio;
		if (h > w) {
			ratio = h;
		} else {
			ratio = w;
		}
		//scale the size and position
		rect_time = new Rect(Screen.width - time_width*ratio - 1, 15 * ratio, time_width*ratio, time_height*ratio);

		//the timer:
		top_time = Time.time + LevelControlNew.times[GameControlsNew.current_level-1]; //counter used to countdown the allowed time

		// scale the font size
		int time_size = (int) (gs_time.fontSize * ratio);
		// These values are written back into gs_time, so every run of Start multiplies whatever
		// the style holds at that moment.
		int time_size_w = (int) (gs_time.contentOffset.x * ratio);
		int time_size_h = (int) (gs_time.contentOffset.y * ratio);
		gs_time.contentOffset = new Vector2(time_size_w ,time_size_h);
		gs_time.fontSize = time_size;
	}
	
	void Update () {
		//The timer clock
		if(!GameControlsNew.end_game_state){
			// left_time stops updating once the game has ended, so EndGame reads the time left
			// when the run ended.
			left_time = top_time - Time.time;
		}
		if(!GameControlsNew.end_game_state && left_time <= 0){
			left_time = 0;
			GameControlsNew.end_game_state = true;
			GameControlsNew.complete_game = false;
		}
	}
	
	//GUI function to represent the timer
	void OnGUI () {
		GUI.depth = 2;
		if(	GUI.Button(rect_time, ((int)left_time).ToString(),gs_time) ){}
		
	}
	
	//the crash function:
	void OnCollisionEnter(Collision col) {
		// Only objects with these exact names end the run; any other collision is ignored.
		if (col.gameObject.name == "prop_barrier" || col.gameObject.name=="palm1") {
			GameControlsNew.end_game_state = true;
			GameControlsNew.complete_game = false;
			
			// The isPlaying check keeps repeated hits from restarting the crash sound.
			if (!crash_sound.audio.isPlaying) {
				crash_sound.audio.Play();
			}
		}
	}
	
	//finish check
    void OnTriggerEnter(Collider myTrigger) {
		if(myTrigger.gameObject.name == "finish_trigger"){
			finish_trig = true;
		}
    }
}
