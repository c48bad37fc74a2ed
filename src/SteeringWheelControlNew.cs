using UnityEngine;

/// <summary>
/// The same steering wheel, under the name that CarControlNew reads.
/// </summary>
public class SteeringWheelControlNew : SteeringWheelControl
{
}
