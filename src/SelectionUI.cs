/*
 * Builds the level-select screen. Start records the level count, reads the saved LevelNo and
 * lockFrom, applies the mute setting, and shows a lock overlay on each button past lockFrom. A
 * button press saves its index as "LevelNo" and loads the gameplay scene, but only when that
 * button's overlay is hidden.
 */
using UnityEngine;

public class SelectionUI : MonoBehaviour
{
	public GameObject[] Levels;
	public GameObject loading;
	public int LevelNo;
	public int lockFrom;
	public bool isSelectedHoverChange;
	public SoundController GameSounds;

	// Use this for initialization
	void Start ()
	{
		// The total is the number of level buttons, written again on every visit.
		PlayerPrefs.SetInt ("TotalLevels",Levels.Length);
		loading.SetActive(false);

		LevelNo = PlayerPrefs.GetInt ("LevelNo");
		lockFrom = PlayerPrefs.GetInt ("lockFrom");

		if(PlayerPrefs.GetInt("GameSounds")==0){
			AudioListener.volume=1f;
		}
		else {
			AudioListener.volume=0f;
		}

		LockedLevels ();


	}

	public void LockedLevels ()
	{
		for (int i = 0; i < Levels.Length; i++) {
			// Child 1 of each button is its lock overlay. With lockFrom 2, buttons 0 to 2 are
			// open; a missing key reads as 0 and opens only the first.
			if (i > lockFrom) {
				Levels [i].transform.GetChild (1).gameObject.SetActive (true);
			}
			else {
				Levels [i].transform.GetChild (1).gameObject.SetActive (false);
			}
		}
	}

	public void LevelBPressed (int LNo)
	{
		for (int i = 0; i < Levels.Length; i++) {
			if (i == LNo) {
				if (!Levels [i].transform.GetChild (1).gameObject.activeSelf) {
					LevelNo = LNo;
					PlayerPrefs.SetInt ("LevelNo",LevelNo);
					NextClick();
					Debug.Log ("selectedlevelNo " + LevelNo);
				}
			}
		}
	}
	public void NextClick ()
	{
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play ();
		Debug.Log ("Level no is " + LevelNo);
		Application.LoadLevel ("GamePlay");
	}

	public void HomeClick ()
	{
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play ();
		Application.LoadLevel ("MainMenu");
	}

}
