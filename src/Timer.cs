using UnityEngine;

/// <summary>
/// The level timer; GamePlayController and HullMachineController only hold a reference to it.
/// </summary>
public class Timer : MonoBehaviour {
}
