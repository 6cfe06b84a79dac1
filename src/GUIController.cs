/*
 * Shows or hides the menu each frame from InputManager and, while SimControl reports the player in
 * a car, writes its speed rounded to a whole number in km/h or mph; the two Activate methods swap
 * the walking and driving panels.
 */
using UnityEngine;
using UnityEngine.UI;

//this class switches the GUI between walking and driving, shows the menu and writes the car's speed.
public class GUIController : MonoBehaviour
{
    public GameObject OutsideCarGUI;
    public GameObject InCarGUI;
    public GameObject Menu;
    public Text SpeedText;

    public void ActivateOutsideCarGUI()
    {
        OutsideCarGUI.SetActive(true);
        InCarGUI.SetActive(false);
    }

    public void ActivateInCarGUI()
    {
        OutsideCarGUI.SetActive(false);
        InCarGUI.SetActive(true);
    }

    void Update()
    {
        Menu.SetActive(InputManager.current.ShouldDisplayMenu());

        if (SimControl.current.isInACar)
        {
            float speed = SimControl.current.GetSpeed();
            if (InputManager.current.ShouldConvertToMPH())
            {
                // 16 km/h gives 9.94, shown as 10 mph.
                SpeedText.text = Mathf.RoundToInt(speed * 0.621371f) + " mph";
            }
            else
            {
                SpeedText.text = Mathf.RoundToInt(speed) + " km/h";
            }
        }
    }
}
