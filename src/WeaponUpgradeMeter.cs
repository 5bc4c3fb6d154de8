/*
 * Shows up to five meter segments by enabling one Image for each power-up level. Start finds five
 * scene objects by name, then polls the shared count through Update60, which enables images
 * cumulatively: a count of 3 enables images 1 to 3. Nothing here disables an image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponUpgradeMeter : MonoBehaviour
{
    private GameObject PowerUp1, PowerUp2, PowerUp3, PowerUp4, PowerUp5;


    private Image PowerUpImage1, PowerUpImage2, PowerUpImage3, PowerUpImage4, PowerUpImage5;

    private byte weapon_upgrade_number;

    void Start()
    {
        PowerUp1 = GameObject.Find("Foreground1");
        PowerUp2 = GameObject.Find("Foreground2");
        PowerUp3 = GameObject.Find("Foreground3");
        PowerUp4 = GameObject.Find("Foreground4");
        PowerUp5 = GameObject.Find("Foreground5");

        PowerUpImage1 = PowerUp1.GetComponent<Image>();
        PowerUpImage2 = PowerUp2.GetComponent<Image>();
        PowerUpImage3 = PowerUp3.GetComponent<Image>();
        PowerUpImage4 = PowerUp4.GetComponent<Image>();
        PowerUpImage5 = PowerUp5.GetComponent<Image>();

        // Runs Update60 at once and then every 0.1 seconds, about ten times a second.
        InvokeRepeating("Update60", 0f, 0.1f);
    }

    private void Update60()
    {
        weapon_upgrade_number = PowerUpRotation.number_of_powerups;

        if (weapon_upgrade_number > 0)
        {
            PowerUpImage1.enabled = true;
        }
        if (weapon_upgrade_number > 1)
        {
            PowerUpImage2.enabled = true;
        }
        if (weapon_upgrade_number > 2)
        {
            PowerUpImage3.enabled = true;
        }
        if (weapon_upgrade_number > 3)
        {
            PowerUpImage4.enabled = true;
        }
        if (weapon_upgrade_number > 4)
        {
            PowerUpImage5.enabled = true;
        }
    }
}
