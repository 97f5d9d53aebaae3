/*
 * Drives the level select screen. Start reads each level's completed flag to show unlocked levels,
 * hide their lock graphics and highlight the highest unlocked level. Button names from the UI
 * arrive in OnClickTouch; a level button on an unlocked level saves that level and opens the
 * loading scene with the tag "LoadLevel", while a locked button does nothing. btnComponents,
 * levelText and unlockDisc are indexed by level minus 2, because level 1 is always playable and
 * never looked up there; btnEffect is indexed by level minus 1.
 */
using UnityEngine;

public class LevelSelectControl : MonoBehaviour {
	public AudioClip btnClip;
	/// <summary>
	/// Overwritten in Start with the saved selected level.
	/// </summary>
	public static int selectedLevel = 1;
    public GUITexture[] btnEffect;
    public GameObject[] btnComponents;
    public GameObject[] levelText;
    public UILabel[] unlockDisc;
	public UILabel catText;
	private Database dbHelper;
	private string soundState;
	public GUITexture[] catTextures;
	/// <summary>
	/// Highest level found unlocked; it stays 1 when none are, so btnEffect[0] is lit.
	/// </summary>
	private int lastLevel = 1;
    void Start () {
		dbHelper = new Database();
		checkLockedLevels();
        selectedLevel = dbHelper.getSelectedLevel();
		setLastLevelEffect();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("TruckSelection");
		}
		
	}
	
	public void OnClickTouch(string button)
	{
		playSound(btnClip);
		// The three category buttons only set the category label to the button's own name; any
		// other name is treated as a level button.
		if (button == "Categorry_a")
		{
			catText.text = button;
		}
		else if (button == "Categorry_b")
		{
			catText.text = button;
		}
		else if (button == "Categorry_c")
		{
			catText.text = button;
		}
		else
		{
			OnClickLevelButton(button);
		}
	}

    /// <summary>
    /// tag is a level number, or "cat" for category buttons, which are ignored; any other
    /// non-numeric tag makes int.Parse throw.
    /// </summary>
    public void OnClickDownUp(string pointer, string tag)
    {
        if (tag != "cat")
        {
            int tagId = int.Parse(tag);
            // Level 1 has no lock and is skipped. Tag "5" uses index 3, and the press and release
            // swap between lock graphics and unlock description only while levelText[3] is hidden,
            // that is, while level 5 is locked.
            if (tagId != 1)
            {
                if (!levelText[tagId - 2].gameObject.activeSelf)
                {
                    if (pointer == "Down")
                    {
                        btnComponents[tagId - 2].SetActive(false);
                        unlockDisc[tagId - 2].gameObject.SetActive(true);
                    }
                    else if (pointer == "Up")
                    {
                        btnComponents[tagId - 2].SetActive(true);
                        unlockDisc[tagId - 2].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// ButtonN maps to level N and goes ahead only if levelText[N - 2] is active, which
	/// checkLockedLevels sets for unlocked levels; Button5, for example, checks levelText[3].
	/// Button1 needs no check, and unknown names do nothing.
	/// </summary>
	private void OnClickLevelButton(string btn)
	{
		if (btn == "Button1")
		{
			dbHelper.setSelectedLevel(1);
			loadLevel();
		}
		else if (btn == "Button2" )
		{
			if (levelText[0].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(2);
				loadLevel();
			}
		}
		else if (btn == "Button3" )
		{
            if (levelText[1].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(3);
				loadLevel();
			}
		}
		else if (btn == "Button4" )
		{
            if (levelText[2].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(4);
				loadLevel();
			}
		}
		else if (btn == "Button5" )
		{
            if (levelText[3].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(5);
				loadLevel();
			}
		}
		else if (btn == "Button6" )
		{
            if (levelText[4].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(6);
				loadLevel();
			}
		}
		else if (btn == "Button7" )
		{
            if (levelText[5].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(7);
				loadLevel();
			}
		}
		else if (btn == "Button8" )
		{
            if (levelText[6].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(8);
				loadLevel();
			}
		}
		else if (btn == "Button9" )
		{
            if (levelText[7].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(9);
				loadLevel();
			}
		}
		else if (btn == "Button10" )
		{
            if (levelText[8].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(10);
				loadLevel();
			}
		}
		else if (btn == "Button11" )
		{
            if (levelText[9].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(11);
				loadLevel();
			}
		}
		else if (btn == "Button12" )
		{
            if (levelText[10].gameObject.activeSelf)
			{
				dbHelper.setSelectedLevel(12);
				loadLevel();
			}
		}
	}
	
	private void loadLevel()
	{
		// The tag is written and saved before the scene change, so it is already in PlayerPrefs
		// when "LoadingSecene" starts.
		dbHelper.setLoadingTag("LoadLevel");
		Application.LoadLevel("LoadingSecene");
	}
	private void checkLockedLevels()
	{
		// Each pass reads the flag for level = i + 2. LevelCleared sets the flag for level N when
		// level N - 1 ends with a medal, so the flag acts as level N's unlock. Ascending order
		// leaves lastLevel at the highest unlocked level.
		for (int i = 0; i <= 11; i ++)
		{
			int level = i+2;
			string isCompleted = dbHelper.getCompletedLevel(level);
			if (level == 1)
			{
				lastLevel = level;
			}
			else if (level == 2)
			{
				// Any value other than exactly "true", including the default "false", keeps the
				// level locked.
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[0].SetActive(false);
 					levelText[0].SetActive(true);
				}
                else
                {
                    // The locked look is set explicitly, so the scene's starting state of these
                    // objects does not matter.
                    btnComponents[0].SetActive(true);
                    levelText[0].SetActive(false);
                }
			}
			else if (level == 3)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[1].SetActive(false);
					levelText[1].SetActive(true);
				}
                else
                {
                    btnComponents[1].SetActive(true);
                    levelText[1].SetActive(false);
                }
			}
			else if (level == 4)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[2].SetActive(false);
					levelText[2].SetActive(true);
				}
                else
                {
                    btnComponents[2].SetActive(true);
                    levelText[2].SetActive(false);
                }
			}
			else if (level == 5)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[3].SetActive(false);
					levelText[3].SetActive(true);
				}
                else
                {
                    btnComponents[3].SetActive(true);
                    levelText[3].SetActive(false);
                }
			}
			else if (level == 6)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[4].SetActive(false);
					levelText[4].SetActive(true);
				}
                else
                {
                    btnComponents[4].SetActive(true);
                    levelText[4].SetActive(false);
                }
			}
			else if (level == 7)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[5].SetActive(false);
					levelText[5].SetActive(true);
				}
                else
                {
                    btnComponents[5].SetActive(true);
                    levelText[5].SetActive(false);
                }
			}
			else if (level == 8)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[6].SetActive(false);
					levelText[6].SetActive(true);
				}
                else
                {
                    btnComponents[6].SetActive(true);
                    levelText[6].SetActive(false);
                }
			}
			else if (level == 9)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[7].SetActive(false);
					levelText[7].SetActive(true);
				}
                else
                {
                    btnComponents[7].SetActive(true);
                    levelText[7].SetActive(false);
                }
			}
			else if (level == 10)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[8].SetActive(false);
					levelText[8].SetActive(true);
				}
                else
                {
                    btnComponents[8].SetActive(true);
                    levelText[8].SetActive(false);
                }
			}
			else if (level == 11)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[9].SetActive(false);
					levelText[9].SetActive(true);
				}
                else
                {
                    btnComponents[9].SetActive(true);
                    levelText[9].SetActive(false);
                }
			}
			else if (level == 12)
			{
				if (isCompleted == "true")
				{
					lastLevel = level;
					btnComponents[10].SetActive(false);
					levelText[10].SetActive(true);
				}
                else
                {
                    btnComponents[10].SetActive(true);
                    levelText[10].SetActive(false);
                }
			}
		}
	}
	
	private void setLastLevelEffect()
	{
		// lastLevel is between 1 and 12 here; with levels 2 and 3 unlocked it is 3, and
		// btnEffect[2] lights up.
		btnEffect[lastLevel-1].gameObject.SetActive(true);
		Debug.Log(lastLevel);
	}

    private void playSound(AudioClip clip)
    {
        // Reads the saved state on each call rather than caching it.
        if (dbHelper.getSoundState() == "Normal")
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
