/*
 * Shows the static Controls.health in a filled Image and a text label, refreshing on a 0.1 second
 * timer instead of every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HealthBar : MonoBehaviour
{
    public Image CurrentHealthBarImage;
    public GameObject CurrentHealthBarObject;
    public GameObject HealthBarMaskObject;
    public GameObject HealthTextObject;
    Image BackgroundImage;
    Image Image;
    Image HealthBarMaskImage;
    Text HealthText;
    Color32 Red;
    Color32 Orange;
    Color32 Yellow;
    Color32 Green_Yellow;
    Color32 Green;
    private float max_health_value = 100f;
    private float max_scale_x = 1f;
    float ratio;
    float anti_ratio;
    float health_value;
    float scale_x;
    float min_health_value;
    float min_scale_x;

    void Start()
    {
        Image = CurrentHealthBarObject.GetComponent<Image>();
        BackgroundImage = GetComponent<Image>();
        // Runs the first refresh at once and then repeats it every 0.1 seconds.
        InvokeRepeating("UpdateHealthBar", 0f, 0.1f);
        Red = new Color32(255, 0, 0, 255);
        Orange = new Color32(255, 128, 0, 255);
        Yellow = new Color32(255, 255, 0, 255);
        Green_Yellow = new Color32(128, 255, 0, 255);
        Green = new Color32(0, 255, 0, 255);
    }

    void UpdateHealthBar()
    {
        health_value = Controls.health;
        // Negative health is shown as zero, and anti_ratio then becomes infinity without an
        // exception.
        if (health_value < 0)
        {
            health_value = 0;
        }
        // Values above 100 are capped, so the bar never overfills.
        if (health_value > max_health_value)
        {
            health_value = max_health_value;
        }
        // fillAmount takes a fraction from 0 to 1. Health 75 gives 0.75, a three-quarter bar, and
        // health 0 gives an empty bar.
        ratio = health_value / max_health_value;
        anti_ratio = max_health_value / health_value;
        CurrentHealthBarImage.fillAmount = ratio;
        // The label shows the clamped value, so a health of 120 still reads as 100.
        HealthTextObject.GetComponent<Text>().text = "HEALTH: " + health_value;
        return;
    }
}
