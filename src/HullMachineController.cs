/*
 * Lets the tractor attach, lower and raise a plow implement, and measures plowing progress on plow
 * levels. While the tractor's attacher is in this trigger, the buttons show. Attaching parents the
 * implement to the attacher and makes it kinematic, and lowering counts only 0.8 s after the down
 * animation starts. In each physics step while lowered and cultivating, the vehicle's travel adds
 * to a total shown as a bar. Passing MinHullTime schedules level completion once.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HullMachineController : MonoBehaviour {

	private bool isHullAttach;
	public bool isHullDown;

	public GameObject HullMachine;
	public GameObject HullAttacher;
	public GameObject close;
	public GameObject open;
	public GameObject Machines;
	public GameObject hullAttachBtn;
	public GameObject hullUpDownBtn;
	public GameObject HullConnector;
    public GamePlayController gController;
	public GameObject statusBar;
	public GameObject statusBarControll;
	public Sprite cultivatedImage;
	private float	CurrentFarmStatus;
	private float MaxFarmStatus = 100;
	/// <summary>
	/// Accumulates distance travelled while cultivating (speed times step time) and is compared
	/// against MinHullTime.
	/// </summary>
	private float TimeSpendOnTractorizing;
	public Timer	TimerController;

	public GameObject DestroyParticl;
	// Use this for initialization
	void Start () {
		
		close.SetActive (false);
		open.SetActive (false);
		isHullAttach = false;
		isHullDown = false;
		flag = true;	

		hullAttachBtn.SetActive (false);
		hullUpDownBtn.SetActive (false);
		HullConnector.SetActive (false);
		// The implement falls under gravity for half a second to settle, then HullTankReset
		// freezes it in place.
		HullMachine.GetComponent<Rigidbody>().isKinematic = false;
		HullMachine.GetComponent<Rigidbody>().useGravity = true;
		statusBarControll.SetActive (false);
		Invoke ("HullTankReset", 0.5f);
		if (DestroyParticl) {
			DestroyParticl.SetActive (false);
		}
        // The field is hidden on every level and shown again only on plow levels. Those levels
        // also enable truck-drive mode and use MinHullTime as the bar's maximum.
        gController.SelectedLevelInfo.Field.SetActive(false);
        if (gController.SelectedLevelInfo.doesHull)
        {
            gController.SelectedLevelInfo.Field.SetActive(true);
            gController.isTruckDriveModeEnabled = true;
            CurrentFarmStatus = 0.0f;
            MaxFarmStatus = gController.SelectedLevelInfo.MinHullTime;
            statusBar.transform.localScale = new Vector3(CurrentFarmStatus, 1.0f, 1.0f);
        }
	}

	void OnTriggerStay(Collider other){
		// Controls show only while the tractor is selected. Once attached, the up/down button and,
		// on plow levels, the status bar appear too.
		if (other.gameObject.CompareTag ("TAttacher")  && gController.SelectedVehicle==gController.Tractor) {
				if (isHullAttach == false) {
					hullAttachBtn.SetActive (true);
					close.SetActive (true);
					open.SetActive (false);
					hullUpDownBtn.SetActive (false);	
					statusBarControll.SetActive (false);
				} else {
					hullAttachBtn.SetActive (true);
					close.SetActive (false);
					open.SetActive (true);
					hullUpDownBtn.SetActive (true);
                if (gController.SelectedLevelInfo.doesHull)
                {
						statusBarControll.SetActive (true);				
					}
				
			}
		}else if(gController.SelectedVehicle!=gController.Tractor)
        {
            hullAttachBtn.SetActive(false);
            hullUpDownBtn.SetActive(false);
            statusBarControll.SetActive(false);
        }

		// The particle object is re-parented to the raw-material object it touches, so it follows
		// that object.
		if (other.CompareTag ("rawMaterial")) {

			if (DestroyParticl) {
				DestroyParticl.transform.parent = other.gameObject.transform;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.CompareTag ("TAttacher")) {
			// After attaching, leaving the trigger keeps the buttons. Only an unattached implement
			// hides its attach button here.
			if (isHullAttach == false) {
				hullAttachBtn.SetActive (false);
                if (gController.SelectedLevelInfo.doesHull)
                {
					statusBarControll.SetActive (false);
				}
			}

		}
	}



	public void HullAttachBtnClick(){
		if (isHullAttach == false)
        {
			isHullAttach = true;
			// Snaps to the connector pose and plays HullUpAnim so the implement starts raised. It
			// becomes kinematic so physics cannot pull it off the attacher.
			HullMachine.transform.parent = HullAttacher.transform;
			HullMachine.transform.position = HullConnector.transform.position;
			HullMachine.transform.rotation = HullConnector.transform.rotation;	
			HullAttacher.GetComponent<Animation> ().Play ("HullUpAnim");
			HullConnector.SetActive (true);
			HullMachine.GetComponent<Rigidbody> ().isKinematic = true;
			HullMachine.GetComponent<Rigidbody> ().useGravity = false;
            if (gController.SelectedLevelInfo.doesHull)
            {
                if (PlayerPrefs.GetInt("LevelNo") == 1)
                {
                    gController.ObjectiveText.text = "Now Plow Your Field";
                    gController.HideLastSelectedMapPoint();
                    gController.HideLastSelectedArrow();
                    Debug.Log("Level No 1 Hull Button Clicked");
                    gController.EnableArrowWithIndex(16);
                    gController.EnableMapPointWithIndex(5);
                }
                if (PlayerPrefs.GetInt("LevelNo") == 10)
                {
                    gController.ObjectiveText.text = "Congratulations. You Have Acquired Another Land. Now Plough On Both Lands";
                    gController.HideLastSelectedArrow();
                    Debug.Log("Level No 10 Hull Button Clicked");
                    gController.HideLastSelectedMapPoint();
                    gController.EnableArrowWithIndex(16);
                    gController.EnableMapPointWithIndex(19);
                }
			}
		} else {
			isHullAttach = false;
			HullMachine.transform.parent = Machines.transform ;
			isHullDown = false;
			// Cancels a pending DownCutter, so detaching during the lowering delay cannot mark the
			// implement as down afterwards.
			CancelInvoke ("DownCutter");
            if (HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim") || HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim"))
            {
                HullAttacher.GetComponent<Animation>().Stop();
            }
            HullConnector.SetActive (false);
			HullMachine.GetComponent<Rigidbody> ().isKinematic = false;
			HullMachine.GetComponent<Rigidbody> ().useGravity = true;
			Invoke ("HullTankReset", 0.5f);
		}
	}

	private void HullTankReset(){
		HullMachine.GetComponent<Rigidbody> ().isKinematic = true;
		HullMachine.GetComponent<Rigidbody> ().useGravity = false;
		HullAttacher.SetActive (true);
	}
	public void HullUpDownClick(){
		if(isHullDown == false){
            // Clicks are ignored while either animation plays. isHullDown turns true 0.8 s after
            // lowering starts, but turns false at once on raising.
            if (HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim") == false && HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim") == false
            ) {
				HullAttacher.GetComponent<Animation> ().Play ("HullDownAnim");
				Invoke ("DownCutter", 0.8f) ;


			}
		}else{
            if (HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim") == false && HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim") == false
            )
            {
                HullAttacher.GetComponent<Animation>().Play("HullUpAnim");
				isHullDown = false;
			
			}
		}

	}

	private void DownCutter(){
		isHullDown = true;
	}

	public bool flag;

	void FixedUpdate() {
        if (gController.SelectedLevelInfo.doesHull)
        {
            if (isHullDown == true )
            {
			
				// Inside FixedUpdate, Time.deltaTime is the fixed step. Example: speed 10 with a
				// 0.02 s step adds 0.2 per step, so MinHullTime 100 is passed after 500
				// cultivating steps.
				float distance = gController.VehiclesController.GetComponent<VehicleStandardInput>().target.GetComponent<VehicleController>().speed * Time.deltaTime;
	
				GameObject cultivator = GameObject.FindGameObjectWithTag ("Cultivator");
                Cultivate cultivateScript = cultivator.GetComponent<Cultivate>();
                if (cultivateScript.isCultivating == true)
                {


						// Held at the maximum, so the bar ends full once the threshold is passed.
						MaxFarmStatus = gController.SelectedLevelInfo.MinHullTime;
						TimeSpendOnTractorizing =  TimeSpendOnTractorizing+distance;
						CurrentFarmStatus = Mathf.Min(TimeSpendOnTractorizing, MaxFarmStatus);
                    if (TimeSpendOnTractorizing > gController.SelectedLevelInfo.MinHullTime)
                    {

                        // flag stops completion from being scheduled more than once.
                        // HullGameCompleted runs one second later.
                        if (flag == true)
                        {
                            flag = false;
							gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
                            Debug.Log("Hull Level Complete !!! ");
                            Invoke("HullGameCompleted", 1f);
						}

					}

				}
			// The bar refreshes on every step while lowered, even when nothing is being
			// cultivated.
			FarmStatus ();


			}

        }
    }
	private void HullGameCompleted(){
        gController.ShowGameComplete ();

	}
	/// <summary>
	/// Sets the bar's x scale to the fraction reached, so 40 of 100 gives 0.4.
	/// </summary>
	private void FarmStatus(){
		// The status is held at the maximum, where the bar is set to full.
		if (CurrentFarmStatus <= MaxFarmStatus) {
			float percentage = CurrentFarmStatus / MaxFarmStatus;
			if (statusBar) {
				statusBar.transform.localScale = new Vector3 (percentage, 1.0f, 1.0f);
			}
			if (CurrentFarmStatus >= MaxFarmStatus) {

				statusBar.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		
			}
		}
	}

}
