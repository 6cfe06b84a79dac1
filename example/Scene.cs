/*
 * Builds the whole scene in code: a controller object with the input, simulation and GUI scripts,
 * the walking and chase cameras, a dust emitter, the GUI panels, three ground strips and three
 * cars whose parts are handed to their light, door, trunk, screen and steering scripts.
 * Engine.Clear first drops any earlier scene, so Build can run again, as each test does. Fields
 * are filled right after each AddComponent and must all be set before the first frame, when Engine
 * runs Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that a Unity scene file would hold. The art is blank: parts are empty
/// objects with named materials.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        Engine.Clear();

        GameObject gameController = new GameObject("GameController") { tag = "GameController" };
        gameController.AddComponent<InputManager>();
        SimControl simControl = gameController.AddComponent<SimControl>();
        GUIController gui = gameController.AddComponent<GUIController>();

        // The walker starts 6 units behind Car, which sits at z 0, and 0.5 above the cars'
        // origins.
        simControl.WalkCamera = Part("WalkCamera", null, new Vector3(0, 1, -6));
        simControl.WalkCameraCam = simControl.WalkCamera.AddComponent<Camera>();
        simControl.WalkCamera.AddComponent<CharacterController>();
        simControl.WalkCamera.AddComponent<MoveCube>();

        simControl.ChaseCameraGO = Part("ChaseCamera", null, Vector3.zero);
        simControl.ChaseCameraGO.AddComponent<Camera>();
        simControl.ChaseCameraGO.AddComponent<ChaseCamera>();

        simControl.dustPS = Part("Dust", null, Vector3.zero).AddComponent<ParticleSystem>();

        gui.OutsideCarGUI = Part("OutsideCarGUI", null, Vector3.zero);
        gui.InCarGUI = Part("InCarGUI", null, Vector3.zero);
        gui.SpeedText = Part("Speed", gui.InCarGUI.transform, Vector3.zero).AddComponent<Text>();
        gui.Menu = Part("Menu", null, Vector3.zero);

        // Driven straight on from where they stand, the cars cross road, then dirt, then ice.
        Ground("Road", "Untagged", -20, 10);
        // The strips touch: at exactly z 10 or 40 a wheel lies in two boxes, and GetGroundHit
        // takes whichever comes first in Engine.Objects.
        Ground("Dirt", "Dirt", 10, 40);
        Ground("Ice", "Ice", 40, 200);

        Transform car = Car("Car", 0);
        CarLights lights = car.gameObject.AddComponent<CarLights>();
        // Lamps gets no material names and so no Renderer; the tests read its light state from
        // activeSelf alone.
        lights.Lamps = Part("Lamps", car, new Vector3(0, 0.2f, 2));
        // Slot order matters to the tests: the light material lands in a fixed slot, so Lens Snake
        // reads Lens LightsOn when lit and Lens Housing reads LightsOn Housing.
        lights.FrontLightSnake = Part("FrontLightSnake", car, new Vector3(0, 0.3f, 2.2f), "Lens", "Snake");
        lights.FrontLightMain = Part("FrontLightMain", car, new Vector3(0, 0.3f, 2.3f), "Lens", "Housing");
        lights.BrakeLightTrunk = Part("BrakeLightTrunk", car, new Vector3(0, 0.6f, -2.2f), "Body", "Glass");
        lights.BackLight = Part("BackLight", car, new Vector3(0, 0.4f, -2.3f), "Housing", "BackOff");
        lights.TrunkLight = Part("TrunkLight", car, new Vector3(0, 0.5f, -2.3f), "Body");
        lights.BottomBackLights = Part("BottomBackLights", car, new Vector3(0, 0, -2.3f), "Reflector", "BottomOn");
        lights.MaterialLightsOn = new Material("LightsOn");
        lights.MaterialLightsOff = new Material("LightsOff");
        lights.TrunkBrakeLightOn = new Material("TrunkBrakeOn");
        lights.BackOn = new Material("BackOn");
        lights.BackOff = new Material("BackOff");
        lights.BackBraking = new Material("BackBraking");

        // The handles rest at x 0, where the door scripts slide them out from.
        Doors doors = car.gameObject.AddComponent<Doors>();
        // Left and right handles share positions here; the tests see the left ones slide to x
        // -0.04 and the right ones to 0.04.
        doors.FLDoorHandle = Part("HandleFL", car, new Vector3(0, 0.4f, 0.6f)).transform;
        doors.BLDoorHandle = Part("HandleBL", car, new Vector3(0, 0.4f, -0.6f)).transform;
        doors.FRDoorHandle = Part("HandleFR", car, new Vector3(0, 0.4f, 0.6f)).transform;
        doors.BRDoorHandle = Part("HandleBR", car, new Vector3(0, 0.4f, -0.6f)).transform;

        FrunkTrunk frunkTrunk = car.gameObject.AddComponent<FrunkTrunk>();
        frunkTrunk.Trunk = Part("Trunk", car, new Vector3(0, 0.6f, -2));
        frunkTrunk.Frunk = Part("Frunk", car, new Vector3(0, 0.5f, 1.8f));
        // 359.9 is also the angle the tests expect the closed frunk to return to; open, it reads
        // 300.
        frunkTrunk.Frunk.transform.localEulerAngles = new Vector3(359.9f, 0, 0);

        // Three slots; the tests see only the middle one change, to Screen, while the player is in
        // the car.
        car.gameObject.AddComponent<Screens>().DashBoard = Part("DashBoard", car, new Vector3(0, 0.7f, 0.8f), "Dash", "Screen", "ScreenOff");
        car.gameObject.AddComponent<SteeringWheel>().Steeringwheel = Part("SteeringWheel", car, new Vector3(-0.4f, 0.8f, 0.5f));

        Transform modelX = Car("ModelX", -5);
        ModelXLights modelXLights = modelX.gameObject.AddComponent<ModelXLights>();
        modelXLights.LightMeshes = Part("LightMeshes", modelX, new Vector3(0, 0.3f, 2.3f), "LightsOff");
        modelXLights.BrakeLightHood = Part("BrakeLightHood", modelX, new Vector3(0, 0.6f, -2.3f), "HoodGlass");
        modelXLights.Lights = Part("Lights", modelX, new Vector3(0, 0.3f, 2.4f));
        modelXLights.LightsMaterialOn = new Material("LightsOn");
        modelXLights.LightsMaterialOff = new Material("LightsOff");
        modelXLights.GlowBackMatBrake = new Material("GlowBrake");
        modelXLights.redMat = new Material("Red");
        ModelXDoors modelXDoors = modelX.gameObject.AddComponent<ModelXDoors>();
        modelXDoors.HandleLeft = Part("HandleLeft", modelX, new Vector3(0, 0.4f, 0.6f));
        modelXDoors.HandleRight = Part("HandleRight", modelX, new Vector3(0, 0.4f, 0.6f));

        Transform roadster = Car("Roadster", 5);
        RoadsterLights roadsterLights = roadster.gameObject.AddComponent<RoadsterLights>();
        roadsterLights.FrontMainLightMesh = Part("FrontMainLightMesh", roadster, new Vector3(0, 0.3f, 2), "LightsOff");
        roadsterLights.RearMainLightMesh = Part("RearMainLightMesh", roadster, new Vector3(0, 0.4f, -2), "LightsOff");
        roadsterLights.RearBrakeLightMesh = Part("RearBrakeLightMesh", roadster, new Vector3(0, 0.5f, -2), "LightsOff");
        roadsterLights.BackGlowMesh = Part("BackGlowMesh", roadster, new Vector3(0, 0.3f, -2.1f), "LightsOff");
        roadsterLights.FrontGlowMesh = Part("FrontGlowMesh", roadster, new Vector3(0, 0.2f, 2.1f), "LightsOff");
        roadsterLights.FrontLights = Part("FrontLights", roadster, new Vector3(0, 0.3f, 2.2f));
        roadsterLights.LightsOff = new Material("LightsOff");
        roadsterLights.FrontLightsOn = new Material("FrontLightsOn");
        roadsterLights.RearLightsOn = new Material("RearLightsOn");
        roadsterLights.BackGlowOn = new Material("BackGlowOn");
        roadsterLights.BackGlowBrakeOn = new Material("BackGlowBrakeOn");
    }

    private static GameObject Part(string name, Transform parent, Vector3 localPosition, params string[] materials)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent;
        part.transform.localPosition = localPosition;
        // Each name becomes its own new Material, kept in the order given; with no names the part
        // has no Renderer, so Print shows no materials for it.
        if (materials.Length > 0)
        {
            part.AddComponent<Renderer>().materials = System.Array.ConvertAll(materials, m => new Material(m));
        }
        return part;
    }

    private static void Ground(string name, string tag, float fromZ, float toZ)
    {
        // Centred halfway between fromZ and toZ and 30 wide, each strip spans x -15..15: Dirt (10,
        // 40) sits at z 25 with length 30, Ice (40, 200) at z 120 with length 160. Only x and z
        // count for the wheels.
        BoxCollider box = Part(name, null, new Vector3(0, -0.5f, (fromZ + toZ) / 2)).AddComponent<BoxCollider>();
        box.gameObject.tag = tag;
        box.size = new Vector3(30, 1, toZ - fromZ);
    }

    /// <summary>
    /// A car parked at x facing +Z, with its Rigidbody, Gunga and CarController.
    /// </summary>
    private static Transform Car(string name, float x)
    {
        GameObject car = Part(name, null, new Vector3(x, 0.5f, 0));
        car.tag = "DrivableCars";
        car.AddComponent<Rigidbody>();
        car.AddComponent<Gunga>();
        // CarController.Awake hands carData to CarPhysics, which sets the body's mass to 2000 and
        // lowers its centre of mass by 0.5. In Engine's step full throttle gives each wheel 700 /
        // 0.35 = 2000 N, 8000 N for four, so 4 m/s² on 2000 kg, about 14 km/h after one second.
        // The steering curve runs from 35° at rest to 10° at 100 km/h: 22.5° at 50.
        car.AddComponent<CarController>().carData = new CarData
        {
            maxSpeed = 150,
            maxReverseSpeed = 20,
            mass = 2000,
            dragCoefficient = 0.24f,
            frontalArea = 2.3f,
            wheelTorqueCheatFactor = 700,
            brakeTorque = 1500,
            wheelMass = 20,
            wheelColFL = Wheel("WheelFL", car.transform, -0.8f, 1.4f),
            wheelColFR = Wheel("WheelFR", car.transform, 0.8f, 1.4f),
            wheelColBL = Wheel("WheelBL", car.transform, -0.8f, -1.4f),
            wheelColBR = Wheel("WheelBR", car.transform, 0.8f, -1.4f),
            centerOfMassChange = new Vector3(0, -0.5f, 0),
            steeringCurve = new AnimationCurve(new Keyframe(0, 35), new Keyframe(100, 10)),
        };
        return car.transform;
    }

    private static WheelCollider Wheel(string name, Transform car, float x, float z)
    {
        // At x ±0.8 and z ±1.4 from the car's origin, the front wheels cross onto a new strip when
        // the car is 1.4 short of its edge, and the rear wheels when it is 1.4 past it.
        WheelCollider wheel = Part(name, car, new Vector3(x, -0.2f, z)).AddComponent<WheelCollider>();
        wheel.radius = 0.35f;
        return wheel;
    }
}
