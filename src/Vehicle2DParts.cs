using UnityEngine;

/// <summary>
/// The parts of a truck that Vehicle2D drives: its wheels, linked in the prefab.
/// </summary>
public class Vehicle2DParts : MonoBehaviour {
    public Wheel2D[] wheels;
}
