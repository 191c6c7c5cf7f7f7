/*
 * Runs the main menu. Start sets first-run PlayerPrefs values, applies the saved mute choice to
 * the global AudioListener volume and to the on/off icons, and decides whether to prompt for a
 * player name. The other public methods are called by UI buttons. The name handlers save the typed
 * name under "UserName" and replace the entry field with a greeting. The sound toggle writes both
 * "Sound" and "GameSounds", so later scenes read the same choice. PlayClick shows the loading
 * panel and loads the level-selection scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{
	public SoundController GameSounds;
	public GameObject Setting;
	public Toggle soundToggle;
	public AudioListener aListener;
	public GameObject SOn;
	public GameObject SOff;
	public Text InputText;
	public Text HelloNameText;
	public GameObject NameField;
	public GameObject EnterNameFullScreen;
	public Text InputTextFullScreen;
	public GameObject loading;
	private static bool GetNameFlage=true;

	// Use this for initialization
	void Start()
	{
		if (!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound", 0);
		}
			loading.SetActive(false);

		Setting.SetActive(false);
		HelloNameText.enabled=false;
		// GetInt returns 0 for a missing key, so this branch runs only on the first launch and
		// records that help has not been shown.
		if (PlayerPrefs.GetInt("FirstTime") == 0) {
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("ShowHelp", 0);
		}

		// A value of 1 means muted, but InitSounds runs next and sets the volume again from
		// "GameSounds", so that key decides the final volume.
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			AudioListener.volume=0f;
		}
			InitSounds ();

			InitNameController ();
	}

	public void InitSounds ()
	{

		// A value of 0, which is also what a missing key reads as, means sound on. Any other value
		// mutes and swaps the icons.
		if (PlayerPrefs.GetInt ("GameSounds") == 0) {

			AudioListener.volume = 1f;
			SOn.SetActive (true);
			SOff.SetActive (false);
		} else {
			AudioListener.volume = 0f;
			SOn.SetActive (false);
			SOff.SetActive (true);
		}
	}

	public void InitNameController ()
	{
		
		EnterNameFullScreen.SetActive (false);
		// An empty stored name is replaced with "Player". The next check treats that as no name
		// yet, so the full-screen prompt stays open until a real name is saved.
		if (PlayerPrefs.GetString ("UserName") == string.Empty) {
				PlayerPrefs.SetString ("UserName", "Player");
				EnterNameFullScreen.SetActive (true);

		} 
		if (PlayerPrefs.GetString ("UserName") == "Player") {
			EnterNameFullScreen.SetActive (true);
		}
		else {
			HelloNameText.enabled = true;
			HelloNameText.text = "Hello  " + PlayerPrefs.GetString ("UserName");
			NameField.SetActive (false);
		}

	}

	public void Cross(){
		EnterNameFullScreen.SetActive (false);

	}



	public void FullScreenNameController ()
	{
		if (EnterNameFullScreen.activeSelf) {
			EnterNameFullScreen.SetActive (false);
		}
		HelloNameText.enabled = true;
		HelloNameText.text = "Hello  " + InputTextFullScreen.text;
		NameField.SetActive (false);
		// Once this is saved, the next InitNameController call greets the player instead of
		// prompting, unless the text typed was "Player".
		PlayerPrefs.SetString ("UserName", InputTextFullScreen.text);
	}

	public void NameController ()
	{
		HelloNameText.enabled = true;
		HelloNameText.text = "Hello  " + InputText.text;
		NameField.SetActive (false);
		PlayerPrefs.SetString ("UserName", InputText.text);

	}

	public void PlayClick ()
	{
		if (Setting.activeSelf) {
			Setting.SetActive (false);
		}
		// The loading panel is shown before the scene load starts.
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play ();
		Application.LoadLevel ("LevelSelection");
		AdInitializer.ShowStartButtonPressAdd();

	}

	public void SettingClick ()
	{
		GameSounds.ButtonAudioSource.Play ();
		if (!Setting.activeSelf) {
			Setting.SetActive (true);
		}
	}

	public void BackClick ()
	{
		GameSounds.ButtonAudioSource.Play ();
		Setting.SetActive (false);
	}

	public void SoundToggleClick ()
	{

				GameSounds.ButtonAudioSource.Play ();
				Debug.Log ("value " + soundToggle.isOn);
				// The toggle state is copied into both keys: on writes 0 and off writes 1,
				// matching how Start and InitSounds read them.
				if (soundToggle.isOn) {
			AudioListener.volume=1;
			PlayerPrefs.SetInt ("Sound", 0);
			SOff.SetActive (false);
			SOn.SetActive (true);
			PlayerPrefs.SetInt ("GameSounds", 0);
		} else {
			AudioListener.volume=0;
			PlayerPrefs.SetInt ("Sound", 1);
			SOn.SetActive (false);
			SOff.SetActive (true);
			PlayerPrefs.SetInt ("GameSounds", 1);
		}
	}

	public void showFullNameScreen(){
		Debug.Log ("Show ful name screen from button");
		EnterNameFullScreen.SetActive (true);

	}


	public void openLink(string str){
		Application.OpenURL (str);
	}


}
