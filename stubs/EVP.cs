// Stand-in for the vehicle-physics package EVP, written from the game's calls: no physics; the
// speed a vehicle's driver holds is set by the host.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float speed;
	}

	public class VehicleStandardInput : MonoBehaviour
	{
		public VehicleController target;
	}

	public class VehicleManager : MonoBehaviour
	{
		public VehicleController[] vehicles;

		/// <summary>Hands the player's input to that vehicle and enables it; the others are disabled.</summary>
		public void SelectVehicle(int index)
		{
			for (int i = 0; i < vehicles.Length; i++)
				vehicles[i].enabled = i == index;
			GetComponent<VehicleStandardInput>().target = vehicles[index];
		}

		public void DisableVehicle(VehicleController vehicle)
		{
			vehicle.enabled = false;
		}
	}
}
