// Stand-in for NGUI, a paid Unity asset: only UISlider and its value. NGUI delivers clicks by sending
// OnClick to the tapped object, which the host does here with SendMessage("OnClick").
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
