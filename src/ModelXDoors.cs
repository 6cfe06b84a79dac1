using UnityEngine;

//when the player walks up to the car the door handles slide out, and slide back in when entering the car or walking away
public class ModelXDoors : MonoBehaviour
{
    public GameObject HandleLeft;
    public GameObject HandleRight;

    private CarController carControlScript;
    private SimControl simControlScript;
    private Transform handleLeftTrans;
    private Transform handleRightTrans;

    void Start()
    {
        handleLeftTrans = HandleLeft.transform;
        handleRightTrans = HandleRight.transform;
        carControlScript = GetComponent<CarController>();
        simControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<SimControl>();
    }

    void Update()
    {
        Camera camera = simControlScript.WalkCameraCam;
        float distance_sqr = (camera.transform.position - transform.position).sqrMagnitude;
        // Squared distances: 16 is 4 units and 400 is 20 units. Handles come out only within 4
        // units while the player is in no car.
        if (distance_sqr < 16 && !simControlScript.isInACar)
        {
            MoveHandles(-0.005f);
        }
        else if (carControlScript.IsPlayerInCar())
        {
            MoveHandles(0.005f);
        }
        else if(distance_sqr > 16 && distance_sqr < 400)
        {
                MoveHandles(0.005f);
        }
    }

    private void MoveHandles(float moveDiff)
    {
        // Left goes 0 to -0.04 and right mirrors 0 to 0.04; 8 frames for full travel, so the speed
        // depends on the frame rate.
        float posX = Mathf.Clamp(handleLeftTrans.localPosition.x + moveDiff, -0.04f, 0f);
        handleLeftTrans.localPosition = new Vector3(posX, handleLeftTrans.localPosition.y, handleLeftTrans.localPosition.z);

        moveDiff *= -1;
        posX = Mathf.Clamp(handleRightTrans.localPosition.x + moveDiff, 0f, 0.04f);
        handleRightTrans.localPosition = new Vector3(posX, handleRightTrans.localPosition.y, handleRightTrans.localPosition.z);
    }
}
