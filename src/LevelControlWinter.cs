/*
 * Lays out a winter level at scene start from the string in level at the 1-based index
 * GameControlWinter.currentLevel. The string has six '-'-separated groups. Groups 0 to 3 are
 * ':'-separated X, Z and Y-rotation lists whose comma-separated entries are read in step to spawn
 * barrier and item prefab copies. Group 4 places the car and group 5 places the finish.
 * Coordinates and angles are used as written, with no mirroring.
 */
using UnityEngine;

public class LevelControlWinter : MonoBehaviour {
		
    public GameObject barriar;
		public GameObject item1;
		public GameObject item2;
		public GameObject item3;
		public GameObject finish;
		public GameObject car;
		
		private int finishX;
		private int finishY;
		private int finishRot;
		
		private int startX;
		private int startY;
		private int startRot;
		
		public string[] level = new string[100];

    // Use this for initialization
    void Start () {
        // currentLevel is 1-based; a value of 0, or one past the array length, throws
        // IndexOutOfRangeException.
        string current_level_data = level[GameControlWinter.currentLevel-1];
        
        string[] levelArray = current_level_data.Split('-');
        
        //barriar
        string[] barriarSplit = levelArray[0].Split(':');
        string[] barriarPozXSplit = barriarSplit[0].Split(',');
        string[] barriarPozZSplit = barriarSplit[1].Split(',');
        string[] barriarRotYSplit = barriarSplit[2].Split(',');
				
        // There is no empty check here, so the barrier group must hold at least one entry;
        // float.Parse throws on an empty one. The X, Z and rotation lists are indexed together and
        // must be equally long.
        for(int j =0; j<barriarPozXSplit.Length;j++)
        {	
            // Example: a barrier group '2,4:6,8:0,90' spawns two copies, one at (2, 0, 6) with Y
            // rotation 0 and one at (4, 0, 8) with Y rotation 90.
            GameObject clone = (GameObject)Instantiate(barriar, new Vector3(float.Parse(barriarPozXSplit[j]),0,float.Parse(barriarPozZSplit[j])),Quaternion.Euler(0,float.Parse(barriarRotYSplit[j]),0));
            clone.name = "Barriar";
        }

        //item1
        string[] item1Split = levelArray[1].Split(':');
        string[] item1PozXSplit = item1Split[0].Split(',');
        string[] item1PozZSplit = item1Split[1].Split(',');
        string[] item1RotYSplit = item1Split[2].Split(',');

        for (int j = 0; j < item1PozXSplit.Length; j++)
        {
            // Lets an empty group such as '::' spawn nothing, because its single X entry is empty
            // and is skipped.
            if (!item1PozXSplit[j].Equals(string.Empty))
            {
                Instantiate(item1, new Vector3(float.Parse(item1PozXSplit[j]), item1.transform.position.y, float.Parse(item1PozZSplit[j])), Quaternion.Euler(0, float.Parse(item1RotYSplit[j]), 0));
            }
        }

        //item2
        string[] item2Split = levelArray[2].Split(':');
        string[] item2PozXSplit = item2Split[0].Split(',');
        string[] item2PozZSplit = item2Split[1].Split(',');
        string[] item2RotYSplit = item2Split[2].Split(',');

        for (int j = 0; j < item2PozXSplit.Length; j++)
        {
            if (!item2PozXSplit[j].Equals(string.Empty))
            {
                GameObject clone = (GameObject)Instantiate(item2, new Vector3(float.Parse(item2PozXSplit[j]), item2.transform.position.y, float.Parse(item2PozZSplit[j])), Quaternion.Euler(0, float.Parse(item2RotYSplit[j]), 0));
                // Item2 copies take the barrier name, so a lookup by that name finds both kinds.
                clone.name = "Barriar";
            }
        }

        //item3
        string[] item3Split = levelArray[3].Split(':');
        string[] item3PozXSplit = item3Split[0].Split(',');
        string[] item3PozZSplit = item3Split[1].Split(',');
        string[] item3RotYSplit = item3Split[2].Split(',');

        for (int j = 0; j < item3PozXSplit.Length; j++)
        {
            if (!item3PozXSplit[j].Equals(string.Empty))
            {
                Instantiate(item3, new Vector3(float.Parse(item3PozXSplit[j]), 0, float.Parse(item3PozZSplit[j])), Quaternion.Euler(0, float.Parse(item3RotYSplit[j]), 0));
            }
        }
				
				//car
				string[] carSplit = levelArray[4].Split(':');
				// Only X and Z come from the data; the car keeps its current height, and its Y
				// rotation is used as written.
				car.transform.position = new Vector3(float.Parse(carSplit[0]),car.transform.position.y,float.Parse(carSplit[1]));
        car.transform.rotation = Quaternion.Euler(0, float.Parse(carSplit[2]), 0);
				
				//finish
				string[] finishSplit = levelArray[5].Split(':');
        finish.transform.position = new Vector3(float.Parse(finishSplit[0]), finish.transform.position.y, float.Parse(finishSplit[1]));
        finish.transform.rotation = Quaternion.Euler(0, float.Parse(finishSplit[2]), 0);
    }
    
    // Update is called once per frame
    void Update () {
    }
}
