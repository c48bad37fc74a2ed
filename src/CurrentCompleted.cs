/*
 * Sets the Completed slider to the share of star properties that are enabled across the levels of
 * the current group.
 */
using UnityEngine;

public class CurrentCompleted : MonoBehaviour {

    void Start() {

        int count
          = new MadLevelManager.MadLevelQuery().ForGroup(MadLevelManager.MadLevel.currentGroupName)
                  .OfLevelType(MadLevelManager.MadLevel.Type.Level)
                  .SelectProperty("star_1", "star_2", "star_3").CountProperties();
        int activeCount
          = new MadLevelManager.MadLevelQuery().ForGroup(MadLevelManager.MadLevel.currentGroupName)
                  .OfLevelType(MadLevelManager.MadLevel.Type.Level)
                  .SelectProperty("star_1", "star_2", "star_3").CountEnabled();
        // The cast avoids integer division: 3 levels give 9 star properties, and 4 of them enabled
        // gives about 0.44.
        GameObject.Find("Completed").GetComponent<UISlider>().value = (float) activeCount / count;
    }

}
