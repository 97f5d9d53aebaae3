using UnityEngine;

/// <summary>
/// The body a wheel's joint hangs on. It travels Limit each way, Stroke in all; limitRenderer marks the
/// compressed end and is not its child, so it stays put while the suspension moves.
/// </summary>
public class Suspension2D : MonoBehaviour {
    public float Limit = 0.25f;
    public Transform limitRenderer;

    public float Stroke
    {
        get { return Limit * 2; }
    }

    /// <summary>
    /// Puts the marker one stroke above the suspension at rest, so Wheel2D reads 0 % there and 100 % at the marker.
    /// </summary>
    public void UpdateLimitRenderer()
    {
        limitRenderer.position = new Vector3(transform.position.x, transform.position.y + Stroke, transform.position.z);
    }

    public void SetName(string wheelName)
    {
        name = wheelName + "Suspension";
        limitRenderer.name = wheelName + "Limit";
    }
}
