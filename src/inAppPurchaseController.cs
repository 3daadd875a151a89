/*
 * Picks one of three player skin objects in Awake from gameplay.count. It activates that skin,
 * hides the other two, points both joystick axis transforms and the VehicleCamera target at it,
 * and shows its button set. The chosen object is stored for getCurrentChoice. Because Awake runs
 * before any Start in the scene, objects present at load can read the choice from their own Start.
 */
using UnityEngine;
//In App purchase allows user to purchase your skin. If the player purchases the skin then it would make it his/her current player(player is bought to enhance players joy)
public class inAppPurchaseController : MonoBehaviour {

    public GameObject FirstChoice;
    public GameObject SecondChoice;
    public GameObject ThirdChoice;
    public GameObject PlayerCam;
    public GameObject buttonsForFC;
    public GameObject buttonsForSC;
    public GameObject buttonsForTC;
    public EasyJoystick m_Joystick;

    GameObject CurrentChoice;
    private void Awake()
    {
        // gameplay.count selects the skin: 0, 1 and 2 pick the first, second and third object.
        // Both joystick axis transforms get the active skin.
        if (gameplay.count == 0)
        {
            FirstChoice.SetActive(true);    //if player has the first skin then it acivate the first skin and deactivates all other skins
            CurrentChoice = FirstChoice;
            m_Joystick.XAxisTransform = FirstChoice.transform;
            m_Joystick.YAxisTransform = FirstChoice.transform;
            SecondChoice.SetActive(false);
            ThirdChoice.SetActive(false);
            PlayerCam.GetComponent<Utiltiy.VehicleCamera>().target = FirstChoice.transform;
            buttonsForFC.SetActive(true);
        }
        else if (gameplay.count == 1)
        {
            SecondChoice.SetActive(true);
            CurrentChoice = SecondChoice;
            m_Joystick.XAxisTransform = SecondChoice.transform;
            m_Joystick.YAxisTransform = SecondChoice.transform;
            FirstChoice.SetActive(false);
            ThirdChoice.SetActive(false);
            PlayerCam.GetComponent<Utiltiy.VehicleCamera>().target = SecondChoice.transform;
            buttonsForSC.SetActive(true);
        }
        else if (gameplay.count == 2)
        {
            ThirdChoice.SetActive(true);
            CurrentChoice = ThirdChoice;
            m_Joystick.XAxisTransform = ThirdChoice.transform;
            m_Joystick.YAxisTransform = ThirdChoice.transform;
            FirstChoice.SetActive(false);
            SecondChoice.SetActive(false);
            PlayerCam.GetComponent<Utiltiy.VehicleCamera>().target = ThirdChoice.transform;
            buttonsForTC.SetActive(true);
        }
        else
        {
            // Any other count falls back to the first skin, but unlike the 0 branch it leaves the
            // VehicleCamera target as it was.
            FirstChoice.SetActive(true);
            CurrentChoice = FirstChoice;
            m_Joystick.XAxisTransform = FirstChoice.transform;
            m_Joystick.YAxisTransform = FirstChoice.transform;
            SecondChoice.SetActive(false);
            ThirdChoice.SetActive(false);
            buttonsForFC.SetActive(true);
        }
    }
    /// <summary>
    /// CurrentChoice is set in every Awake branch, so after Awake this returns the active skin
    /// object.
    /// </summary>
    public GameObject getCurrentChoice()
    {
        return CurrentChoice;
    }
}
