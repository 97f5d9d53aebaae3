/*
 * Runs the in-level HUD and dialogs: Start reads the selected level, truck and sound state from
 * Database, spawns the truck prefab at a marker and starts a coroutine clock. The coroutine
 * advances the static gameTime in whole seconds, which LevelCleared reads to save best times.
 * Update rewrites the time labels every frame and opens the completion dialog once
 * LevelCleared.isLevelComp turns true. Pause and completion freeze play with Time.timeScale 0;
 * Resume restores it, and each button that loads a scene also sets it to 1 and clears the static
 * flags first, because statics keep their values across scene loads.
 */
using UnityEngine;
using System.Collections;

public class Game_UI : MonoBehaviour {
    public GameObject loadingText;
    public UILabel timeText;
    public UILabel bestTime;
    public UILabel levelText;
    public UILabel coinsShow;
    public GUITexture soundBtn;
    public Texture2D[] soundGfx;
    public TextMesh textMesh;
    public TextMesh finishTime;
    public TextMesh coinTextMesh;
    public GameObject dialogPanel;
    public GameObject pauseDialog;
    public GameObject compDialog;
    /// <summary>
    /// The part of the current second, counted in sixtieths; the coroutine carries each full 60
    /// into gameTime.
    /// </summary>
    private float sixtieths;
    public GameObject distObj;
    public GameObject medalObj;
    public static bool isGamePaused = false;
    private int levelSelected;
    public GameObject nextButton;
    public UILabel compDisText;
    public UILabel compMedalText;
    public GameObject medal;
    public GameObject positionObj;
    public AudioClip btnSound;
    private Database dbHelper;
    private string soundState;
    private GameObject gMonster;
    private string secTime = string.Empty;
    private string minTime = string.Empty;
    /// <summary>
    /// Elapsed whole seconds of this run. It is static so LevelCleared can read it, and Start
    /// resets it to 0 because the value survives a scene reload.
    /// </summary>
    public static int gameTime = 0;
	
    void Start()
    {
        dbHelper = new Database();
        levelSelected = dbHelper.getSelectedLevel();
        soundState = dbHelper.getSoundState();

        int truck = dbHelper.getSelectedTruck();
        // Loads the prefab named "Monster" followed by the truck number from Resources; truck 2,
        // for example, loads "Monster2".
        gMonster = Instantiate(Resources.Load("Monster" + truck)) as GameObject;
        gMonster.transform.position = new Vector3(positionObj.transform.position.x, positionObj.transform.position.y, positionObj.transform.position.z);
        gameTime = 0;
        StartCoroutine(startTime());
        coinTextMesh.text = string.Empty + dbHelper.getCoins();
        // Pads a single-digit level with a zero, so level 7 shows "07" and level 12 shows "12".
        if (levelSelected <= 9)
        {
            levelText.text = "0" + levelSelected;
        }
        else
        {
            levelText.text =  string.Empty + levelSelected;
        }

        if (soundState == "Normal")
        {
            soundBtn.texture = soundGfx[0];
        }
        else if (soundState == "Silent")
        {
            soundBtn.texture = soundGfx[1];
        }
        setBestTime();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape pauses only when no dialog is open, so it cannot stack a pause over the
            // completion dialog.
            if (!dialogPanel.activeSelf)
            {
                OnClickPause();
            }
        }

