using UnityEngine;

public class WheelCollision : MonoBehaviour {
    /// <summary>
    /// The z spin of the last wheel that updated; Wheel2D writes it every frame.
    /// </summary>
    public static float wheelAngularVelocity = 0f;
}
