/*
 * A floating score popup shows the static points value when it starts, then rises 3 units per
 * second and flashes its text colours until it destroys itself.
 */
using UnityEngine;
using System.Collections;

public class PointsScript : MonoBehaviour
{
    public static int points;
    private float timer;
    public GameObject TextObject;
    private TextMesh Text;
    private bool is_flashing;
    private byte vertical_speed = 3;

    void Start()
    {
        Text = TextObject.GetComponent<TextMesh>();

        timer = 1;

        Text.text = "" + points;
    }

    void Update ()
    {
        transform.Translate(Vector2.up * vertical_speed * Time.deltaTime);

        timer -= Time.deltaTime;

        // timer starts at 1, so the popup lives about one second. Destroying it also stops
        // FlashColours partway through, since 10 passes of 0.15 s would need 1.5 s.
        if (timer<0)
        {
            Destroy (gameObject);
        }

        if (!is_flashing)
        {
            StartCoroutine(FlashColours());

            is_flashing = true;
        }
    }
    
    IEnumerator FlashColours()
    {
        for(byte i = 0; i<10;i++)
        {
            yield return new WaitForSeconds(0.05f);
            
            Text.color = new Color(0f, 255f, 0f);
            
            yield return new WaitForSeconds(0.05f);
            
            Text.color = new Color(255f, 0f, 0f);
            
            yield return new WaitForSeconds(0.05f);
            
            Text.color = new Color(255f, 255f, 255f);   
        }
    }
}
