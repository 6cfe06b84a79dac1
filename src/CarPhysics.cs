using UnityEngine;

//this class drives the car from the tuning values in CarData: motor, brakes, steering and air drag.
public class CarPhysics
{
    private CarData carData;
    private Rigidbody carBody;
    private WheelCollider[] wheels;

    public CarPhysics(CarData carData, Rigidbody carBody)
    {
        this.carData = carData;
        this.carBody = carBody;
        carBody.mass = carData.mass;
        carBody.centerOfMass += carData.centerOfMassChange;
        wheels = new WheelCollider[] { carData.wheelColFL, carData.wheelColFR, carData.wheelColBL, carData.wheelColBR };
        foreach (WheelCollider wheel in wheels)
        {
            wheel.mass = carData.wheelMass;
        }
    }

    /// <summary>
    /// Speed in km/h along the car's forward, negative when reversing.
    /// </summary>
    public float GetCarSpeed()
    {
        return Vector3.Dot(carBody.velocity, carBody.transform.forward) * 3.6f;
    }

    public float GetSteerAngle()
    {
        return carData.steeringCurve.Evaluate(Mathf.Abs(GetCarSpeed()));
    }

    /// <summary>
    /// Throttle against the way the car moves brakes it; below 1 km/h it drives the other way.
    /// </summary>
    public bool IsBraking(float throttle)
    {
        float speed = GetCarSpeed();
        return Mathf.Abs(speed) > 1f && throttle * speed < 0;
    }

    /// <summary>
    /// Called once each physics step with throttle and steering in -1..1.
    /// </summary>
    public void Drive(float throttle, float steering)
    {
        float steerAngle = GetSteerAngle() * steering;
        carData.wheelColFL.steerAngle = steerAngle;
        carData.wheelColFR.steerAngle = steerAngle;

        float speed = GetCarSpeed();
        bool braking = IsBraking(throttle);
        bool atTopSpeed = speed >= carData.maxSpeed || speed <= -carData.maxReverseSpeed;
        foreach (WheelCollider wheel in wheels)
        {
            wheel.brakeTorque = braking ? carData.brakeTorque * Mathf.Abs(throttle) : 0;
            wheel.motorTorque = braking || atTopSpeed ? 0 : throttle * carData.wheelTorqueCheatFactor;
        }

        // Air drag, 0.5 x air density x drag coefficient x frontal area x v squared, against the motion.
        Vector3 velocity = carBody.velocity;
        carBody.AddForce(-velocity * (0.5f * 1.225f * carData.dragCoefficient * carData.frontalArea * velocity.magnitude));
    }
}
