using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SimControl : MonoBehaviour {
	public static SimControl current;

	public GameObject ChaseCameraGO;
	public GameObject WalkCamera;
	public Camera WalkCameraCam;

	public ParticleSystem dustPS;

	Transform activeCarTrans;

	public bool isInACar;

	CarController carControlScript;
	GUIController GUIScript;

	GameObject[] drivableCarsArray;



	void Awake(){
		current = this;
		isInACar = false;
		dustPS.Stop ();
	}

	// Use this for initialization
	void Start(){
		ChaseCameraGO.SetActive (false);
		WalkCamera.SetActive (true);

		drivableCarsArray	= GameObject.FindGameObjectsWithTag("DrivableCars"); //Get all drivable cars in the scene and put into array.
		GUIScript 			= GetComponent<GUIController>();						//Get the GUIcontroller Script, to change GUI when entering cars.

		GUIScript.ActivateOutsideCarGUI();
	}

	// Update is called once per frame
	void Update(){
		if(InputManager.current.TryEnterExitCar()){
			if(!isInACar){
				TryEnterCar();
			}
			else if(isInACar){
				TryExitCar();
			}
		}
	}




	void TryEnterCar(){
		// Only the single closest car is tested against the range, so a nearer car always wins
		// even if several are in reach.
		activeCarTrans						= FindClosestCar	();
		float sqrDistToCar = (WalkCamera.transform.position - activeCarTrans.position).sqrMagnitude;
		// Squared distance avoids a square root; 9 is 3 squared, so the player must be within 3
		// units of the car's origin.
		if(sqrDistToCar < 9f){
			ActivateCar			();
		}
	}

	void ActivateCar(){
		isInACar			= true;
		carControlScript	= activeCarTrans.GetComponent<CarController>();
		carControlScript.PlayerEntersCar();
		ChaseCameraGO.GetComponent<ChaseCamera>().ActivateCamera(activeCarTrans);

		ChaseCameraGO.SetActive (true);
		WalkCamera.SetActive	(false);

		GUIScript.ActivateInCarGUI();
	}

	void TryExitCar(){
		// Exit is refused at speed 5 or above; the key press is then ignored and the player stays
		// in the car.
		if(carControlScript.GetCurrentSpeed () < 5f){
			isInACar			= false;
			carControlScript.PlayerExitsCar();

			ChaseCameraGO.SetActive (false);
			WalkCamera.SetActive	(true);

			//Set positional offset of character when exiting the car.
			WalkCamera.transform.position						= activeCarTrans.position;
			WalkCamera.transform.position 						-= activeCarTrans.right * 2f;
			WalkCamera.transform.position 						+= activeCarTrans.up * 1.3f;
			// Keeps the walker's pitch and roll but faces it 60 degrees off the car's heading.
			WalkCamera.transform.eulerAngles					= new Vector3(WalkCamera.transform.eulerAngles.x, activeCarTrans.eulerAngles.y + 60f, WalkCamera.transform.eulerAngles.z);

			// The controller is disabled while the walker is teleported next to the car, so it
			// does not resolve against the car's colliders and fling the character.
			WalkCamera.GetComponent<CharacterController>().enabled = false;
			StartCoroutine(DontLaunchCharacter());

			GUIScript.ActivateOutsideCarGUI();
		}
	}

	/// <summary>
	/// Re-enables the controller after 0.05 seconds, once the walker has settled at its new
	/// position.
	/// </summary>
	IEnumerator DontLaunchCharacter(){
		yield return new WaitForSeconds(0.05f);
		WalkCamera.GetComponent<CharacterController>().enabled = true;
	}
	

	Transform FindClosestCar(){
		GameObject closestCar = null;
		float closestCarDist = Mathf.Infinity;
		for(int i=0; i < drivableCarsArray.Length; i++ ){
			float sqrDistance 	= (drivableCarsArray[i].transform.position - WalkCamera.transform.position).sqrMagnitude;
				
			if(sqrDistance < closestCarDist){ //If the distance to this car is shorter than the closest distance so far,
				closestCar 		= drivableCarsArray[i]; 	//update the closestCar
				closestCarDist 	= sqrDistance;	//then update the smallestDistance.
			}
		}
		// Throws if no object carries the DrivableCars tag, since closestCar stays null.
		return closestCar.transform;
	}




	//Used by ParticleController Script
	public float GetSpeed(){
		return carControlScript.GetCurrentSpeed();
	}

	public Transform GetActiveCarTrans(){
		return activeCarTrans;
	}

	//Used by Demon_CarController Script.
	public float GetCOMOffset(){
		return carControlScript.GetCOMOffset();
	}
}
