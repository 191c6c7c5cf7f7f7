/*
 * Drains a vehicle's Fuel on once-per-second timers, at a standard rate or a heavier rate, and
 * refreshes the rounded fuel label on each tick. When the tank is empty it reports to the gameplay
 * controller. The standard timer is started and stopped by name through SendMessage from
 * GamePlayController.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelConsumption : MonoBehaviour
{

    public GamePlayController gController;
    public Text FuelText;
    public float Fuel;
    // Use this for initialization

    void Awake()
    {
        gController = FindObjectOfType<GamePlayController>();
    }

    void Start()
    {
        FuelText.text = Fuel.ToString("0");
    }

	
    void StartComsumption()
    {
        InvokeRepeating("FuelComsumption", 0f, 1f);
    }

    void StopComsumption()
    {
        CancelInvoke("FuelComsumption");
    }

    void FuelComsumption()
    {


        // Fuel is checked before it is reduced, so a tank at 0.005 drops to -0.005 on one tick,
        // then is set to 0 with OutOfFuel on the next. At this rate, 10 units last 1000 ticks.
        if (Fuel > 0)
        {
            Fuel -= 0.01f;
        }
        else
        {
            Fuel = 0;
            gController.OutOfFuel();
        }

        FuelText.text = Fuel.ToString("0");

    }

    public void StartHeavyComsumption()
    {
        InvokeRepeating("HeavyFuelComsumption", 0f, 1f);
        Debug.Log("HeavyConsumption "+gameObject.name);
    }

    public void StopHeavyComsumption()
    {
        CancelInvoke("HeavyFuelComsumption");
    }

    void HeavyFuelComsumption()
    {


        if (Fuel > 0)
        {
            Fuel -= 0.05f;
        }
        else
        {
            Fuel = 0;
            gController.OutOfFuel();
        }

        FuelText.text = Fuel.ToString("0");

    }





    void FixedUpdate()
    {


    }


    void GetNeedleAngle()
    {


    }


    void GetFuelPercentage()
    {


    }
}
