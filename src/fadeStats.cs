/*
 * Fades an Image to transparent in about 0.9 seconds (alpha 1 / 1.1 per second), then resets it to
 * opaque white and repeats while sas is positive, using up one count per restart, so sas = N gives
 * N further flashes.
 */
using UnityEngine;
using UnityEngine.UI;
public class fadeStats : MonoBehaviour
{
    public int sas;
    private Image im;

	void Start ()
    {
        im = GetComponent<Image>();
	}
	
	void Update ()
    {
        if(im.color.a > 0f)
        {
            Color c = im.color;
            c.a -= Time.deltaTime * 1.1f;
            im.color = c;
        }
        else
        {
            if(sas > 0)
            {
                im.color = new Color(1, 1, 1, 1);
                sas--;
            }
        }
	}
}