        if (LevelCleared.isLevelComp)
        {
            // Polled each frame; OnCompleteLevel activates dialogPanel, so this check lets it run
            // once per completion.
            if (!dialogPanel.activeSelf)
            {
                OnCompleteLevel();
            }
        }
        // The third field counts sixtieths of a second, so the label reads like
        // "01:05:37".
        timeText.text = minTime  +":" + secTime + ":" + (int)sixtieths;
        finishTime.text = minTime + ":" + secTime + ":" + (int)sixtieths;
        coinsShow.text = string.Empty + dbHelper.getCoins();
        // Maps camera x onto the marker's x at one thousandth scale after adding 300, so a camera
        // at x = 700 puts the marker at 1.0.
        distObj.transform.position = new Vector3(((Camera.main.transform.position.x + 300f) * 0.001f), distObj.transform.position.y, distObj.transform.position.z);
        // The activeSelf check means SetActive runs only once, when the medal is first reported.
        if (Coin_Script.getMedal && medalObj.activeSelf)
        {
            medalObj.SetActive(false);
        }
    }

    IEnumerator startTime()
    {
        while (gameTime >= 0 )
        {
            // A wait shorter than a frame resumes about once per frame, and each resume adds that
            // frame's scaled time, so one gameTime step is a second at any frame rate and the clock
            // stops while timeScale is 0.
            yield return new WaitForSeconds(0.001f);
            // Once the level is cleared the clock stops advancing, so gameTime and the finish
            // labels keep the time at which the level ended.
            if (!LevelCleared.isLevelComp)
            {
                // The carry happens before this frame's time is added, so between resumes
                // sixtieths can hold 60 or slightly more.
                if (sixtieths >= 60f)
                {
                    sixtieths -= 60f;
                    gameTime ++;
                }
                sixtieths += Time.deltaTime * 60f;

                // For example, gameTime 125 gives sec 5 and min 2, which are shown as "02:05".
                int sec = gameTime % 60;
                int min = gameTime / 60;

                if (sec > 9)
                {
                    secTime = string.Empty + sec;
                }
                else
                {
                    secTime = "0" + sec;
                }

                if (min > 9)
                {
                    minTime = string.Empty + min;
                }
                else
                {
                    minTime = "0" + min;
                }
            }
        }
    }

    /// <summary>
    /// Formats the saved best time for this level as mm:ss on both labels; with no record the
    /// stored value is 0 and shows "00:00".
    /// </summary>
    private void setBestTime()
    {
        int time = dbHelper.getBestTime(levelSelected);
        string sec = string.Empty;
        string min = string.Empty;

        int seconds = time % 60;
        int minutes = time / 60;

        if (seconds > 9)
        {
            sec = string.Empty + seconds;
        }
        else
        {
            sec = "0" + seconds;
        }

        if (minutes > 9)
        {
            min = string.Empty + minutes;
        }
        else
        {
            min = "0" + minutes;
        }
        textMesh.text= min + ":" + sec;
        bestTime.text = "/ " + min + ":" + sec;
    }

    public void OnClickTouch(string button)
    {
        if (button == "PauseButton")
        {
            OnClickPause();
        }
        else if (button == "SoundButton")
        {
            OnClickSound();
        }
        else if (button == "RetryButton")
        {
            OnClickRetry();
        }
    }

    public void OnClickRetry()
    {
        Time.timeScale = 1f;
        playSoundOnClick(btnSound);
        isGamePaused = false;
        LevelCleared.isLevelComp = false;
        pauseDialog.SetActive(false);
        dialogPanel.SetActive(false);
		compDialog.SetActive(false);
        loadingText.SetActive(true);
        // timeScale and the static flags were reset above; otherwise the reloaded scene would
        // start frozen or already marked complete.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnClickPause()
    {
        showAds();
        playSoundOnClick(btnSound);
        isGamePaused = true;
        dialogPanel.SetActive(true);
        pauseDialog.SetActive(true);
        // WaitForSeconds uses scaled time, so timeScale 0 stops the clock coroutine as well as the
        // physics.
        Time.timeScale = 0f;
    }

    public void OnClickResume()
    {
        playSoundOnClick(btnSound);
        Time.timeScale = 1f;
        isGamePaused = false;
        pauseDialog.SetActive(false);
        dialogPanel.SetActive(false);
    }

    public void OnClickHome()
    {
        Time.timeScale = 1f; 
        AdManager.showAdMobAd();
        playSoundOnClick(btnSound);
        isGamePaused = false;
        LevelCleared.isLevelComp = false;
        Application.LoadLevel(0); 
    }

    private void OnCompleteLevel()
    {
        showAds();
        dialogPanel.SetActive(true);
        compDialog.SetActive(true);
        isGamePaused = true;

        // The medal decides pass or fail: without it the next button is hidden, so the next level
        // is not offered.
        if (Coin_Script.getMedal)
        {
            nextButton.SetActive(true);
            medal.SetActive(true);
            compDisText.text = "Well Done! You have finished level.";
            compMedalText.text = "You achieved Medal";
        }
        else
        {
            nextButton.SetActive(false);
            medal.SetActive(false);
            compDisText.text = "Oh No You have Failed !";
            compMedalText.text = "You achieved no Medal";
        }

        Time.timeScale = 0f;
    }
	
	public void OnClickNextLevel()
	{
        Time.timeScale = 1f;
        playSoundOnClick(btnSound);
        isGamePaused = false;
        LevelCleared.isLevelComp = false;
        // The next level's number is saved as the next build index, which keeps the selected level
        // equal to the scene index. From scene 12 the same scene reloads, and any higher index
        // does nothing.
        if (Application.loadedLevel < 12)
        {
            dbHelper.setSelectedLevel(Application.loadedLevel + 1);
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (Application.loadedLevel == 12)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
	}

    public void OnClickSound()
    {

        // Each toggle saves the new state. The click sound plays only when switching to "Normal",
        // because playSoundOnClick checks soundState after it has been updated.
        if( soundState == "Normal" )
        {
            dbHelper.setSoundState("Silent"); 
            soundState = "Silent";
            soundBtn.texture = soundGfx[1];
        }
        else if( soundState == "Silent" )
        {
            dbHelper.setSoundState("Normal");
            soundState = "Normal";
            soundBtn.texture = soundGfx[0];
            playSoundOnClick(btnSound);
            AdManager.showAdMobAd();
        }
    }

    public int getTime()
    {
        return gameTime;
    }

    private void playSoundOnClick(AudioClip clip)
    {
        if (soundState == "Normal")
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }

    private void showAds()
    {
        AdManager.showUnityAd();
    }
}
