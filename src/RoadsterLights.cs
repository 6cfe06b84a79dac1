/*
 * Toggles the roadster's lights with the lights input while the player is in the car, swapping
 * mesh materials and enabling the front light object. The lamp state lives only in isLampsOn and
 * flips once per press. The brake check runs every frame, so the brake light follows braking at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

//this class handles car lights, setting or reseting materials and enabling approppriate lights by tapping L key.
//as an added bonus - lights also become red when braking making the car more realistic and cool.
public class RoadsterLights : MonoBehaviour
{
    public GameObject FrontMainLightMesh;
    public GameObject RearMainLightMesh;
    public GameObject RearBrakeLightMesh;
    public GameObject BackGlowMesh;
    public GameObject FrontGlowMesh;
    public GameObject FrontLights;

    public Material LightsOff;
    public Material FrontLightsOn;
    public Material RearLightsOn;
    public Material BackGlowOn;
    public Material BackGlowBrakeOn;

    private bool isLampsOn;

    private CarController CarControlScript;

    void Start()
    {
        CarControlScript = GetComponent<CarController>();

        // Lights start off and the front light object is inactive. The mesh materials stay as set
        // in the scene until the first toggle.
        isLampsOn = false;

        FrontLights.SetActive(false);
    }

    void Update()
    {
        if (InputManager.current.TryToggleCarLights() && CarControlScript.IsPlayerInCar())
        {
            isLampsOn = !isLampsOn;

            if (isLampsOn)
            {
                FrontLights.SetActive(true);
                FrontMainLightMesh.GetComponent<Renderer>().material = FrontLightsOn;
                RearMainLightMesh.GetComponent<Renderer>().material = RearLightsOn;
            }
            else
            {
                FrontLights.SetActive(false);
                FrontMainLightMesh.GetComponent<Renderer>().material = LightsOff;
                RearMainLightMesh.GetComponent<Renderer>().material = LightsOff;
            }
        }

        // Braking shows the brake mesh with the same material as the rear lights. With the lamps
        // off, it stays dark even while braking.
        if (CarControlScript.IsBraking() && isLampsOn)
        {
            RearBrakeLightMesh.GetComponent<Renderer>().material = RearLightsOn;
        }
        else
        {
            RearBrakeLightMesh.GetComponent<Renderer>().material = LightsOff;
        }
    }
}
