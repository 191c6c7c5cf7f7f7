/*
 * Runs the spray attachment. Start hides the spray buttons; on spray levels it turns the status
 * bar red, shows the green crops and sets the target to MinCropsToSpray. It then lets the machine
 * fall under gravity and freezes it after 0.7 s. While the tractor's "TAttacher" collider stays in
 * the trigger, the buttons match the attach state. Clicks attach or detach the machine and toggle
 * the shower. With the shower on, each "SprayCrop" collider touched is recoloured and counted, and
 * reaching the target shows the completion screen after 1 s.
 */
using UnityEngine;

public class SprayMachineController : MonoBehaviour {

	bool isSprayAttach;
	bool isSprayShowerOn;

	public GameObject SprayMachine;
	public GameObject SprayAttacher;
	public GameObject SprayShower;
	public GameObject Machines;
	public GameObject sprayBtn;
	public GameObject close;
	public GameObject open;
	public int LevelNo;
	public GameObject sprayShowerBtn;
	public GamePlayController gController;
	public Material SprayMaterial;
	public int cropSprayCount;
	public float MaxFarmStatus=100;
	public int CurrentFarmStatus;
	public GameObject statusBar;
	public GameObject statusControll;
	bool isGameComplete;


	// Use this for initialization
	void Start ()
	{

		isSprayAttach = false;
		isSprayShowerOn = false;
		LevelNo = PlayerPrefs.GetInt ("LevelNo");
		sprayBtn.SetActive(false);
		close.SetActive(false);
		open.SetActive(false);
		sprayShowerBtn.SetActive(false);

		statusControll.SetActive (false);
		SprayShower.SetActive (false);
		gController.SelectedLevelInfo.GreenCrops.SetActive (false);

		if (gController.SelectedLevelInfo.doesSpray) {
			statusBar.GetComponent<UnityEngine.UI.Image> ().color = new Color (1, 0, 0, 1);
			gController.SelectedLevelInfo.GreenCrops.SetActive (true);
			// The count starts at cropSprayCount, which is 0 unless set in the Inspector.
			CurrentFarmStatus= cropSprayCount;
			MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToSpray;
			statusBar.transform.localScale= new Vector3(0,1,1);
		}
		SprayMachine.GetComponent<Rigidbody> ().isKinematic = false;
		SprayMachine.GetComponent<Rigidbody> ().useGravity = true;
		// The machine falls under physics for 0.7 s; then SprayTankReset freezes it and enables
		// the attacher.
		Invoke ("SprayTankReset",0.7f);
	}

	void SprayTankReset(){
		SprayMachine.GetComponent<Rigidbody> ().isKinematic = true;
		SprayMachine.GetComponent<Rigidbody> ().useGravity = false;
		SprayAttacher.SetActive( true);
	}

	void OnTriggerStay(Collider other){
		// The buttons show only while the tractor is the selected vehicle. With another vehicle
		// selected they are hidden, whatever touches the trigger.
		if (other.gameObject.CompareTag ("TAttacher") && gController.SelectedVehicle == gController.Tractor ) {
			
			if (!isSprayAttach) {
				sprayBtn.SetActive (true);
				close.SetActive (true);
				open.SetActive (false);
				sprayShowerBtn.SetActive (false);
				statusControll.SetActive (false);

			} else {
				sprayBtn.SetActive (true);
				close.SetActive (false);
				open.SetActive (true);
				sprayShowerBtn.SetActive (true);

				if (gController.SelectedLevelInfo.doesSpray)
					statusControll.SetActive (true);
			}
		}
		else if(gController.SelectedVehicle != gController.Tractor ){
			sprayBtn.SetActive (false);
				sprayShowerBtn.SetActive (false);
			statusControll.SetActive (false);
		
		}
		if (other.gameObject.CompareTag ("SprayCrop")&& isSprayShowerOn) {
			SprayCrops(other.gameObject);
			// Destroy on a component removes only the collider, so the crop keeps its sprayed look
			// but can no longer trigger or be counted again.
			Destroy(other);
		}
	}

