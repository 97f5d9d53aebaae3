/*
 * Ends a level when anything not named "Terrain" enters this trigger. On the first entry it saves
 * the run's time if it beats the record, unlocks the next level if a medal was collected, and
 * raises the static flag that Game_UI polls.
 */
using UnityEngine;

public class LevelCleared : MonoBehaviour {
    public static bool isLevelComp = false;
    private Database dbHelper;
    private string soundState;
	void Start () {
        dbHelper = new Database();
        isLevelComp = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.name != "Terrain")
        {
            if (!isLevelComp)
            {
                int level = dbHelper.getSelectedLevel();
                int bestTime = dbHelper.getBestTime(level);
                // A stored 0 means no record yet, so the first finish is always saved.
                if (bestTime > Game_UI.gameTime || bestTime == 0)
                {
                    dbHelper.setBestTime(level, Game_UI.gameTime);
                }
                if (Coin_Script.getMedal)
                {
                    dbHelper.setCompletedLevel(level + 1);
                }
            }
            isLevelComp = true;
            V2DInputController.handBrake = true;
        }
    }
}
