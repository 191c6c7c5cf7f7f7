using UnityEngine;

/// <summary>
/// On the blade's cultivator: isCultivating is true while the field's soil (tagged rawMaterial) is
/// inside its trigger, which HullMachineController reads while the blade is down.
/// </summary>
public class Cultivate : MonoBehaviour {

	public bool isCultivating;

	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("rawMaterial")) {
			isCultivating = true;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.CompareTag ("rawMaterial")) {
			isCultivating = false;
		}
	}
}
