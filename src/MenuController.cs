using UnityEngine;

public class MenuController : MonoBehaviour {

	public UILabel soundText;//The reference to the soundstate label

	public GameObject logo;//The reference to the game logo

	public AudioClip btnClip;//The clip for the button pressed sound
	private Database dbHelper;//The reference to the database helper

	/// <summary>
	/// Static, so it survives scene reloads: the logo animation plays only the first time this menu
	/// starts in a process.
	/// </summary>
	public static bool runLogoAnim = true;
	private string soundState = "Normal";//The default sound state is Normal
	
	// Use this for initialization
	void Start () {
		dbHelper = new Database ();
		soundState = dbHelper.getSoundState ();//Get the sound state from the database. Normal or Silent
		//Set the soundText label 
		if (soundState == "Normal") {
			soundText.text = "SOUND ON";
		} else if (soundState == "Silent") {
			soundText.text = "SOUND OFF";
		}
		//Run the Animation for game logo if it's loaded from the loading section
		// Else scale the game logo to the end scale because there is no Animation anymore
		if (runLogoAnim) {//The logo animation only run once when game first start
			logo.GetComponent<Animation>().Play();
			runLogoAnim = false;
		} else {
			// Should match the animation's end scale, so the logo looks the same when the
			// animation is skipped.
			logo.transform.localScale = new Vector3(0.7f,0.15f,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();//Exit the game when Escape button has been pressed
		}
	}
	/// <summary>
	/// Raises the click touch event. This method call by all three main buttons for the main menu
	/// </summary>
	/// <param name="button">Button.The name of the button that call this method</param>
	public void OnClickTouch(string button) {
		// Names must match exactly; unknown names do nothing.
		if (button == "PlayButton") {
			OnClickPlay();
		} else if (button == "SoundButton") {
			OnClickSound();
		} else if (button == "MoreButton") {
			OnClickMore();
		}
	}
	//Start the game level. Go to Truch Selection Scene
	private void OnClickPlay() {
		playSound(btnClip);
		// Set before loading, so the loading scene knows which scene comes next.
		dbHelper.setLoadingTag("TruckSelection");
		Application.LoadLevel("LoadingSecene");
		showAds();
	}
	//Toggle the sound Normal or silent
	private void OnClickSound() {
		if (soundState == "Normal") {
			dbHelper.setSoundState("Silent");
			soundText.text = "SOUND OFF";
			soundState = "Silent";
		} else {
			dbHelper.setSoundState("Normal");
			soundState = "Normal";
			soundText.text = "SOUND ON";
			// Called after soundState becomes Normal, so the click sound plays only when sound is
			// switched on.
			playSound(btnClip);
		}
		showAds();
	}
	//Go to the developer's game account page
	private void OnClickMore() {
		playSound(btnClip);
		Application.OpenURL(dbHelper.getAccountURL());
		showAds();
	}
	//Play the sound with the given clip
	private void playSound(AudioClip clip) {
		if (soundState == "Normal") {
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}
	//shown an Ad
	private void showAds() {
		AdManager.showAdMobAd();
	}
}
