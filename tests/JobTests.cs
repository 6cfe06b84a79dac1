/*
 * Plays the built scene through Engine with held keys and checks walking, entering and leaving
 * cars, driving limits, lights, handles, trunks, screens, ground grip, dust, the menu and
 * quitting. xUnit makes a new instance per test, so the constructor rebuilds the scene each time.
 * Engine, Input and the InputManager switches are static, hence no parallel runs. Walking covers
 * 0.1 unit per 0.02 s frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the start program's scene and plays it with keys, frame by frame. The walker
/// starts 6 units behind the car "Car"; "ModelX" stands 5 units to its left, "Roadster" 5 to its
/// right.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        Scene.Build();
        // One empty frame runs Awake and Start everywhere, giving the launch state the first test
        // reads: walker shown, cursor hidden and locked.
        Engine.Frames(1);
        // InputManager keeps the menu and mph switches in statics, so they outlive a scene.
        if (InputManager.current.ShouldDisplayMenu()) Engine.Frames(1, KeyCode.Escape);
        // M flips the mph switch, as Escape flips the menu, so one press undoes a setting left by
        // an earlier test.
        if (InputManager.current.ShouldConvertToMPH()) Engine.Frames(1, KeyCode.M);
    }

    private static GameObject Find(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    private static CarController Car(string name = "Car")
    {
        return Find(name).GetComponent<CarController>();
    }

    private static string Materials(string name)
    {
        return string.Join(" ", Find(name).GetComponent<Renderer>().materials.Select(m => m.name));
    }

    private static Vector3 Walker => Find("WalkCamera").transform.position;

    /// <summary>
    /// Walks sideways to the car at x (5 units a second), then up to 2 units behind it, and presses E.
    /// </summary>
    private static void Enter(float x = 0)
    {
        // |x| × 10 frames walk x units, so Enter(-5) takes 50 frames of A; 40 frames of W then
        // bring the walker from z -6 to -2.
        Engine.Frames(Mathf.RoundToInt(Mathf.Abs(x) * 10), x < 0 ? KeyCode.A : KeyCode.D);
        Engine.Frames(40, KeyCode.W);
        Engine.Frames(1, KeyCode.E);
    }

    [Fact]
    public void StartShowsTheWalkerWithTheCursorLocked()
    {
        Assert.True(Find("WalkCamera").activeSelf);
        Assert.False(Find("ChaseCamera").activeSelf);
        Assert.True(Find("OutsideCarGUI").activeSelf);
        Assert.False(Find("InCarGUI").activeSelf);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void WalkWithArrowsOrWASD()
    {
        Engine.Frames(10, KeyCode.W);
        Engine.Frames(10, KeyCode.RightArrow);
        // 10 frames × 0.02 s × 5 units/s = 1 unit on each axis, from (0, 1, -6).
        Assert.Equal(-5f, Walker.z, 3);
        Assert.Equal(1f, Walker.x, 3);
    }

    [Fact]
    public void EnterTheCarWithin3UnitsAndTheChaseCameraFollows()
    {
        Engine.Frames(25, KeyCode.W);
        Engine.Frames(1, KeyCode.E);
        // At z -3.5 the walker is still more than 3 units from Car at (0, 0.5, 0); 15 more frames
        // bring it to z -2, about 2.06 away.
        Assert.False(SimControl.current.isInACar);

        Engine.Frames(15, KeyCode.W);
        Engine.Frames(1, KeyCode.E);
        Engine.Frames(1);
        Assert.True(Car().IsPlayerInCar());
        Assert.True(Find("ChaseCamera").activeSelf);
        Assert.False(Find("WalkCamera").activeSelf);
        Assert.True(Find("InCarGUI").activeSelf);
        Assert.False(Find("OutsideCarGUI").activeSelf);
        Vector3 camera = Find("ChaseCamera").transform.position;
        // LateUpdate holds the chase camera 6 behind and 2 above the car, at (0, 2.5, -6).
        Assert.True(camera.z < Find("Car").transform.position.z && camera.y > 1);
    }

    [Fact]
    public void TheClosestCarWinsWhenTwoAreInReach()
    {
        Engine.Frames(60, KeyCode.W);
        Engine.Frames(28, KeyCode.A);
        // The walker stands at (-2.8, 1, 0), about 2.26 from ModelX and 2.84 from Car, both within
        // 3; Return enters like E.
        Engine.Frames(1, KeyCode.Return);
        Assert.True(Car("ModelX").IsPlayerInCar());
        Assert.False(Car().IsPlayerInCar());
    }

    [Fact]
    public void DriveSteerCoastAndBrake()
    {
        Enter();
        Engine.Frames(50, KeyCode.UpArrow);
        CarData data = Car().carData;
        // Full throttle sets motorTorque to 1 × 700; in Engine's step that gives 4 m/s², about 14
        // km/h after these 50 frames.
        Assert.Equal(700f, data.wheelColBL.motorTorque);
        Engine.Frames(2, KeyCode.UpArrow, KeyCode.LeftArrow);
        // At about 15 km/h the curve gives 35 - 25 × 0.15 ≈ 31°, times steering -1; below 20 km/h
        // the angle stays past -30.
        Assert.True(data.wheelColFL.steerAngle < -30f);

        // The physics step reads the throttle that the frame before set.
        Engine.Frames(1);
        float speed = Car().GetCurrentSpeed();
        Engine.Frames(10);
        // With no throttle only air drag acts, a few newtons at about 4 m/s on 2000 kg, so the
        // speed falls only slightly.
        Assert.InRange(Car().GetCurrentSpeed(), 10f, speed - 0.001f);

        Engine.Frames(2, KeyCode.DownArrow);
        Assert.True(Car().IsBraking());
        // Throttle -1 against forward motion above 1 km/h is braking: brake torque 1500 × |-1|,
        // motor torque 0.
        Assert.Equal(1500f, data.wheelColBR.brakeTorque);
        Assert.Equal(0f, data.wheelColBR.motorTorque);
    }

    [Fact]
    public void TheMotorStopsAtMaxSpeedAndReverseAtMaxReverseSpeed()
    {
        Enter();
        Rigidbody body = Find("Car").GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 160 / 3.6f);
        Engine.Frames(2, KeyCode.UpArrow);
        // 160 km/h is past maxSpeed 150, so the motor stops; throttle agrees with the motion, so
        // there is no brake either.
        Assert.Equal(0f, Car().carData.wheelColFL.motorTorque);
        Assert.Equal(0f, Car().carData.wheelColFL.brakeTorque);

        body.velocity = Vector3.zero;
        Engine.Frames(150, KeyCode.DownArrow);
        // From rest the motor pushes backward at 4 m/s², cutting at -20 km/h and resuming as drag
        // slows it; one step adds at most 0.08 m/s (0.29 km/h), hence the range. Throttle and
        // speed share a sign, so this is not braking.
        Assert.InRange(body.velocity.z * 3.6f, -20.5f, -19.9f);
        Assert.False(Car().IsBraking());
    }

    [Fact]
    public void WalkEnterDriveAndReadTheSpeedInKmhOrMph()
    {
        Engine.Frames(40, KeyCode.W);
        Engine.Frames(1, KeyCode.E);
        Assert.True(Car().IsPlayerInCar());

        Engine.Frames(50, KeyCode.UpArrow);
        float speed = Car().GetCurrentSpeed();
        Assert.InRange(speed, 10f, 20f);
        // The GUI writes the speed in Update, after the frame's physics step, so the text matches
        // the speed read here.
        Assert.Equal(Mathf.RoundToInt(speed) + " km/h", Find("Speed").GetComponent<Text>().text);

        Engine.Frames(1, KeyCode.M);
        Assert.Equal(Mathf.RoundToInt(Car().GetCurrentSpeed() * 0.621371f) + " mph", Find("Speed").GetComponent<Text>().text);
        Engine.Frames(1, KeyCode.M);
        Assert.EndsWith(" km/h", Find("Speed").GetComponent<Text>().text);
    }

    [Fact]
    public void ExitBelow5KmhBesideTheCarWithTheControllerOffFor005Seconds()
    {
        Enter();
        Engine.Frames(30, KeyCode.UpArrow);
        Engine.Frames(1, KeyCode.E);
        // 30 frames give roughly 2.4 m/s, about 8.6 km/h, above the 5 km/h limit, so E leaves the
        // player in.
        Assert.True(Car().IsPlayerInCar());

        Engine.Frames(10, KeyCode.DownArrow);
        Engine.Frames(1, KeyCode.E);
        // In Engine's step the brakes give each wheel 1500 / 0.35 ≈ 4286 N, about 8.6 m/s² on 2000
        // kg, so 10 frames bring the car under 5 km/h.
        Assert.False(Car().IsPlayerInCar());
        Assert.True(Find("WalkCamera").activeSelf);
        Assert.True(Find("OutsideCarGUI").activeSelf);
        Vector3 car = Find("Car").transform.position;
        Assert.Equal(car.x - 2f, Walker.x, 3);
        Assert.Equal(car.y + 1.3f, Walker.y, 3);
        Assert.Equal(car.z, Walker.z, 3);
        Assert.Equal(60f, Find("WalkCamera").transform.eulerAngles.y, 3);

        CharacterController controller = Find("WalkCamera").GetComponent<CharacterController>();
        Engine.Frames(2);
        // The 0.05 s wait resumes at the first frame whose time reaches its start + 0.05: frames
        // at +0.02 and +0.04 keep the controller off, and the one at +0.06 turns it on.
        Assert.False(controller.enabled);
        Engine.Frames(1);
        Assert.True(controller.enabled);
    }

    [Fact]
    public void CarLightsToggleInTheCarAndLightTheBrakesOnlyWhenOn()
    {
        Engine.Frames(1, KeyCode.L);
        Assert.False(Find("Lamps").activeSelf);

        Enter();
        Engine.Frames(30, KeyCode.UpArrow);
        Engine.Frames(1, KeyCode.DownArrow);
        // With the lights still off, braking leaves BackLight unchanged.
        Assert.Equal("Housing BackOff", Materials("BackLight"));

        Engine.Frames(1, KeyCode.L);
        Assert.True(Find("Lamps").activeSelf);
        Assert.Equal("LightsOn Housing", Materials("FrontLightMain"));
        Assert.Equal("Lens LightsOn", Materials("FrontLightSnake"));
        Assert.Equal("Housing BackOn", Materials("BackLight"));
        Engine.Frames(1, KeyCode.DownArrow);
        Assert.Equal("Housing BackBraking", Materials("BackLight"));
        Assert.Equal("Body Glass TrunkBrakeOn", Materials("BrakeLightTrunk"));

        Engine.Frames(1, KeyCode.L);
        Assert.False(Find("Lamps").activeSelf);
        Assert.Equal("LightsOff Housing", Materials("FrontLightMain"));
    }

    [Fact]
    public void ModelXLightsToggleAndTheHoodTurnsRedOnlyWhenOn()
    {
        Enter(-5);
        Engine.Frames(30, KeyCode.UpArrow);
        Engine.Frames(1, KeyCode.DownArrow);
        Assert.Equal("HoodGlass", Materials("BrakeLightHood"));

        Engine.Frames(1, KeyCode.L);
        Assert.True(Find("Lights").activeSelf);
        Assert.Equal("LightsOn", Materials("LightMeshes"));
        Engine.Frames(1, KeyCode.DownArrow);
        Assert.Equal("Red", Materials("BrakeLightHood"));
        Engine.Frames(1);
        // The next frame has no key, so throttle 0 ends braking and the hood glass returns.
        Assert.Equal("HoodGlass", Materials("BrakeLightHood"));
    }

    [Fact]
    public void RoadsterLightsToggleAndTheBrakeLightShowsOnlyWhenOn()
    {
        Enter(5);
        Engine.Frames(30, KeyCode.UpArrow);
        Engine.Frames(1, KeyCode.DownArrow);
        Assert.Equal("LightsOff", Materials("RearBrakeLightMesh"));

        Engine.Frames(1, KeyCode.L);
        Assert.True(Find("FrontLights").activeSelf);
        Assert.Equal("FrontLightsOn", Materials("FrontMainLightMesh"));
        Engine.Frames(1, KeyCode.DownArrow);
        Assert.Equal("RearLightsOn", Materials("RearBrakeLightMesh"));
    }

    [Fact]
    public void HandlesSlideOutWithin4UnitsOnFootAndBackInTheCarOrFartherAway()
    {
        Transform left = Find("HandleFL").transform, right = Find("HandleBR").transform;
        Engine.Frames(50, KeyCode.W);
        Engine.Frames(25, KeyCode.A);
        // The walker is at (-2.5, 1, -1), about 2.74 from both Car and ModelX, within 4, while
        // Roadster is over 7 away.
        Assert.Equal(-0.04f, left.localPosition.x, 4);
        Assert.Equal(0.04f, right.localPosition.x, 4);
        Assert.Equal(-0.04f, Find("HandleLeft").transform.localPosition.x, 4);
        Assert.Equal(0.04f, Find("HandleRight").transform.localPosition.x, 4);

        Engine.Frames(40, KeyCode.S);
        // 40 frames of S bring the walker to z -5, about 5.6 from both cars, so their handles
        // slide back.
        Assert.Equal(0f, left.localPosition.x, 4);
        Assert.Equal(0f, Find("HandleLeft").transform.localPosition.x, 4);

        Engine.Frames(40, KeyCode.W);
        Engine.Frames(5, KeyCode.D);
        Engine.Frames(1, KeyCode.E);
        Engine.Frames(10);
        // At (-2, 1, -1) the walker is about 2.29 from Car and 3.2 from ModelX, so E enters Car.
        Assert.True(Car().IsPlayerInCar());
        Assert.Equal(0f, left.localPosition.x, 4);
        Assert.Equal(0f, right.localPosition.x, 4);
    }

    [Fact]
    public void FrunkAndTrunkOpenAndCloseWithin6Units()
    {
        Transform trunk = Find("Trunk").transform, frunk = Find("Frunk").transform;
        Engine.Frames(1, KeyCode.F, KeyCode.T);
        Engine.Frames(70);
        // The walker starts about 6.02 from the car's position, just out of reach, so F and T
        // change nothing; 70 frames, 1.4 s, let any motion finish.
        Assert.Equal(0f, trunk.localEulerAngles.x, 3);
        Assert.Equal(359.9f, frunk.localEulerAngles.x, 3);

        Engine.Frames(40, KeyCode.W);
        Engine.Frames(1, KeyCode.F, KeyCode.T);
        Engine.Frames(70);
        Assert.Equal(70f, trunk.localEulerAngles.x, 3);
        Assert.Equal(300f, frunk.localEulerAngles.x, 3);

        Engine.Frames(1, KeyCode.F, KeyCode.T);
        Engine.Frames(70);
        Assert.Equal(0f, trunk.localEulerAngles.x, 3);
        Assert.Equal(359.9f, frunk.localEulerAngles.x, 3);
    }

    [Fact]
    public void TheDashboardScreensAreLitOnlyWithThePlayerInTheCar()
    {
        Assert.Equal("Dash ScreenOff ScreenOff", Materials("DashBoard"));
        Enter();
        Assert.Equal("Dash Screen ScreenOff", Materials("DashBoard"));
        Engine.Frames(1, KeyCode.E);
        Engine.Frames(1);
        Assert.Equal("Dash ScreenOff ScreenOff", Materials("DashBoard"));
    }

    [Fact]
    public void TheSteeringWheelTurnsWithTheSteeringTimesTheSteerAngle()
    {
        Enter();
        Engine.Frames(1, KeyCode.RightArrow);
        // At rest the curve gives 35°, and full right steering multiplies it by 1.
        Assert.Equal(35f, Find("SteeringWheel").transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void DirtHalvesAndIceCutsTheGripToAFifthWhileTheRoadRestoresIt()
    {
        Enter();
        CarData data = Car().carData;
        // Half grip halves the push, 4 × 700 × 0.5 / 0.35 = 4000 N or 2 m/s², and the car ends
        // these frames inside Dirt, z 10..40.
        Engine.Frames(150, KeyCode.UpArrow);
        Assert.Equal(0.5f, data.wheelColFL.forwardFriction.stiffness, 4);
        Assert.Equal(0.5f, data.wheelColBR.sidewaysFriction.stiffness, 4);
        Assert.True(Find("Dust").GetComponent<ParticleSystem>().particleCount > 0);

        Engine.Frames(100, KeyCode.UpArrow);
        // The rear wheels reach Ice only once the car's origin passes z 41.4, 1.4 beyond the edge
        // at 40.
        Assert.Equal(0.2f, data.wheelColFR.forwardFriction.stiffness, 4);
        Assert.Equal(0.2f, data.wheelColBL.sidewaysFriction.stiffness, 4);

        Find("Car").transform.position = new Vector3(0, 0.5f, 0);
        Engine.Frames(1);
        Assert.Equal(1f, data.wheelColFL.forwardFriction.stiffness, 4);
        Assert.Equal(1f, data.wheelColBR.sidewaysFriction.stiffness, 4);
    }

    [Fact]
    public void DustRisesAbove15KmhFromTheRearWheelsOrElseTheFrontOnes()
    {
        Enter();
        Transform car = Find("Car").transform, dust = Find("Dust").transform;
        ParticleSystem particles = dust.GetComponent<ParticleSystem>();
        car.position = new Vector3(0, 0.5f, 20);
        Engine.Frames(90, KeyCode.UpArrow);
        // At z 20 all four wheels are on Dirt, at 2 m/s²: 90 frames (1.8 s) reach about 13 km/h,
        // under 15, and 60 more reach about 21.6 km/h.
        Assert.Equal(0, particles.particleCount);

        Engine.Frames(60, KeyCode.UpArrow);
        Assert.True(particles.particleCount > 0);
        Assert.True(dust.position.z < car.position.z);

        // Front wheels on dirt, rear wheels still on the road.
        car.position = new Vector3(0, 0.5f, 8.7f);
        int count = particles.particleCount;
        Engine.Frames(20, KeyCode.UpArrow);
        Assert.True(particles.particleCount > count);
        Assert.True(dust.position.z > car.position.z);
    }

    [Fact]
    public void GungaCapsTheCarsMaxAngularVelocityAt2()
    {
        foreach (GameObject car in GameObject.FindGameObjectsWithTag("DrivableCars"))
        {
            // Every car with the DrivableCars tag, three here, must read 2, where a Rigidbody
            // starts at 7.
            Assert.Equal(2f, car.GetComponent<Rigidbody>().maxAngularVelocity);
        }
    }

    [Fact]
    public void EscapeShowsTheMenuAndQOnlyQuitsWhileItShows()
    {
        Engine.Frames(1, KeyCode.Q);
        Assert.False(Engine.HasQuit);
        Engine.Frames(1, KeyCode.Escape);
        Assert.True(Find("Menu").activeSelf);
        Engine.Frames(1, KeyCode.Escape);
        Assert.False(Find("Menu").activeSelf);

        Engine.Frames(1, KeyCode.Escape);
        Engine.Frames(1, KeyCode.Q);
        // After HasQuit, Engine.Frames runs no further frames.
        Assert.True(Engine.HasQuit);
    }
}
