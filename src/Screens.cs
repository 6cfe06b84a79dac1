/*
 * Switches the dashboard between two material sets every frame, depending on whether the player is
 * in the car. Start captures the renderer's three materials once. The on set keeps them unchanged.
 */
using UnityEngine;

//this class handles the display materials of the main car display
//when entering and exiting the car
public class Screens : MonoBehaviour
{
    public GameObject DashBoard;

    private CarController CarControlScript;

    private Material[] ScreenMaterialsOff = new Material[3];
    private Material[] ScreenMaterialsOn = new Material[3];

    void Start()
    {
        CarControlScript = GetComponent<CarController>();

        ScreenMaterialsOn[0] = DashBoard.GetComponent<Renderer>().materials[0];
        ScreenMaterialsOn[1] = DashBoard.GetComponent<Renderer>().materials[1];
        ScreenMaterialsOn[2] = DashBoard.GetComponent<Renderer>().materials[2];

        ScreenMaterialsOff[0] = DashBoard.GetComponent<Renderer>().materials[0];
        // The off set copies slot 2 into slot 1, so with no player aboard, slot 1 shows slot 2's
        // material.
        ScreenMaterialsOff[1] = DashBoard.GetComponent<Renderer>().materials[2];
        ScreenMaterialsOff[2] = DashBoard.GetComponent<Renderer>().materials[2];
    }

    void Update()
    {
        // The array is reassigned every frame, even when the state has not changed.
        if (CarControlScript.IsPlayerInCar())
        {
            DashBoard.GetComponent<Renderer>().materials = ScreenMaterialsOn;

        }
        else
        {
            DashBoard.GetComponent<Renderer>().materials = ScreenMaterialsOff;
        }
    }
}
