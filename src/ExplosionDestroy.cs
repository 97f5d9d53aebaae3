/*
 * Plays this object's AudioSource once at start if the saved sound state is "Normal", then a
 * coroutine destroys the whole object one second later.
 */
using UnityEngine;
using System.Collections;

public class ExplosionDestroy : MonoBehaviour {
    private Database dbHelper;

	void Start () {
        dbHelper = new Database();
        if (dbHelper.getSoundState() == "Normal")
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        StartCoroutine(destroy());
	}

	void Update () {

    }

    IEnumerator destroy()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
