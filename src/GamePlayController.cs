/*
 * Runs a gameplay scene. Start reads the level number and sound setting from PlayerPrefs, resets
 * scene objects, enables the chosen level's field, picks its LevelInfo and places the player. The
 * level's mission flags then drive guidance: objective text plus one arrow and one map point,
 * first in InitStartingHelp and again when a vehicle is selected. End panels freeze play with a
 * near-zero time scale, and the panel buttons restore it before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class GamePlayController : MonoBehaviour
{


    public int LevelNo;
    private int lockFrom;
    public LevelInfo[] Levels;
    public LevelInfo SelectedLevelInfo;

    public Text coinsText;

    public GameObject GameCompleteController;
    public GameObject GameOverController;
    public Text ObjectiveText;
    public GameObject PausedController;
    public GameObject OutOfFuelController;
    public Timer TimerController;
    public GameObject Tralli;
    public GameObject TractorTralli;
    public GameObject Tractor;
    public GameObject Threshor;

    public VehicleManager VehiclesController;
    public GameObject SelectedVehicle;
    public bool isTruckDriveModeEnabled;

    public Transform ThreshorPositionForWheat;
    public Transform CutterPositionForWheat;
    public GameObject ShadePositionForWheat;
    public GameObject Cutter;

    public GameObject BlackOut;

    public GameObject truckAnimals;
    public GameObject AnimalsPickPlace;
    public GameObject WheatStorePlace;
    public GameObject SellCityPlace;

    public bool track;

    public GameObject truckAssets;
    public GameObject AssetsPickPlace;
    public GameObject tralliParticle;

    public GameObject truckWheatBags;
    public GameObject WheatBagsPickPlace;

    public GameObject[] Arrows;
    /// <summary>
    /// Set only by EnableArrowWithIndex. HideLastSelectedArrow indexes Arrows with it, so an arrow
    /// must be enabled before one is hidden.
    /// </summary>
    public int LastSelectedArrow = -1;


    public TextMesh UserNameText;
    public SoundController GameSounds;
    public GameObject loading;
    public GameObject HarvestMenu;
    public GameObject HarvestStat;
    public GameObject HelpingArt;

    public GameObject[] MapPoints;
    int LastSelectedMapPoint;

    public Material[] CropMaterials;


    public Texture WheatTexture;
    public Texture RiceTexture;
    public GameObject Manual;



    void Awake()
    {


    }


    // Use this for initialization
    void Start()
    {

        // Every arrow and map point starts hidden, and the level help turns on only the ones it
        // needs. Null slots are skipped.
        if (MapPoints != null)
        {
            for (int i = 0; i < MapPoints.Length; i++)
            {
                if (MapPoints[i] != null)
                {
                    MapPoints[i].SetActive(false);
                }
            }
        }

        if (Arrows != null)
        {

            for (int i = 0; i < Arrows.Length; i++)
            {
                if (Arrows[i] != null)
                {
                    Arrows[i].SetActive(false);
                }
            }

        }


        // A stored value of 0 means sound on, and 0 is also what GetInt returns for a key never
        // saved. Any other value mutes all audio.
        if (PlayerPrefs.GetInt("GameSounds") == 0)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        loading.SetActive(false);
        HelpingArt.SetActive(true);

        // LevelNo must be a valid index into Levels. InitValues runs before InitLevels so that
        // InitLevels can turn back on the pick places and shade its level needs.
        LevelNo = PlayerPrefs.GetInt("LevelNo");
        UserNameText.text = PlayerPrefs.GetString("UserName");
        InitValues();
        InitLevels();

        for (int i = 0; i < CropMaterials.Length; i++)
        {
            if (PlayerPrefs.GetInt("LevelNo") < 10)
            {
                CropMaterials[i].mainTexture = WheatTexture;
            }
            else
            {
                CropMaterials[i].mainTexture = RiceTexture;
            }
        }


        // Must run after InitLevels, which sets SelectedLevelInfo.
        initPlayerPosition(GetComponent<SelectedCharacter>().SCharacter.gameObject);


    }


    public void yesClick()
    {

        HelpingArt.SetActive(false);
        Manual.SetActive(true);

    }

    public void ComeInScene()
    {

        HelpingArt.SetActive(false);

    }

    /// <summary>
    /// Activates the vehicle through VehicleManager and reads the driven vehicle from
    /// VehicleStandardInput's target. It then starts that vehicle's fuel timer by message and
    /// updates guidance for the same index.
    /// </summary>
    public void SelectingVehicle(int index)
    {

        Debug.Log("What is index ...... " + index);

        VehiclesController.SelectVehicle(index);
        SelectedVehicle = VehiclesController.GetComponent<VehicleStandardInput>().target.gameObject;
        SelectedVehicle.SendMessage("StartComsumption");

        SelectingVehicleHelp(index);

    }


    /// <summary>
    /// Each flag is tested on its own, in this order, so on a level with several flags the last
    /// matching branch sets the final text and arrow. The texts pair index 0 with the trolley, 1
    /// with the harvester and 2 with the tractor. Example: on a doesDrill level, index 2 hides the
    /// previous arrow and map point, then lights arrow 4 and map point 9.
    /// </summary>
    public void SelectingVehicleHelp(int index)
    {

        if (SelectedLevelInfo.doesCultivates)
        {
            if (index == 1)
            {

                ObjectiveText.text = "Attach Cutter with Harvestor.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(0);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(1);
            }

        }

        if (SelectedLevelInfo.doesHull)
        {
            if (index == 2)
            {
                HideLastSelectedArrow();
                EnableArrowWithIndex(5);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(4);
                ObjectiveText.text = "Attach Blade with Tractor.";
            }
        }

        if (SelectedLevelInfo.dropWheatStorageHouse)
        {
            if (index == 0)
            {
                ObjectiveText.text = "Go to the Wheat Storage and take your trolly under Harvestor Pipe.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(8);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(7);
            }

        }

        if (SelectedLevelInfo.doesDrill)
        {
            if (index == 2)
            {
                ObjectiveText.text = "Attach Drill Machine with Tractor.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(4);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(9);
            }


        }

        if (SelectedLevelInfo.animalsTransport)
        {

            if (index == 0)
            {
                ObjectiveText.text = "Go to the Animal Farm and Load Animals in Trolly.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(12);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(11);



            }


        }

        if (SelectedLevelInfo.doesWater)
        {
            if (index == 2)
            {
                ObjectiveText.text = "Attach Water Tank with Tractor.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(3);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(12);

            }
        }

        if (SelectedLevelInfo.doesSpray)
        {
            if (index == 2)
            {
                ObjectiveText.text = "Attach Chemical Spray Machine with Tractor.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(2);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(13);

            }

        }

        if (SelectedLevelInfo.assetsTransport)
        {
            if (index == 0)
            {
                ObjectiveText.text = "Find Hay Stock Area and Load Hay Stock in Trolly.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(11);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(16);

            }

        }

        if (SelectedLevelInfo.cultivateAndStore)
        {
            if (index == 1)
            {
                ObjectiveText.text = "Attach Cutter with Harvestor.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(0);
                DisableMapPointWithIndex(0);
                HarvestMenu.SetActive(true);
                HarvestStat.SetActive(true);

            }
            // Enables map point 8 without hiding the previous one, and closes the harvest panels
            // that the index 1 branch opens.
            if (index == 0)
            {
                ObjectiveText.text = "Drive Trolly Under the Harvest Pipe and Fill Your Trolly with Wheat.";
                Debug.Log("Trolly is being called");
                HideLastSelectedArrow();
                EnableArrowWithIndex(7);
                EnableMapPointWithIndex(8);
                Debug.Log("Map Point 8 is being called");
                // On level 8, arrow 7, just shown, is hidden again and arrow 9 is lit instead.
                if (LevelNo == 8)
                {
                    ObjectiveText.text = "Drive your Trolly to Wheat House.";
                    HideLastSelectedArrow();
                    EnableArrowWithIndex(9);
                }
                HarvestMenu.SetActive(false);
                HarvestStat.SetActive(false);

            }


        }

        if (SelectedLevelInfo.wheatTransport)
        {
            if (index == 0)
            {
                ObjectiveText.text = "Go to the Wheat Stock and Load Wheat Bags in Trolly.";
                HideLastSelectedArrow();
                EnableArrowWithIndex(10);
                HideLastSelectedMapPoint();
                EnableMapPointWithIndex(18);
            }

        }
    }




    /// <summary>
    /// The fuel timer is stopped before the vehicle is disabled. SelectedVehicle must already have
    /// been set by SelectingVehicle.
    /// </summary>
    public void StoppingVehicle()
    {

        Debug.Log("Stopping vehicles");
        SelectedVehicle.SendMessage("StopComsumption");

        VehiclesController.DisableVehicle(VehiclesController.GetComponent<VehicleStandardInput>().target);

    }

    /// <summary>
    /// Hides every pick place, cargo object and end panel, and turns truck-drive mode off.
    /// InitLevels, and HullMachineController on plow levels, turn back on what a level needs.
    /// </summary>
    void InitValues()
    {

        WheatBagsPickPlace.SetActive(false);
        truckWheatBags.SetActive(false);


        tralliParticle.SetActive(false);
        AssetsPickPlace.SetActive(false);
        SellCityPlace.SetActive(false);
        WheatStorePlace.SetActive(false);
        truckAssets.SetActive(false);

        AnimalsPickPlace.SetActive(false);
        truckAnimals.SetActive(false);

        ShadePositionForWheat.SetActive(false);
        OutOfFuelController.SetActive(false);
        GameOverController.SetActive(false);
        GameCompleteController.SetActive(false);
        PausedController.SetActive(false);
        isTruckDriveModeEnabled = false;
    }


    /// <summary>
    /// Records ind even when its slot is null, so the next HideLastSelectedMapPoint targets it. ind
    /// must lie within MapPoints.
    /// </summary>
    public void EnableMapPointWithIndex(int ind)
    {
        if (MapPoints[ind] != null)
        {
            MapPoints[ind].SetActive(true);
        }

        LastSelectedMapPoint = ind;
    }

    public void EnableArrowWithIndex(int ind)
    {


        if (Arrows[ind] != null)
        {
            Arrows[ind].SetActive(true);
        }

        LastSelectedArrow = ind;
    }


    /// <summary>
    /// Leaves LastSelectedArrow unchanged, so a later HideLastSelectedArrow still targets the last
    /// arrow that was enabled.
    /// </summary>
    public void DisableArrowWithIndex(int ind)
    {
        if (Arrows[ind] != null)
        {
            Arrows[ind].SetActive(false);
        }



    }

    /// <summary>
    /// Hides only the single arrow remembered by EnableArrowWithIndex. Arrows enabled before it
    /// stay visible unless they are disabled by index.
    /// </summary>
    public void HideLastSelectedArrow()
    {
        if (Arrows[LastSelectedArrow] != null)
        {
            Debug.Log("Last Arrow : "+Arrows[LastSelectedArrow]);
            Arrows[LastSelectedArrow].SetActive(false);
        }

    }

    public void ShowSpecificArrow()
    {

            EnableArrowWithIndex(17);

    }

    public void HideSpecificArrow()
    {

            DisableArrowWithIndex(16);

    }


    public void DisableMapPointWithIndex(int ind)
    {
        if (MapPoints[ind] != null)
        {
            MapPoints[ind].SetActive(false);
        }
    }


    public void HideLastSelectedMapPoint()
    {


        if (MapPoints[LastSelectedMapPoint] != null)
        {
            MapPoints[LastSelectedMapPoint].SetActive(false);
        }
    }

	/// <summary>
	/// Points the player to the vehicle each mission flag needs. Each Enable call replaces the
	/// remembered index without hiding what was shown before.
	/// </summary>
	private void InitStartingHelp(){
		
		
		if (SelectedLevelInfo.doesCultivates) {
			ObjectiveText.text = "Go and Drive Harvester";
			EnableArrowWithIndex (1);
            EnableMapPointWithIndex(0);


		}



		if (SelectedLevelInfo.doesHull) {
			EnableMapPointWithIndex(3);
			EnableArrowWithIndex(6);
			ObjectiveText.text = "Go and Drive Tractor";
		}

		if (SelectedLevelInfo.dropWheatStorageHouse) {
            ObjectiveText.text = "Go and Drive Tractor Trolly";
            EnableArrowWithIndex(7);
			EnableMapPointWithIndex(6);
            Debug.Log("Tractor Trallu Also");
            // On level 8, arrow 7 is hidden right after it is shown, and track keeps this from
            // repeating while the component lives. The map point stays on.
            if (LevelNo == 8 && !track)
            {
                DisableArrowWithIndex(7);
                track = true;
            }





        }

        if (SelectedLevelInfo.doesDrill)
        {
            ObjectiveText.text = "Go and Drive Tractor";
            EnableArrowWithIndex(6);
            EnableMapPointWithIndex(3);
        }

        if (SelectedLevelInfo.animalsTransport)
        {
            ObjectiveText.text = "Go and Drive Tractor Trolly";
            EnableArrowWithIndex(7);
            EnableMapPointWithIndex(6);
        }


        if (SelectedLevelInfo.doesWater)
        {
            ObjectiveText.text = "Go and Drive Tractor";
            EnableArrowWithIndex(6);
            EnableMapPointWithIndex(3);
        }

        if (SelectedLevelInfo.doesSpray)
        {
            ObjectiveText.text = "Go and Drive Tractor";
            EnableArrowWithIndex(6);
            EnableMapPointWithIndex(3);

        }


        if (SelectedLevelInfo.assetsTransport)
        {
            ObjectiveText.text = "Go and Drive Tractor Trolly";
            EnableArrowWithIndex(7);
            EnableMapPointWithIndex(6);

        }

		// Runs after the dropWheatStorageHouse branch, so a level with both flags loses the map
		// point 6 that branch enabled.
		if (SelectedLevelInfo.	cultivateAndStore) {
			ObjectiveText.text = "Go and Drive Harvester";
			EnableArrowWithIndex (1);
			DisableMapPointWithIndex (6);

		}
        if (SelectedLevelInfo.wheatTransport)
        {
            ObjectiveText.text = "Go and Drive Tractor Trolly";
            EnableArrowWithIndex(7);
            EnableMapPointWithIndex(6);
        }
    }



    /// <summary>
    /// Shows only the selected level's field. Other fields are null-checked, but the selected one
    /// must be set. Example: with three levels and LevelNo 1, fields 0 and 2 are hidden and field 1
    /// is shown.
    /// </summary>
    void InitLevels()
    {
        int i;
        LevelInfo levelInfo;
        for (i = 0; i < Levels.Length; i++)
        {
            levelInfo = Levels[i];
            if (i != LevelNo)
            {

                if (levelInfo.Field != null)
                {
                    levelInfo.Field.SetActive(false);
                }
            }
            else
            {
                levelInfo.Field.SetActive(true);
            }
        }

        SelectedLevelInfo = Levels[LevelNo];

        // This text stays only if no flag in InitStartingHelp replaces it.
        ObjectiveText.text = SelectedLevelInfo.LevelText;


        InitStartingHelp();

        // Moves the thresher and cutter and shows the shade only on wheat-drop levels that are not
        // also cultivate-and-store levels.
        if (SelectedLevelInfo.dropWheatStorageHouse && !SelectedLevelInfo.cultivateAndStore)
        {

            Threshor.transform.position = ThreshorPositionForWheat.position;
            Threshor.transform.rotation = ThreshorPositionForWheat.rotation;

            Cutter.transform.position = CutterPositionForWheat.position;
            Cutter.transform.rotation = CutterPositionForWheat.rotation;

            ShadePositionForWheat.SetActive(true);
        }
        // Any of the three transport flags marks a trolley level. Its sell place moves to
        // TransportPosition only when one is assigned.
        bool isTrolli = false;
        if (SelectedLevelInfo.animalsTransport)
        {
            isTrolli = true;
            AnimalsPickPlace.SetActive(true);

        }
        if (SelectedLevelInfo.assetsTransport)
        {
            isTrolli = true;
            AssetsPickPlace.SetActive(true);
        }
        if (SelectedLevelInfo.wheatTransport)
        {
            isTrolli = true;
            WheatBagsPickPlace.SetActive(true);
        }

        if (isTrolli)
        {
            if (SelectedLevelInfo.TransportPosition)
            {
                SellCityPlace.transform.position = SelectedLevelInfo.TransportPosition.position;
                SellCityPlace.transform.rotation = SelectedLevelInfo.TransportPosition.rotation;
            }
        }
    }
    public void initPlayerPosition(GameObject player)
    {
        if (SelectedLevelInfo != null)
        {
            if (player)
            {
                player.transform.position = SelectedLevelInfo.playerPosition.position;
                player.transform.rotation = SelectedLevelInfo.playerPosition.rotation;

            }
        }
        
    }



    /// <summary>
    /// Adds the 300-coin reward at once and shows the panel a second later. That delay runs at
    /// normal speed, because the freeze is applied only in FinalGameComplete.
    /// </summary>
    public void ShowGameComplete()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 300);
        Debug.Log("Coins now are = " + PlayerPrefs.GetInt("TotalCoins"));
        Invoke("FinalGameComplete", 1f);


    }
    public void FinalGameComplete()
    {


        // Unlocks one more level only when the player is at or past the unlock point and not on
        // the last level. Example: TotalLevels 20, LevelNo 5 and lockFrom 5 give lockFrom 6.
        // Replaying level 3 with lockFrom 6 changes nothing, and LevelNo 19 never raises it.
        lockFrom = PlayerPrefs.GetInt("lockFrom");
        if (lockFrom <= LevelNo)
        {

            if (LevelNo < (PlayerPrefs.GetInt("TotalLevels") - 1))
            {

                lockFrom = lockFrom + 1;
                PlayerPrefs.SetInt("lockFrom", lockFrom);

            }

        }
        coinsText.text += "300";
        GameCompleteController.SetActive(true);
        // A near-zero scale all but stops physics, animation and scaled Invoke delays.
        // ResumedClick, RestartClick, NextClick and HomeClick set the scale back to 1.
        Time.timeScale = 0.000001f;
        AdInitializer.ShowGameCompleteScreenAdd();


    }
    public void GameOver()
    {

        GameOverController.SetActive(true);

        Time.timeScale = 0.000001f;
        AdInitializer.ShowGameFaillScreenAdd();

    }

    public void OutOfFuel()
    {

        OutOfFuelController.SetActive(true);
        Time.timeScale = 0.000001f;
        AdInitializer.ShowGameFaillScreenAdd();

    }

    public void TimesUp()
    {
    }

    public void PausedClick()
    {



        GameSounds.ButtonAudioSource.Play();
        Time.timeScale = 0.0000001f;
        PausedController.SetActive(true);
        AdInitializer.ShowGamePausedAdd();

    }
    public void ResumedClick()
    {


        GameSounds.ButtonAudioSource.Play();

        Time.timeScale = 1.0f;
        PausedController.SetActive(false);

    }
    public void RestartClick()
    {


        loading.SetActive(true);
        GameSounds.ButtonAudioSource.Play();
        // Time.timeScale carries over into the next scene, so it is reset before loading.
        Time.timeScale = 1.0f;
        Application.LoadLevel("GamePlay");

    }
    public void NextClick()
    {


        loading.SetActive(true);
        GameSounds.ButtonAudioSource.Play();
        Time.timeScale = 1.0f;
        // Example: with TotalLevels 20, LevelNo 19 becomes 20 and is clamped back to 19, so the
        // last level replays. The number is saved because Start reads it after the reload.
        LevelNo = LevelNo + 1;
        if (LevelNo > PlayerPrefs.GetInt("TotalLevels") - 1)
        {

            LevelNo = PlayerPrefs.GetInt("TotalLevels") - 1;
        }
        Debug.Log("Starting Level No " + LevelNo + " On Next Button Click");
        PlayerPrefs.SetInt("LevelNo", LevelNo);
        Application.LoadLevel("GamePlay");

    }
    public void HomeClick()
    {

        loading.SetActive(true);
        GameSounds.ButtonAudioSource.Play();
        Time.timeScale = 1.0f;
        Application.LoadLevel("LevelSelection");
        AdInitializer.ShowBackToMainMenuScreenAdd();
    }
}
