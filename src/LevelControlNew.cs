using UnityEngine;
using SimpleJSON;

public partial class LevelControlNew : MonoBehaviour {

    // Common from all levels
    public GameObject barriar, item1, item2, item3, finish, car;
    /// <summary>
    /// Grid position and rotation of the finish, then the car start.
    /// </summary>
    private int finishX, finishY, finishRot, startX, startY, startRot;
    public int level_pack_number;
}