	void SprayCrops(GameObject crop){
		// Child 0 of the crop is its model, and each of the model's first four children gets
		// SprayMaterial.
		GameObject cropModel=crop.transform.GetChild(0).gameObject;
		cropModel.transform.GetChild(0).gameObject.GetComponent<Renderer>().material=SprayMaterial;
		cropModel.transform.GetChild(1).gameObject.GetComponent<Renderer>().material=SprayMaterial;
		cropModel.transform.GetChild(2).gameObject.GetComponent<Renderer>().material=SprayMaterial;
		cropModel.transform.GetChild(3).gameObject.GetComponent<Renderer>().material=SprayMaterial;
		SprayCropStatus ();
		
		
	}
	void OnTriggerExit(Collider other){
		// The buttons are hidden only when the machine is detached; when attached it moves with
		// the tractor and they stay.
		if (!isSprayAttach  && other.gameObject.CompareTag ("TAttacher")) {
			sprayBtn.SetActive (false);
			close.SetActive (false);
			open.SetActive (false);

			if (gController.SelectedLevelInfo.doesSpray)
				statusControll.SetActive (false);
		}
	}
	public void SprayAttachBtnClick(){

		if (!isSprayAttach) {
			isSprayAttach = true;
			// Parenting to the attacher makes the machine follow the tractor.
			SprayMachine.transform.parent = SprayAttacher.transform;

			SprayMachine.transform.position = SprayAttacher.transform.position;
			SprayMachine.transform.rotation = SprayAttacher.transform.rotation;

			SprayMachine.GetComponent<Rigidbody> ().isKinematic = true;
			SprayMachine.GetComponent<Rigidbody> ().useGravity = false;
			if (gController.SelectedLevelInfo.doesSpray) {
				gController.ObjectiveText.text = "Go and Spray Chemicals on Your Crops for Pest Control";
				gController.HideLastSelectedMapPoint ();
				gController.HideLastSelectedArrow ();
				gController.EnableArrowWithIndex (16);
				// Level 13 marks map point 22, and other spray levels mark point 15.
				if (LevelNo == 13) {

					gController.EnableMapPointWithIndex (22);
				} else {
					gController.EnableMapPointWithIndex (15);
				}
			}

		} else {
			isSprayAttach = false;
			SprayMachine.transform.parent = Machines.transform;
			// Detaching also turns the shower off, so a detached machine cannot spray.
			isSprayShowerOn = false;
			SprayShower.SetActive (false);
			SprayMachine.GetComponent<Rigidbody> ().isKinematic = false;
			gController.HideLastSelectedMapPoint ();
			gController.EnableMapPointWithIndex (13);
			SprayMachine.GetComponent<Rigidbody> ().useGravity = true;
			Invoke ("SprayTankReset",0.7f);
		}
	}

	public void SprayShowerClick(){
		if (!isSprayShowerOn) {
			isSprayShowerOn = true;
			SprayShower.SetActive (true);
		} else {
			isSprayShowerOn = false;
			SprayShower.SetActive (false);
		}
	}

	void SprayCropStatus ()
	{
		// The crop just sprayed is counted first, so MinCropsToSpray 10 is met on the tenth crop.
		cropSprayCount++;
		CurrentFarmStatus = cropSprayCount;
		MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToSpray;
		FarmStatus ();
		Debug.Log ("CropsCultivated " + CurrentFarmStatus + " min crops to Cultivate " + MaxFarmStatus);
		if (CurrentFarmStatus >= MaxFarmStatus) {
			gController.ObjectiveText.text ="Congratulations . . . Level Upgraded ";
			isGameComplete = true;
			// Each crop sprayed at or past the target schedules another call. The flag lets the
			// first call show completion and makes a call that finds it cleared do nothing.
			Invoke ("SprayGameCompleted",1f);
		}

	}

	void SprayGameCompleted(){
		if (isGameComplete) {
			gController.ShowGameComplete();
			isGameComplete = false;
		}
	}

	void FarmStatus ()
	{
		Debug.Log ("CropsCultivated " + CurrentFarmStatus + " MaxFarmStatus " + MaxFarmStatus);

		if (CurrentFarmStatus <= MaxFarmStatus) {
			// Dividing an int by a float gives a float, so 3 of 10 gives a bar width of 0.3. Past
			// the target the bar is not updated.
			float percentage = CurrentFarmStatus / MaxFarmStatus;

			if (statusBar) {
				statusBar.transform.localScale = new Vector3 (percentage, 1, 1);
			}

			if (CurrentFarmStatus >= MaxFarmStatus) {
				statusBar.transform.localScale = new Vector3 (1, 1, 1);
			}
			Debug.Log ("percentage " + percentage);
		}
		
	}
}
