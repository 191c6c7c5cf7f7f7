/*
 * Runs the unload at the store house. A "TractorTralli" collider in the trigger runs the same
 * parking wait as the market. When it completes, the vehicles are frozen and snapped, the store
 * camera and unload button appear, and the load and bar width are copied from PipeController.
 * UnloadWheat tips the trolley and starts the particles 2 s later, then removes one unit every 0.1
 * s. At zero the load is written back to PipeController, the trolley is lowered, and the
 * completion screen follows.
 */
using UnityEngine;

public class StoringWheat : MonoBehaviour {
	
	public bool isVehicleStop;
	public float parkingScale;
	public Transform TTralliPos;
	public Transform TralliPos;
	
	public GameObject stopImageObj;
	public GameObject parking;
	public GameObject TralliBackSide;
	public GameObject Shade;
	public GameObject storeCamera;
	public GameObject MainCamera;
	public GameObject UnloadButton;
	public GameObject WParticl;

	public float totalWheat=100;
	public float CurrentWheat;
	public GameObject TralliWheatStatus;
	public GameObject TralliWheatStatusBg;
	public GameObject TralliWheat;
	public GameObject DriveControlls;
    public GamePlayController gController;
	public PipeController pController;

	void Awake ()
	{
		// This replaces any Inspector assignment with the first GamePlayController found in the
		// scene.
		gController = FindObjectOfType<GamePlayController> ();	
	}

	// Use this for initialization
	void Start ()
	{
		parking.SetActive (false);
		if (stopImageObj) {
			stopImageObj.transform.localScale = new Vector3 (parkingScale, 1, 1);
		}
		storeCamera.SetActive (false);
		Shade.SetActive (true);
		UnloadButton.SetActive (false);
		WParticl.SetActive (false);
		TralliWheatStatusBg.SetActive (false);
		TralliWheatStatus.SetActive (false);
	
	}
	
	
	void OnTriggerEnter (Collider other)
	{
		Debug.Log ("name " + other.name);
		if (other.CompareTag ("TractorTralli")) {
			parkingScale = 0;
			isVehicleStop = true;
			InvokeRepeating ("WaitForStop", 0.05f, 0.05f);
		}
	}

	void WaitForStop(){
		parkingScale += 0.01f;
		if (parkingScale >= 1) {
			parkingScale = 0;
			parking.SetActive(false);
			isVehicleStop = false;
			CancelInvoke ("WaitForStop");
			gController.HideLastSelectedArrow ();
			gController.Tralli.GetComponent<Rigidbody>().isKinematic=true;
			gController.Tralli.GetComponent<Rigidbody>().useGravity=false;
			
			gController.TractorTralli.GetComponent<Rigidbody>().isKinematic=true;
			gController.TractorTralli.GetComponent<Rigidbody>().useGravity=false;
			
			gController.TractorTralli.transform.position=TTralliPos.transform.position;
			gController.TractorTralli.transform.rotation=TTralliPos.transform.rotation;
			
			gController.Tralli.transform.position=TralliPos.transform.position;
			gController.Tralli.transform.rotation=TralliPos.transform.rotation;
			
			storeCamera.SetActive (true);
			MainCamera.SetActive (false);
			UnloadButton.SetActive (true);
			Shade.SetActive (false);
			TralliWheatStatusBg.SetActive (true);
			TralliWheatStatus.SetActive (true);
			DriveControlls.SetActive (false);
			// This carries the loaded amount over; 100 units take about 10 s to empty at 0.1 s per
			// unit.
			CurrentWheat = pController.CurrentWheat;
			TralliWheatStatus.transform.localScale=new Vector3(pController.TralliWheatStatus.transform.localScale.x,1,1);
		}
		if (isVehicleStop) {
			parking.SetActive (true);
			stopImageObj.transform.localScale = new Vector3 (parkingScale, 1, 1);
		}
	}

	public void UnloadWheat ()
	{
		UnloadButton.SetActive (false);
		TralliBackSide.GetComponent <Animation> ().Play ("TralliAnimUp");
		// The particles start 2 s after the tip animation begins.
		Invoke ("WheatParticl", 2f) ;
	}

	void WheatParticl(){
		WParticl.SetActive (true);
		InvokeRepeating ("EmptyTralli", 0.1f, 0.1f);
	
	}

	void EmptyTralli(){
		CurrentWheat -= 1;
		WheatStatus ();
	}

	void WheatStatus(){

		if (CurrentWheat <= totalWheat) {
			float percentage= CurrentWheat/ totalWheat;
			
			if (TralliWheatStatus) {
				TralliWheatStatus.transform.localScale = new Vector3 (percentage, 1, 1);
				
				// Below 20% the alpha falls: 10 of 100 gives 0.1 and an alpha of 0.5, applied to
				// the grain mesh and both particle tints.
				float transparency=1;
				if (percentage < 0.2) {
					transparency =  percentage * 5;
				}
				TralliWheat.GetComponent<Renderer> ().material.color = new Color (TralliWheat.GetComponent<Renderer> ().material.color.r, TralliWheat.GetComponent<Renderer> ().material.color.g, TralliWheat.GetComponent<Renderer> ().material.color.b, transparency);
				TralliWheat.transform.localScale = new Vector3 (1, percentage, 0.7292127f);
				// The first two children of WParticl are the grain effects, and their tint alpha
				// follows the grain, so the stream fades as the trolley empties.
				GameObject WheatVFX1=WParticl.transform.GetChild(0).gameObject;
				GameObject WheatVFX2=WParticl.transform.GetChild(1).gameObject;
				WheatVFX1.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1,0.4392157f,0,transparency));
				WheatVFX2.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1,0.4392157f,0,transparency));
			}
			
			if (CurrentWheat <= 0) {
				TralliWheatStatus.transform.localScale = new Vector3 (0, 1, 1);
				CancelInvoke ("EmptyTralli");
				// Writing 0 back lets the pipe fill the trolley again, because PipeController
				// starts a fill only below 100.
				pController.CurrentWheat=CurrentWheat;
				WParticl.SetActive(false);
				Invoke("BackLoad",2);
			}
		}

	}

	void BackLoad(){
		TralliBackSide.GetComponent <Animation> ().Play ("TralliAnimDown");
		TralliWheatStatusBg.SetActive (false);
		gController.ObjectiveText.text="Congratulations . . . Level Upgraded ";
		// The delay is the Animation's default clip length plus 1.5 s; a 2 s clip shows completion
		// 3.5 s after BackLoad.
		Invoke ("Reset",TralliBackSide.GetComponent<Animation>().clip.length+1.5f);
		Debug.Log("anim length "+(TralliBackSide.GetComponent<Animation>().clip.length+0.5f));
	}

	void Reset(){

		gController.ShowGameComplete ();
	}

	void OnTriggerExit(Collider other){
		if (other.CompareTag ("TractorTralli")) {
			parking.SetActive (false);
			isVehicleStop = false;
			parkingScale = 0;
			// Leaving before the bar fills cancels the wait, and re-entering starts it again from
			// zero.
			CancelInvoke ("WaitForStop");
		}
	}
}
