/*
 * Wraps Unity PlayerPrefs so the game's saved choices and progress are read and written through
 * one set of getters and setters. Each setter writes its value and then calls PlayerPrefs.Save, so
 * the change is flushed to storage at once instead of when the application quits. Per-level values
 * use a base key with the level number appended, giving every level its own entry. Getters supply
 * defaults when a key is absent, so a fresh install reads level 1, truck 1, zero coins and sound
 * state "Normal".
 */
using UnityEngine;

public class Database {

	private string SELECTED_TRUCK_KEY = "SeledtedTruck";
	private string SELECTED_LEVEL_KEY = "SeledtedLevel";
	private string COMPLETE_LEVEL_KEY = "CompletedLevel";
	private string COINS_KEY = "Coins";
	private string BEST_TIME_KEY = "BestTime";
	private string SOUND_STATE_KEY = "Sound";
	private string ACCOUNT_URL = "https://play.google.com/store/apps/developer?id=Example Studio";
	private string LOADING_TAG_KEY = "Loading";
	
	public Database()
	{
	}
	
	public void setSelectedTruck(int truck)
	{
        PlayerPrefs.SetInt(SELECTED_TRUCK_KEY, truck);
		PlayerPrefs.Save ();
	}
	
	public int getSelectedTruck()
	{
        return PlayerPrefs.GetInt(SELECTED_TRUCK_KEY,1);
	}

    public void setSoundState(string state)
    {
        PlayerPrefs.SetString(SOUND_STATE_KEY, state);
        PlayerPrefs.Save();
    }
    
    public string getSoundState()
    {
        return PlayerPrefs.GetString(SOUND_STATE_KEY,"Normal");
    }

    public string getAccountURL()
    {
        return ACCOUNT_URL;
    }
	
	public void setSelectedLevel(int level)
	{
        PlayerPrefs.SetInt(SELECTED_LEVEL_KEY, level);
		PlayerPrefs.Save ();
	}
	
	public int getSelectedLevel()
	{
        return PlayerPrefs.GetInt(SELECTED_LEVEL_KEY,1);
	}
	
	public void setCompletedLevel(int level)
	{
        // The flag is the string "true", not a bool; level 3, for example, is stored under
        // "CompletedLevel3", so readers compare the result against "true".
        PlayerPrefs.SetString(COMPLETE_LEVEL_KEY + level, "true");
		PlayerPrefs.Save ();
	}
	
	public string getCompletedLevel(int level)
	{
        // A level never marked returns "false", so callers that test for "true" treat it as not
        // completed.
        return PlayerPrefs.GetString(COMPLETE_LEVEL_KEY + level,"false");
	}
	
	public void setCoins(int coins)
	{
        PlayerPrefs.SetInt(COINS_KEY, coins);
		PlayerPrefs.Save ();
	}
	
	public int getCoins()
	{
        return PlayerPrefs.GetInt(COINS_KEY, 0);
	}
	
	public void setBestTime(int level, int time)
	{
        PlayerPrefs.SetInt(BEST_TIME_KEY + level, time);
		PlayerPrefs.Save ();
	}
	
	public int getBestTime(int level)
	{
        // Returns 0 when no time has been stored, and LevelCleared treats 0 as no record yet.
        return PlayerPrefs.GetInt(BEST_TIME_KEY + level, 0);
	}
	
	public void setLoadingTag(string tag)
	{
        PlayerPrefs.SetString(LOADING_TAG_KEY,tag);
		PlayerPrefs.Save ();
	}
	
	public string getLoadingTag()
	{
        // The default is null, so a missing tag comes back as null rather than as an empty string.
        return PlayerPrefs.GetString(LOADING_TAG_KEY, null);
	}
}
