/*
 * Holds one level's inspector-set data: mission flags, the objects and thresholds each mission
 * uses, and the player start and transport positions. GamePlayController and HullMachineController
 * read it, and several flags may be set at once.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo {

	public GameObject Crops;
	public bool doesCultivates;
	public float MinCropsToCultivate;
	public GameObject Field;

	public bool doesHull;
	public float MinHullTime;
	public bool dropWheatStorageHouse;

	public GameObject EmptyCrops;

	public bool doesDrill;
	public float MinCropsToDrill;
	public bool animalsTransport;

	public GameObject MudGreenCrops;

	public bool doesWater;
	public float MinCropsToWater;

	public GameObject GreenCrops;

	public bool doesSpray;
	public float MinCropsToSpray;
	public bool assetsTransport;


	public bool cultivateAndStore;
	public bool wheatTransport;

	public Transform playerPosition;
	public float LevelFuel;
	public string LevelText;

	public Transform TransportPosition;


}
