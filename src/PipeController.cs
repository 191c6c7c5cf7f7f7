/*
 * Fills the trolley with wheat while its body sits under the harvester's pipe. When a "tralliBody"
 * collider enters, the CropCutter reports the pipe out and the load is under 100, particlupShow is
 * scheduled. It shows the grain particles and status bar and starts LoadTralli every 0.15 s.
 * Leaving the trigger cancels both and hides the particles. Each tick adds one unit, and above 95
 * the tick reveals the store house and updates objectives through the shared GamePlayController.
 * WheatStatus turns the count into a bar width and a grain height. StoringWheat later reads and
 * resets CurrentWheat.
 */
using UnityEngine;

public class PipeController : MonoBehaviour
{
	public CropCutter cropCutterController;
	public GameObject	Particlup;
	public float totalWheat;
	public float CurrentWheat;
	public GameObject TralliWheatStatus;
	public GameObject TralliWheatStatusBg;
	public GameObject TralliWheat;
	public GameObject Anim;
	// Use this for initialization
	void Start ()
	{
		if(Particlup)
		{
			Particlup.SetActive(false);
		}
			TralliWheatStatus.SetActive(false);
			TralliWheatStatusBg.SetActive(false);
			// The trolley starts empty: bar width 0 and grain height 0. The grain's z scale is
			// kept the same in every later scale write.
			TralliWheatStatus.transform.localScale = new Vector3 (0, 1, 1);
		TralliWheat.transform.localScale = new Vector3(1,0,0.7292127f);
		TralliWheat.SetActive(false);
	}
	
	void particlupShow(){
		// An unassigned Particlup skips the whole fill, not just the particles.
		if(Particlup)
		{
		Particlup.SetActive(true);
		TralliWheatStatus.SetActive(true);
		TralliWheatStatusBg.SetActive(true);
		LoadWheat();
		}
	}

	void particlupHide(){
			Particlup.SetActive(false);
	

	}

	void OnTriggerEnter(Collider other){
	// The check against 100 stops a full trolley, which is set to 100 when loading ends, from
	// starting a new fill.
	if (other.gameObject.CompareTag ("tralliBody") && CurrentWheat < 100 && cropCutterController.isPipeOut ) {

			// The half-second delay lets the particles show once the pipe is in place; leaving the
			// trigger cancels this call.
			Invoke("particlupShow",0.5f);

		}

	}

	void OnTriggerExit(Collider other){
	if (other.gameObject.CompareTag ("tralliBody")  ) {
				Particlup.SetActive(false);
				CancelInvoke("particlupShow");
				CancelInvoke("LoadTralli");
				TralliWheatStatusBg.SetActive(false);

		}
	
	}

	void LoadWheat(){
	
		// The first tick comes after 0.15 s and then every 0.15 s, so with totalWheat 100 a full
		// load takes about 15 s.
		InvokeRepeating ("LoadTralli", 0.15f, 0.15f);
	}

	void LoadTralli(){
		CurrentWheat += 1;
		Debug.Log ("CurrentWheat "+CurrentWheat+ " WheatStorePlace "+ (!cropCutterController.gController.WheatStorePlace.activeSelf));
		// The activeSelf test makes the objective changes run once, on the tick that reaches 96.
		// After the store house is shown, later ticks skip this block.
		if (CurrentWheat > 95 && !cropCutterController.gController.WheatStorePlace.activeSelf) {
			cropCutterController.gController.WheatStorePlace.SetActive (true);
			if (cropCutterController.gController.SelectedLevelInfo.dropWheatStorageHouse) {
				cropCutterController.gController.ObjectiveText.text = "Store Your Wheat Trolly in Wheat Store House ";
				cropCutterController.gController.DisableMapPointWithIndex (7);
				cropCutterController.gController.DisableMapPointWithIndex (17);
				cropCutterController.gController.EnableMapPointWithIndex (8);
				cropCutterController.gController.HideLastSelectedArrow ();
				cropCutterController.gController.EnableArrowWithIndex (9);
			}
			if(cropCutterController.gController.SelectedLevelInfo.cultivateAndStore){

				cropCutterController.gController.ObjectiveText.text = "Store Your Wheat Trolly in Wheat Store House ";
				cropCutterController.gController.DisableMapPointWithIndex (6);
				cropCutterController.gController.DisableMapPointWithIndex (17);


			}
		}
		
		WheatStatus ();
	}

	void WheatStatus(){
		Debug.Log ("CurrentWheat "+CurrentWheat+ " totalWheat "+totalWheat);
		// Ticks that push the count past totalWheat change nothing here.
		if (CurrentWheat <= totalWheat) {
			// For example, totalWheat 100 and CurrentWheat 40 give 0.4: the bar is 40% wide and
			// the grain is 0.4 tall at full alpha.
			float percentage= CurrentWheat/ totalWheat;

			if (TralliWheatStatus) {
				TralliWheatStatus.transform.localScale = new Vector3 (percentage, 1, 1);
			
				TralliWheat.SetActive(true);
				float transparency=1;
				// The grain fades in over the first fifth of the fill. For example, 0.1 gives an
				// alpha of 0.5.
				if (percentage < 0.2) {
					transparency =  percentage * 5;
				}
				TralliWheat.GetComponent<Renderer> ().material.color = new Color (TralliWheat.GetComponent<Renderer> ().material.color.r, TralliWheat.GetComponent<Renderer> ().material.color.g, TralliWheat.GetComponent<Renderer> ().material.color.b, transparency);
				TralliWheat.transform.localScale = new Vector3 (1, percentage, 0.7292127f);
				Debug.Log ("Percentage " + percentage + " Transparency " + transparency +" value "+percentage);
			}

			if (CurrentWheat >= totalWheat) {
				TralliWheatStatus.transform.localScale = new Vector3 (1, 1, 1);
				CancelInvoke ("LoadTralli");
				// The count is forced to 100 whatever totalWheat is, so the entry check in
				// OnTriggerEnter treats the trolley as full.
				CurrentWheat = 100;
				Particlup.SetActive (false);
			}
		}

	}



}
