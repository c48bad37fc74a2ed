/*
 * Builds the current level from a text record. Start picks the record for
 * GameControl.currentLevel, splits it on '-' into six sections and places objects from them. The
 * first four sections list barriers and three item kinds as xs:zs:rotations, each a comma list
 * read by matching index. The fifth and sixth sections give x:z:rotation for the car's start and
 * for the finish.
 */
using UnityEngine;
using System;

public class LevelControl : MonoBehaviour {

	public string[] level = new string[100];

	public GameObject barriar,item1,item2,item3,finish,car;

	private int finishX, finishY, finishRot;
	private int startX, startY, startRot;

	void Start () {

		// Levels count from 1, so level 2 reads level[1].
		string current_level_data=level[GameControl.currentLevel-1];
		string[] levelArray=current_level_data.Split(new char[]{'-'});
		
		
		string[] barriarSplit=levelArray[0].Split(new Char[] { ':'});		
		string[] barriarPozXSplit=barriarSplit[0].Split(new Char[] { ','});
		string[] barriarPozZSplit=barriarSplit[1].Split(new Char[] { ','});
		string[] barriarRotYSplit=barriarSplit[2].Split(new Char[] { ','});
		// For example, 1,2:3,4:0,90 places two barriers at (1,0,3) facing 0° and at (2,0,4) facing
		// 90°. Barrier entries aren't checked for being empty, so this section must list at least
		// one barrier.
		for (int i = 0; i < barriarPozXSplit.Length; i++){
			GameObject clone=  (GameObject) Instantiate(barriar, new Vector3(float.Parse(barriarPozXSplit[i]), 0, float.Parse(barriarPozZSplit[i])),Quaternion.Euler(0, float.Parse(barriarRotYSplit[i]), 0));
			clone.name="Barriar";
		}
		
		//Item1
		
		string[] item1Split=levelArray[1].Split(new Char[] { ':'});		
		string[] item1PozXSplit=item1Split[0].Split(new Char[] { ','});
		string[] item1PozZSplit=item1Split[1].Split(new Char[] { ','});
		string[] item1RotYSplit=item1Split[2].Split(new Char[] { ','});
		for (int i = 0; i < item1PozXSplit.Length; i++){
			// An empty section such as :: splits into single empty strings, which this check
			// skips, so a level may have none of an item.
			if(!item1PozXSplit[i].Equals(string.Empty)){
				// Item1 keeps its prefab's height, while item3 below is placed at y 0.
				Instantiate(item1, new Vector3(float.Parse(item1PozXSplit[i]), item1.transform.position.y, float.Parse(item1PozZSplit[i])),Quaternion.Euler(0, float.Parse(item1RotYSplit[i]), 0));	
			}
		}
		
		//Item2
		string[] item2Split=levelArray[2].Split(new Char[] { ':'});		
		string[] item2PozXSplit=item2Split[0].Split(new Char[] { ','});
		string[] item2PozZSplit=item2Split[1].Split(new Char[] { ','});
		string[] item2RotYSplit=item2Split[2].Split(new Char[] { ','});
		for (int i = 0; i < item2PozXSplit.Length; i++){
			if(!item2PozXSplit[i].Equals(string.Empty)){
				// Item2 copies are named like barriers.
				GameObject clone=  (GameObject) Instantiate(item2, new Vector3(float.Parse(item2PozXSplit[i]), item2.transform.position.y, float.Parse(item2PozZSplit[i])),Quaternion.Euler(0, float.Parse(item2RotYSplit[i]), 0));
					clone.name="Barriar";
			}
		}
		

		//Item3
		string[] item3Split=levelArray[3].Split(new Char[] { ':'});		
		string[] item3PozXSplit=item3Split[0].Split(new Char[] { ','});
		string[] item3PozZSplit=item3Split[1].Split(new Char[] { ','});
		string[] item3RotYSplit=item3Split[2].Split(new Char[] { ','});
		for (int i = 0; i < item3PozXSplit.Length; i++){
			if(!item3PozXSplit[i].Equals(string.Empty)){
				Instantiate(item3, new Vector3(float.Parse(item3PozXSplit[i]), 0, float.Parse(item3PozZSplit[i])),Quaternion.Euler(0, float.Parse(item3RotYSplit[i]), 0));				
					
			}
		}
		
		
		//start
		string[] carSplit=levelArray[4].Split(new Char[] { ':'});   
		// The car and the finish keep their current heights; only x, z and the rotation about y
		// change.
		car.transform.position=new Vector3(float.Parse(carSplit[0]), car.transform.position.y, float.Parse(carSplit[1]));
		car.transform.rotation=Quaternion.Euler(0, float.Parse(carSplit[2]), 0);
		
		
		//park
		string[] finishSplit=levelArray[5].Split(new Char[] { ':'});		
		finish.transform.position=new Vector3(float.Parse(finishSplit[0]), finish.transform.position.y, float.Parse(finishSplit[1]));
		finish.transform.rotation=Quaternion.Euler(0, float.Parse(finishSplit[2]), 0);
	}
	
	// Update is called once per frame
	void Update () {

				
	}
}
