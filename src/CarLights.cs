using UnityEngine;

//this class handles car lights, setting or reseting materials and enabling approppriate lights by tapping L key.
//as an added bonus - lights also become red when braking making the car more realistic and cool.
public class CarLights : MonoBehaviour
{
    public GameObject Lamps;
    public GameObject FrontLightSnake;
    public GameObject FrontLightMain;

    public Material MaterialLightsOn;
    public Material MaterialLightsOff;
    public GameObject BrakeLightTrunk;
    public Material TrunkBrakeLightOn;
    public GameObject BackLight;

    public GameObject TrunkLight;

    public Material BackOn;

    public Material BackOff;

    public Material BackBraking;

    public GameObject BottomBackLights;

    private bool isLampsOn;

    private CarController CarControlScript;

    private Material[] FrontLightMainMaterialsOff = new Material[2];
    private Material[] FrontLightMainMaterialsOn = new Material[2];
    private Material[] FrontLightSnakeMaterialsOff = new Material[2];
    private Material[] FrontLightSnakeMaterialsOn = new Material[2];
    private Material[] TrunkTopLightMaterialsOff = new Material[3];
    private Material[] TrunkTopLightMaterialsOn = new Material[3];
    private Material[] BackLightMaterialsOn = new Material[2];
    private Material[] BackLightMaterialsOff = new Material[2];
    private Material[] BackLightMaterialsBrake = new Material[2];
    private Material[] TrunkLightMaterialsOn = new Material[2];
    private Material[] TrunkLightMaterialsOff = new Material[2];
    private Material[] TrunkLightMaterialsBrake = new Material[2];
    private Material[] BottomBackLightMaterialsOn = new Material[2];
    private Material[] BottomBackLightMaterialsOff = new Material[2];

    /// <summary>
    /// Every public object must be assigned and its Renderer must have the slots read below, such
    /// as two on FrontLightMain, BrakeLightTrunk and BottomBackLights.
    /// </summary>
    void Start()
    {
        isLampsOn = false;
        Lamps.SetActive(false);

        CarControlScript = GetComponent<CarController>();

        //front main lamps lights off
        FrontLightMainMaterialsOff[0] = MaterialLightsOff;
        // Slots not being swapped keep the material the renderer had at Start, so the slot order
        // must match the mesh's submesh order.
        FrontLightMainMaterialsOff[1] = FrontLightMain.GetComponent<Renderer>().materials[1];

        //front main lamps lights on
        FrontLightMainMaterialsOn[0] = MaterialLightsOn;
        FrontLightMainMaterialsOn[1] = FrontLightMain.GetComponent<Renderer>().materials[1];

        //front snake lamps lights off
        FrontLightSnakeMaterialsOff[0] = FrontLightSnake.GetComponent<Renderer>().materials[0];
        FrontLightSnakeMaterialsOff[1] = MaterialLightsOff;

        //front snake lamps lights on
        FrontLightSnakeMaterialsOn[0] = FrontLightSnake.GetComponent<Renderer>().materials[0];
        FrontLightSnakeMaterialsOn[1] = MaterialLightsOn;

        //trunk top light lights off
        TrunkTopLightMaterialsOff[0] = BrakeLightTrunk.GetComponent<Renderer>().materials[0];
        TrunkTopLightMaterialsOff[1] = BrakeLightTrunk.GetComponent<Renderer>().materials[1];
        // Off state repeats slot 1 in slot 2; only the on state puts TrunkBrakeLightOn in slot 2.
        TrunkTopLightMaterialsOff[2] = BrakeLightTrunk.GetComponent<Renderer>().materials[1];

        //trunk top light lights on
        TrunkTopLightMaterialsOn[0] = BrakeLightTrunk.GetComponent<Renderer>().materials[0];
        TrunkTopLightMaterialsOn[1] = BrakeLightTrunk.GetComponent<Renderer>().materials[1];
        TrunkTopLightMaterialsOn[2] = TrunkBrakeLightOn;

        //trunk buble light top lights on
        BackLightMaterialsOn[0] = BackLight.GetComponent<Renderer>().materials[0];
        BackLightMaterialsOn[1] = BackOn;

        //trunk buble light top lights off
        BackLightMaterialsOff[0] = BackLight.GetComponent<Renderer>().materials[0];
        BackLightMaterialsOff[1] = BackOff;

        //trunk buble light top lights braking
        BackLightMaterialsBrake[0] = BackLight.GetComponent<Renderer>().materials[0];
        BackLightMaterialsBrake[1] = BackBraking;

        //trunk light lights on
        TrunkLightMaterialsOn[0] = BackOn;
        TrunkLightMaterialsOn[1] = TrunkLight.GetComponent<Renderer>().materials[0];

        //trunk light side lights off
        TrunkLightMaterialsOff[0] = BackOff;
        TrunkLightMaterialsOff[1] = TrunkLight.GetComponent<Renderer>().materials[0];

        //trunk light side lights braking
        TrunkLightMaterialsBrake[0] = BackBraking;
        TrunkLightMaterialsBrake[1] = TrunkLight.GetComponent<Renderer>().materials[0];

        //back bottom lights lights on
        BottomBackLightMaterialsOn[0] = BottomBackLights.GetComponent<Renderer>().materials[0];
        BottomBackLightMaterialsOn[1] = BottomBackLights.GetComponent<Renderer>().materials[1];

        //back bottom lights off
        BottomBackLightMaterialsOff[0] = BottomBackLights.GetComponent<Renderer>().materials[0];
        // Both off slots use slot 0, so slot 1's material shows only while the lamps are on.
        BottomBackLightMaterialsOff[1] = BottomBackLights.GetComponent<Renderer>().materials[0];

        //setting materials to their proper Off states
        FrontLightMain.GetComponent<Renderer>().materials = FrontLightMainMaterialsOff;
        FrontLightSnake.GetComponent<Renderer>().materials = FrontLightSnakeMaterialsOff;

        BrakeLightTrunk.GetComponent<Renderer>().materials = TrunkLightMaterialsOff;

        TrunkLight.GetComponent<Renderer>().materials = TrunkLightMaterialsOff;
        BackLight.GetComponent<Renderer>().materials = BackLightMaterialsOff;

        BottomBackLights.GetComponent<Renderer>().materials = BottomBackLightMaterialsOff;
    }

