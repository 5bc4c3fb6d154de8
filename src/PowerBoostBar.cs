/*
 * Draws two fill bars for the boost system, one for the current boost and one for reserves,
 * polling Controls ten times a second from Start onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerBoostBar : MonoBehaviour
{
    public Image CurrentBoostBarImage;
    public GameObject CurrentBoostBarObject;
    public GameObject BoostReservesObject;
    private Image BoostReservesImage;
    private Image Image;
    private Color32 DarkBlue;
    private Color32 LightBlue;
    public static float boost_value;
    private float ratio;
    private float ratio_boost;
    private float max_boost_reserves;
    private float max_boost_value;

    void Start ()
    {
        max_boost_value = 100f;

        max_boost_reserves = 100f;

        Image = CurrentBoostBarObject.GetComponent<Image>();

        BoostReservesImage = BoostReservesObject.GetComponent<Image>();

        InvokeRepeating("UpdateBoostBar",0f,0.1f);

        DarkBlue = new Color32(0,128,255,255);

        LightBlue = new Color32(0,255,255,255);
    }

    void UpdateBoostBar()
    {
        // Both values are scaled against a maximum of 100: a boost_reserves of 25 gives a fill of
        // 0.25, a quarter of the bar.
        ratio_boost = Controls.boost_reserves/max_boost_reserves;

        BoostReservesImage.fillAmount = ratio_boost;

        // the_boost is copied into the public static boost_value and then scaled the same way.
        boost_value = Controls.the_boost;

        ratio = boost_value/max_boost_value;

        CurrentBoostBarImage.fillAmount = ratio;

        Image.enabled = true;
    }
}
