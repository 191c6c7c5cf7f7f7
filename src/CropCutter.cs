using UnityEngine;

/// <summary>
/// The harvester's cutter. Its pipe button turns the pipe out and back in; PipeController fills the
/// trolley only while the pipe is out.
/// </summary>
public class CropCutter : MonoBehaviour {

	public GamePlayController gController;
	public bool isPipeOut;

	void Awake () {
		gController = FindObjectOfType<GamePlayController> ();
	}

	void Start () {
		isPipeOut = false;
	}

	public void PipeClick () {
		if (!isPipeOut) {
			isPipeOut = true;
		} else {
			isPipeOut = false;
		}
		Debug.Log ("Pipe out " + isPipeOut);
	}
}
