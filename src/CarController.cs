using UnityEngine;

//this class is the car's script: it takes the player's input while the player is in the car and
//hands it to the car physics and the wheel effects.
public class CarController : MonoBehaviour
{
    public CarData carData;

    private CarPhysics carPhysics;
    private WheelEffects wheelEffects;
    private bool isPlayerInCar;

    void Awake()
    {
        isPlayerInCar = false;
        carPhysics = new CarPhysics(carData, GetComponent<Rigidbody>());
        wheelEffects = new WheelEffects(carData, carPhysics);
    }

    void Update()
    {
        wheelEffects.WheelsUpdate();
    }

    void FixedUpdate()
    {
        if (isPlayerInCar)
        {
            carPhysics.Drive(InputManager.current.GetThrottle(), InputManager.current.GetSteering());
        }
        else
        {
            carPhysics.Drive(0, 0);
        }
        wheelEffects.WheelsFixedUpdate();
    }

    public void PlayerEntersCar()
    {
        isPlayerInCar = true;
    }

    public void PlayerExitsCar()
    {
        isPlayerInCar = false;
    }

    public bool IsPlayerInCar()
    {
        return isPlayerInCar;
    }

    public bool IsBraking()
    {
        return isPlayerInCar && carPhysics.IsBraking(InputManager.current.GetThrottle());
    }

    public float GetSteerAngle()
    {
        return carPhysics.GetSteerAngle();
    }

    /// <summary>
    /// Speed in km/h, without sign.
    /// </summary>
    public float GetCurrentSpeed()
    {
        return Mathf.Abs(carPhysics.GetCarSpeed());
    }

    public float GetCOMOffset()
    {
        return carData.centerOfMassChange.y;
    }
}
