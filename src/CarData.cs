/*
 * Groups one car's tuning values (top speeds, sensor placement, mass, drag, frontal area, torque
 * and brake settings, wheel mass) with its four wheel colliders, centre-of-mass change and
 * steering curve, as a struct Unity can serialize as one field.
 */
using UnityEngine;

[System.Serializable]
public struct CarData{
	public float 			maxSpeed;
	public float			maxReverseSpeed;
	public float			heightToSensor;
	public float			frontSensorStartPoint;
	public float			frontSensorSideDist;

	public float 			mass;
	
	public float 			dragCoefficient;
	public float 			frontalArea;

	public float 			wheelTorqueCheatFactor;
	public float 			brakeTorque;
	public float 			wheelMass;

	public WheelCollider 	wheelColFL;
	public WheelCollider 	wheelColFR;
	public WheelCollider 	wheelColBL;
	public WheelCollider 	wheelColBR;
	
	public Vector3 			centerOfMassChange;
	public AnimationCurve 	steeringCurve;
}
