using UnityEngine;

public class panpam : MonoBehaviour
{
    private Animation anim;
    public string[] nameAnim;

	void Start ()
    {
        anim = GetComponent<Animation>();
	}
	
	void Update ()
    {
        // Whenever none of the four named clips is playing, a random entry of nameAnim is
        // cross-faded in; nameAnim must not be empty.
        if(!anim.IsPlaying("Idlle") && !anim.IsPlaying("Idle01") && !anim.IsPlaying("kopito") && !anim.IsPlaying("idle"))
        {
            anim.CrossFade(nameAnim[Random.Range(0, nameAnim.Length)]);
        }
	}
}
