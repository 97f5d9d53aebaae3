/*
 * Each frame, follows the car along x with a 40-unit lead and keeps its own y and z.
 */
using UnityEngine;

public class MapCamera : MonoBehaviour {

	public GameObject car;

    void Start()
    {
	
	}

    void Update()
    {
        transform.position = new Vector3(car.transform.position.x + 40f, transform.position.y, transform.position.z);
	}
}