    /// <summary>
    /// The toggle runs before the brake block, so the brake materials in this frame already follow
    /// the new lamp state.
    /// </summary>
    void Update()
    {
        //get input and decide whether the lamps should be on or off
        if (InputManager.current.TryToggleCarLights() && CarControlScript.IsPlayerInCar())
        {
            // TryToggleCarLights is true only on the frame L goes down, so each press flips once;
            // presses are ignored while the player is outside the car.
            isLampsOn = !isLampsOn;

            //stand by lamps should be on when lamps are on
            if (isLampsOn)
            {
                Lamps.SetActive(true);
            }
            else
            {
                Lamps.SetActive(false);
            }

            // Uses activeInHierarchy, so if a parent of Lamps is inactive the off materials are
            // chosen even with isLampsOn true.
            if (Lamps.activeInHierarchy)
            {
                FrontLightMain.GetComponent<Renderer>().materials = FrontLightMainMaterialsOn;
                FrontLightSnake.GetComponent<Renderer>().materials = FrontLightSnakeMaterialsOn;
                BottomBackLights.GetComponent<Renderer>().materials = BottomBackLightMaterialsOn;
            }
            else
            {
                FrontLightMain.GetComponent<Renderer>().materials = FrontLightMainMaterialsOff;
                FrontLightSnake.GetComponent<Renderer>().materials = FrontLightSnakeMaterialsOff;
                BottomBackLights.GetComponent<Renderer>().materials = BottomBackLightMaterialsOff;
            }
        }

        //set the trunk top light material to off
        //set the back light materil to macth the lights on or off state
        if (CarControlScript.IsBraking() && isLampsOn)
        {
            BrakeLightTrunk.GetComponent<Renderer>().materials = TrunkTopLightMaterialsOn;
            TrunkLight.GetComponent<Renderer>().materials = TrunkLightMaterialsBrake;
            BackLight.GetComponent<Renderer>().materials = BackLightMaterialsBrake;
        }
        else
        {
            BrakeLightTrunk.GetComponent<Renderer>().materials = TrunkTopLightMaterialsOff;
            if (isLampsOn)
            {
                TrunkLight.GetComponent<Renderer>().materials = TrunkLightMaterialsOn;
                BackLight.GetComponent<Renderer>().materials = BackLightMaterialsOn;
            }
            else
            {
                TrunkLight.GetComponent<Renderer>().materials = TrunkLightMaterialsOff;
                BackLight.GetComponent<Renderer>().materials = BackLightMaterialsOff;
            }

        }
    }
}
