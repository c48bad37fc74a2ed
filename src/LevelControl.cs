using UnityEngine;
using System;

/// <summary>
/// Builds a level from a text layout: places barriers and items, then moves the car and the parking
/// bay.
/// </summary>
public class LevelControl : MonoBehaviour {

	public string[] level = new string[100];

	public GameObject barriar,item1,item2,item3,finish,car;

	private int finishX, finishY, finishRot;
	private int startX, startY, startRot;

	void Start () {

		// Levels start at 1, so level 1 reads entry 0.
		string myStr=level[GameControl.currentLevel-1];
		// There are six '-'-separated sections: barriers, item1, item2, item3, car start, bay.
		// Because '-' splits sections, coordinates cannot be negative.
		string[] splited=myStr.Split(new char[]{'-'});
		
		
		// Each object section is "xs:zs:rotations", with comma lists matched by index;
		// "1,4:2,5:0,90" gives two objects, at (1,2) and (4,5).
		string[] splited1=splited[0].Split(new Char[] { ':'});		
		string[] splitedX=splited1[0].Split(new Char[] { ','});
		string[] splitedY=splited1[1].Split(new Char[] { ','});
		string[] splitedRot=splited1[2].Split(new Char[] { ','});
		// Here there is no empty check, so an empty barrier list makes float.Parse throw and stops
		// the build.
		for (int i = 0; i < splitedX.Length; i++){
			GameObject obj=  (GameObject) Instantiate(barriar, new Vector3(float.Parse(splitedX[i]), 0, float.Parse(splitedY[i])),Quaternion.Euler(0, float.Parse(splitedRot[i]), 0));
			obj.name="Barriar";
		}
		
		//Item1
		
		string[] splited2=splited[1].Split(new Char[] { ':'});		
		string[] splitedX1=splited2[0].Split(new Char[] { ','});
		string[] splitedY1=splited2[1].Split(new Char[] { ','});
		string[] splitedRot1=splited2[2].Split(new Char[] { ','});
		for (int i = 0; i < splitedX1.Length; i++){
			// An empty x list (section "::") places no objects.
			if(!splitedX1[i].Equals(string.Empty)){
				// Item1 and item2 keep the prefab's height; barriers and item3 sit at y 0.
				GameObject obj=  (GameObject) Instantiate(item1, new Vector3(float.Parse(splitedX1[i]), item1.transform.position.y, float.Parse(splitedY1[i])),Quaternion.Euler(0, float.Parse(splitedRot1[i]), 0));	
			}
		}
		
		//Item2
		string[] splited3=splited[2].Split(new Char[] { ':'});		
		string[] splitedX2=splited3[0].Split(new Char[] { ','});
		string[] splitedY2=splited3[1].Split(new Char[] { ','});
		string[] splitedRot2=splited3[2].Split(new Char[] { ','});
		for (int i = 0; i < splitedX2.Length; i++){
			if(!splitedX2[i].Equals(string.Empty)){
				GameObject obj=  (GameObject) Instantiate(item2, new Vector3(float.Parse(splitedX2[i]), item2.transform.position.y, float.Parse(splitedY2[i])),Quaternion.Euler(0, float.Parse(splitedRot2[i]), 0));
					// Item2 copies share the barrier name.
					obj.name="Barriar";
			}
		}
		

		//Item3
		string[] splited4=splited[3].Split(new Char[] { ':'});		
		string[] splitedX3=splited4[0].Split(new Char[] { ','});
		string[] splitedY3=splited4[1].Split(new Char[] { ','});
		string[] splitedRot3=splited4[2].Split(new Char[] { ','});
		for (int i = 0; i < splitedX3.Length; i++){
			if(!splitedX3[i].Equals(string.Empty)){
				GameObject obj=  (GameObject) Instantiate(item3, new Vector3(float.Parse(splitedX3[i]), 0, float.Parse(splitedY3[i])),Quaternion.Euler(0, float.Parse(splitedRot3[i]), 0));				
					
			}
		}
		
		
		//start
		string[] splited5=splited[4].Split(new Char[] { ':'});   
		// Start and bay are single "x:z:rotation" entries; the car and bay keep their own heights.
		car.transform.position=new Vector3(float.Parse(splited5[0]), car.transform.position.y, float.Parse(splited5[1]));
		car.transform.rotation=Quaternion.Euler(0, float.Parse(splited5[2]), 0);
		
		
		//park
		string[] splitedPark=splited[5].Split(new Char[] { ':'});		
		finish.transform.position=new Vector3(float.Parse(splitedPark[0]), finish.transform.position.y, float.Parse(splitedPark[1]));
		finish.transform.rotation=Quaternion.Euler(0, float.Parse(splitedPark[2]), 0);
	}
	
	// Update is called once per frame
	void Update () {

				
	}
}
