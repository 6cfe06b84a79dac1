using UnityEngine;

//this class handles car lights, setting or reseting materials and enabling approppriate lights by tapping L key.
//as an added bonus - lights also become red when braking making the car more realistic and cool.
public class ModelXLights : MonoBehaviour
{
    public GameObject LightMeshes;
    public GameObject BrakeLightHood;
    public GameObject Lights;


    public Material LightsMaterialOn;
    public Material LightsMaterialOff;
    public Material GlowBackMatBrake;
    public Material redMat;

    private Material BrakeLightMaterialHoodOff;
    private Material GlowBackMat;

    private bool isLampsOn;

    private CarController CarControlScript;

    private void Awake()
    {
        CarControlScript = GetComponent<CarController>();

        isLampsOn = false;
        Lights.SetActive(false);

        // The hood material present at Awake becomes the off state, restored on every frame
        // without braking.
        BrakeLightMaterialHoodOff = BrakeLightHood.GetComponent<Renderer>().material;
    }

    void Update()
    {
        if (InputManager.current.TryToggleCarLights() && CarControlScript.IsPlayerInCar())
        {
            // True only on the frame L goes down, and only while the player is in the car, so each
            // press flips once.
            isLampsOn = !isLampsOn;

            if (isLampsOn)
            {
                LightMeshes.GetComponent<Renderer>().material = LightsMaterialOn;
            }
            else
            {
                LightMeshes.GetComponent<Renderer>().material = LightsMaterialOff;
            }
        }

        // The hood turns red only when braking with the lamps on.
        if (CarControlScript.IsBraking() && isLampsOn)
        {
            BrakeLightHood.GetComponent<Renderer>().material = redMat;
        }
        else
        {
            BrakeLightHood.GetComponent<Renderer>().material = BrakeLightMaterialHoodOff;
        }


        // The active state is re-applied every frame from isLampsOn.
        if (isLampsOn)
        {
            Lights.SetActive(true);
        }
        else
        {
            Lights.SetActive(false);
        }
    }
}
