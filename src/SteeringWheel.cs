using UnityEngine;
using UnityEngine.UI;

//rotates the steering wheel based on the player's input. The animation is very fast
//so it makes it look like the wheel is rotationg by itself, too - when back at zero position.
//The effect is sort of a rolly-pooly that needs some skill to control.
public class SteeringWheel : MonoBehaviour
{
    public GameObject Steeringwheel;

    private CarController CarControlScript;

    void Start()
    {
        CarControlScript = GetComponent<CarController>();
    }

    void Update()
    {
        if (CarControlScript.IsPlayerInCar())
        {

            // Z is the steer angle times the steering axis, which runs -1..1: a steer angle of 30
            // with input 0.5 gives 15 degrees. X and Y are kept. Outside the car the wheel stays
            // at its last angle.
            Steeringwheel.transform.localEulerAngles = new Vector3(Steeringwheel.transform.localEulerAngles.x, 
                                                                  Steeringwheel.transform.localEulerAngles.y,
                                                                  CarControlScript.GetSteerAngle() * InputManager.current.GetSteering());
        }
    }
}
