/*
 * Reads the keyboard once per frame into static fields, which other scripts read through the
 * getters on the static current instance set in Awake. The enter/exit and lights flags hold only
 * on the frame a key goes down, while the MPH and menu flags toggle and persist. Start hides and
 * locks the cursor.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager current = null;

    private static bool tryEnterExitCar;
    private static bool tryToggleCarLights;
    private static float inputGetAxisVertical;
    private static float inputGetAxisHorizontal;
    private static bool displayMPH;
    private static bool displayMenu;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        // Either Return or E counts as an enter/exit request.
        tryEnterExitCar = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E);
        tryToggleCarLights = Input.GetKeyDown(KeyCode.L);

        if ( Input.GetKeyDown(KeyCode.M) )
        {
            displayMPH = !displayMPH;
        }

        // GetAxis gives smoothed values from -1 to 1; vertical is read as throttle and horizontal
        // as steering.
        inputGetAxisVertical = Input.GetAxis("Vertical") ;
        inputGetAxisHorizontal = Input.GetAxis("Horizontal") ;

        if (Input.GetKeyDown(KeyCode.Escape) )
        {
            displayMenu = !displayMenu;
        }

        if (Input.GetKeyUp(KeyCode.P))
        {
        }

        // Q quits only while Escape has toggled the menu flag on.
        if(displayMenu && Input.GetKeyDown(KeyCode.Q))
        {
            Application.Quit();
        }

    }

    public bool TryEnterExitCar()
    {
        return tryEnterExitCar;
    }

    public bool TryToggleCarLights()
    {
        return tryToggleCarLights;
    }

    public float GetThrottle()
    {
        return inputGetAxisVertical;
    }

    public float GetSteering()
    {
        return inputGetAxisHorizontal;
    }

    public bool ShouldConvertToMPH()
    {
        return displayMPH;
    }

    public bool ShouldDisplayMenu()
    {
        return displayMenu;
    }
}
