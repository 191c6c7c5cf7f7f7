using UnityEngine;

/// <summary>
/// Sits beside GamePlayController; SCharacter is the player character that is moved to the
/// level's start position.
/// </summary>
public class SelectedCharacter : MonoBehaviour {

	public GameObject SCharacter;
}
