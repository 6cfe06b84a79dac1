/*
 * Slides four door handles out or back in each frame, based on how close the walking camera is and
 * whether the player is in a car. UpdateHandles picks a direction from the squared distance and
 * the car state. MoveHandles then steps the left pair and the right pair in mirrored directions,
 * clamped so they stop at their limits.
 */
using UnityEngine;

//this class handles the animations of the door handles sliding out and in
public class Doors : MonoBehaviour
{
    public Transform FLDoorHandle;
    public Transform BLDoorHandle;
    public Transform FRDoorHandle;
    public Transform BRDoorHandle;

    private bool isHandlesOpen;

    private CarController carControlScript;
    private SimControl simControlScript;

    void Start()
    {
        isHandlesOpen = false;
        carControlScript = GetComponent<CarController>();
        simControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<SimControl>();
    }

    void Update()
    {
        UpdateHandles();
    }

    private void UpdateHandles()
    {
        Camera camera = simControlScript.WalkCameraCam;
        // A squared distance skips the square root, so 16 means 4 units and 400 means 20 units.
        float distance_sqr = (camera.transform.position - transform.position).sqrMagnitude;
        // Branch order matters: being within 4 units on foot wins and extends the handles. Between
        // 4 and 20 units they retract. Beyond 20 units, or at exactly 16, nothing moves.
        if (distance_sqr < 16 && !simControlScript.isInACar)
        {
            MoveHandles(-0.005f);
        }
        else if (carControlScript.IsPlayerInCar())
        {
            MoveHandles(0.005f);
        }
        else if (distance_sqr > 16 && distance_sqr < 400)
        {
            MoveHandles(0.005f);
        }
    }

    private void MoveHandles(float moveDiff)
    {
        // Both left handles take the x computed from FL, so BL always copies FL. Each call moves
        // 0.005, so from 0 it takes eight calls to reach -0.04.
        float posX = Mathf.Clamp(FLDoorHandle.localPosition.x + moveDiff, -0.04f, 0f);
        FLDoorHandle.localPosition = new Vector3(posX, FLDoorHandle.localPosition.y, FLDoorHandle.localPosition.z);
        BLDoorHandle.localPosition = new Vector3(posX, BLDoorHandle.localPosition.y, BLDoorHandle.localPosition.z);

        // The right side mirrors the left: the sign flips, so outward is +x, clamped to 0..0.04.
        moveDiff *= -1;
        posX = Mathf.Clamp(FRDoorHandle.localPosition.x + moveDiff, 0f, 0.04f);
        FRDoorHandle.localPosition = new Vector3(posX, FRDoorHandle.localPosition.y, FRDoorHandle.localPosition.z);
        BRDoorHandle.localPosition = new Vector3(posX, BRDoorHandle.localPosition.y, BRDoorHandle.localPosition.z);
    }
}
