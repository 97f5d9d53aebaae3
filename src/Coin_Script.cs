using UnityEngine;

/// <summary>
/// On each coin and on the level's medal. A coin adds one to the saved coins and hides; the medal
/// only sets getMedal, and Game_UI hides it.
/// </summary>
public class Coin_Script : MonoBehaviour {
    public static bool getMedal = false;
    private Database dbHelper;

    void Start () {
        dbHelper = new Database();
        getMedal = false;
    }

    void OnTriggerEnter(Collider obj)
    {
        if (name == "Medal")
        {
            getMedal = true;
        }
        else
        {
            dbHelper.setCoins(dbHelper.getCoins() + 1);
            gameObject.SetActive(false);
        }
    }
}
