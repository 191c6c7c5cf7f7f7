// Stand-in for the ad service: no ad is shown; each call prints which ad would show.
using UnityEngine;

public static class AdInitializer
{
	public static void ShowStartButtonPressAdd() => Show("start button");
	public static void ShowGamePausedAdd() => Show("game paused");
	public static void ShowGameCompleteScreenAdd() => Show("game complete");
	public static void ShowGameFaillScreenAdd() => Show("game fail");
	public static void ShowBackToMainMenuScreenAdd() => Show("back to main menu");

	static void Show(string ad) => Debug.Log("Ad: " + ad + " screen");
}
