/*
 * Builds a level at scene start from one encoded string, picked by pack number and the 1-based
 * level index in GameControlsNew. The string is split on '-' into six groups. Groups 0 to 3 hold
 * ':'-separated lists of X, Z and Y rotation, each list comma-separated, and each entry spawns one
 * prefab copy. Groups 4 and 5 are single X:Z:rotation triples that move the car and the finish.
 * Every X is negated, which mirrors the layout across the Z axis.
 */
using UnityEngine;

public partial class LevelControlNew : MonoBehaviour {
		
    public GameObject barriar;
		public GameObject item1;
		public GameObject item2;
		public GameObject item3;
		public GameObject finish;
		public GameObject car;
		public int level_pack_number;

		public static int[] times = new int[]{40,40,50,50,60,60,60,60,60,60,60,60,60,80,80,80,100,100,100,100,110,110,110,120,120,120,140,140,150,150,150,160,160,160,160,120,120,120,120,120,120,120,130,140,150,160,170,180,180,180,200,210,220,230,240,250,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260,260};
		
		public string[] level;
		public string[] level_pack_4;

    // Use this for initialization
    void Start () {
				// Stays empty unless level_pack_number is 3 or 4; an empty string splits into one
				// element, so levelArray[4] below would throw.
				string current_level_data = string.Empty;

				if (level_pack_number == 3) {
						// current_level is 1-based, so level 1 reads element 0.
						current_level_data = level [GameControlsNew.current_level - 1];
				} 
				
				if (level_pack_number == 4) {
						current_level_data = level_pack_4 [GameControlsNew.current_level - 1];
				}

				string[] levelArray = current_level_data.Split('-');

				//car
				string[] carSplit = levelArray[4].Split(':');
				// The scene object named Car replaces whatever was assigned to the car field in
				// the inspector.
				car = GameObject.Find("Car");
				car.transform.position = new Vector3(-float.Parse(carSplit[0]),car.transform.position.y,float.Parse(carSplit[1]));
                // Example: a car group of 3.5:10:90 puts the car at (-3.5, current y, 10) with Y
                // rotation 0, because 90 is reduced by 90.
                car.transform.rotation = Quaternion.Euler(0, float.Parse(carSplit[2]) - 90, 0);
				
				//finish
				string[] finishSplit = levelArray[5].Split(':');
                finish.transform.position = new Vector3(-float.Parse(finishSplit[0]), finish.transform.position.y, float.Parse(finishSplit[1]));
				finish.transform.rotation = Quaternion.Euler(0, float.Parse(finishSplit[2]), 0);
				
				//barriar
				string[] barriarSplit = levelArray[0].Split(':');
				string[] barriarPozXSplit = barriarSplit[0].Split(',');
				string[] barriarPozZSplit = barriarSplit[1].Split(',');
				string[] barriarRotYSplit = barriarSplit[2].Split(',');
				
				// Barrier entries get no empty check, so every list in this group needs at least
				// one number; float.Parse throws on an empty entry. The three lists are indexed
				// together, so the Z and rotation lists must be at least as long as the X list.
				for(int j =0; j<barriarPozXSplit.Length;j++)
				{	
						// Barriers sit at y 0, and unlike the items they also have their rotation
						// negated to match the mirrored X.
						GameObject clone = (GameObject)Instantiate(barriar, new Vector3(-float.Parse(barriarPozXSplit[j]),0,float.Parse(barriarPozZSplit[j])),Quaternion.Euler(0,-float.Parse(barriarRotYSplit[j]),0));
						clone.name = "Barriar";
				}
				
				//item1
				string[] item1Split = levelArray[1].Split(':');
				string[] item1PozXSplit = item1Split[0].Split(',');
				string[] item1PozZSplit = item1Split[1].Split(',');
				string[] item1RotYSplit = item1Split[2].Split(',');
				
				for(int j =0; j<item1PozXSplit.Length;j++)
				{
						// An empty item group such as '::' splits into one empty X entry, which
						// this check skips, so the level spawns none of this item.
						if(!item1PozXSplit[j].Equals(string.Empty)){
								Instantiate(item1, new Vector3(-float.Parse(item1PozXSplit[j]),item1.transform.position.y,float.Parse(item1PozZSplit[j])),Quaternion.Euler(0,float.Parse(item1RotYSplit[j]),0));
						}
				}
				
				//item2
				string[] item2Split = levelArray[2].Split(':');
				string[] item2PozXSplit = item2Split[0].Split(',');
				string[] item2PozZSplit = item2Split[1].Split(',');
				string[] item2RotYSplit = item2Split[2].Split(',');
				
				for(int j =0; j<item2PozXSplit.Length;j++)
				{	
						if(!item2PozXSplit[j].Equals(string.Empty)){
								GameObject clone = (GameObject)Instantiate(item2, new Vector3(-float.Parse(item2PozXSplit[j]),item2.transform.position.y,float.Parse(item2PozZSplit[j])),Quaternion.Euler(0,float.Parse(item2RotYSplit[j]),0));
                // Item2 copies share the barrier name, so any lookup by that name finds both
                // kinds.
                clone.name = "Barriar";
						}
				}
				
				//item3
				string[] item3Split = levelArray[3].Split(':');
				string[] item3PozXSplit = item3Split[0].Split(',');
				string[] item3PozZSplit = item3Split[1].Split(',');
				string[] item3RotYSplit = item3Split[2].Split(',');
				
				for(int j =0; j<item3PozXSplit.Length;j++)
				{	
						if(!item3PozXSplit[j].Equals(string.Empty)){
								// Item3 copies sit at y 0, while item1 and item2 copies keep their
								// prefab's height.
								Instantiate(item3, new Vector3(-float.Parse(item3PozXSplit[j]),0,float.Parse(item3PozZSplit[j])),Quaternion.Euler(0,float.Parse(item3RotYSplit[j]),0));
						}
				}
    }
    
    // Update is called once per frame
    void Update () {
    }
}
