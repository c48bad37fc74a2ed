using UnityEngine;

public partial class LevelControlNew : MonoBehaviour {

    // Common from all levels
    /// <summary>
    /// Grid position and rotation of the finish, then the car start.
    /// </summary>
    private int finishX, finishY, finishRot, startX, startY, startRot;
}
