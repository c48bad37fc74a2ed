/*
 * Sets the "Completed" slider to the share of star properties that are enabled across all regular
 * levels, once at start.
 */
using UnityEngine;
using MadLevelManager;

public class AllCompleted : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int count = new MadLevelQuery()
			.OfLevelType(MadLevel.Type.Level)
			.SelectProperty(new string[]{"star_1", "star_2" , "star_3"})
			.CountProperties();

		int activeCount = new MadLevelQuery()
			.OfLevelType(MadLevel.Type.Level)
			.SelectProperty(new string[]{"star_1", "star_2" , "star_3"})
			.CountEnabled();
		
		UISlider slider = GameObject.Find("Completed").GetComponent<UISlider>();
		// Cast before dividing: 45 enabled out of 90 gives 0.5, where integer division would give
		// 0.
		slider.value = (float) activeCount / count;
	}
}
