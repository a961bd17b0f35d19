using UnityEngine;

/// <summary>
/// Shows the button set for the reverse-drive-brake control: 0 reverse, 1 brake, 2 drive.
/// </summary>
public class GuiManager : MonoBehaviour
{
    public static GuiManager instance;

    public GameObject reverseButtons;
    public GameObject brakeButtons;
    public GameObject driveButtons;

    void Awake()
    {
        instance = this;
    }

    public void Setup_RDB_Buttons(int mode)
    {
        reverseButtons.SetActive(mode == 0);
        brakeButtons.SetActive(mode == 1);
        driveButtons.SetActive(mode == 2);
    }
}
