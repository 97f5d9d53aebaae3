using UnityEngine;

/// <summary>
/// Keeps the main camera on the truck that Game_UI spawns, damped. The height follows only while
/// moveCamera is set (Vehicle2D sets it inside a cave).
/// </summary>
public class SmoothFollow : MonoBehaviour {
    public static bool moveCamera = false;
    public float damping = 5f;
    public float height = 2f;
    private Transform target;

    void LateUpdate () {
        if (target == null)
        {
            // Game_UI instantiates "Monster" plus the saved truck number, so the copy carries "(Clone)".
            GameObject truck = GameObject.Find("Monster" + new Database().getSelectedTruck() + "(Clone)");
            if (truck == null)
            {
                return;
            }
            target = truck.transform;
        }
        Vector3 pos = transform.position;
        pos.x += (target.position.x - pos.x) * damping * Time.deltaTime;
        if (moveCamera)
        {
            pos.y += (target.position.y + height - pos.y) * damping * Time.deltaTime;
        }
        transform.position = pos;
    }
}
