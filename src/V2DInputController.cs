using UnityEngine;

/// <summary>
/// Drives the truck's Vehicle2D from the Horizontal axis: 1 is gas, -1 reverse. LevelCleared sets
/// handBrake at the finish, which locks the wheels.
/// </summary>
public class V2DInputController : MonoBehaviour {
    public static bool next = false;
    public static bool handBrake = false;
    private Vehicle2D vehicle;

    void Start () {
        vehicle = GetComponent<Vehicle2D>();
        // Statics outlive a scene reload, so every level starts with both off.
        next = false;
        handBrake = false;
    }

    void Update () {
        float power = Input.GetAxis("Horizontal");
        next = power > 0f;
        if (handBrake)
        {
            vehicle.SetTorque(0f);
            vehicle.StepOnBrake();
        }
        else
        {
            vehicle.SetTorque(power);
            vehicle.SetTilt(power);
        }
    }
}
