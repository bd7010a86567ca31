/*
 * A spawn point that, when asked, instantiates a named bot prefab from Resources. It does so only
 * if the player is within a squared distance band, fewer than twelve Bot-tagged objects exist, and
 * no other active bot is too close. Awake removes the marker mesh, so the point is invisible.
 */
using UnityEngine;

public class SpawnBot : MonoBehaviour
{

	PlayerController playerController;
	private Transform playerTransform;
	float d,md;
	float timer=1f;
	int max=12;
	GameObject g;
	int rnd;
	float t;
	float dhi=14400f;
	float dlow=900.0f;
	Transform trBots;

	void Awake()
	{
		trBots = GameObject.Find("_Bots").transform; 
		playerTransform = GameObject.Find("Player").transform;
		playerController = GameObject.Find("GameManager").GetComponent<PlayerController>();
		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());
	}
	
	void Start ()
	{
		playerController.animals = GameObject.FindGameObjectsWithTag("Bot");
	}


	public void CreateBot(string botName, float h)
	{
		// The height argument is overwritten, so every bot appears 0.1 above the point.
		h=0.1f;
		d=(transform.position-playerTransform.position).sqrMagnitude;

		if (d<dhi&&d>dlow) {
			playerController.animals = GameObject.FindGameObjectsWithTag("Bot");
			if (playerController.animals.Length>=0&&playerController.animals.Length<max) {
				md=9999999.0f;
				for (int i = 0; i < playerController.animals.Length; i++) {
					if (playerController.animals[i].activeSelf) {
						d=(playerController.animals[i].transform.position-transform.position).sqrMagnitude;
						// Squared distances of 0.001 or less are skipped, so a bot sitting on the
						// point itself does not count. With no other active bot, md keeps its
						// large start value and spawning goes ahead.
						if(d>1.0f/1000.0f)
							if (d<md) {
								md=d;
							}
					}
				}
				if (md>20.0f) {
					// The integer Random.Range excludes 359, giving a yaw of 0 to 358 degrees.
					// Renaming drops the (Clone) suffix from the instance's name.
					g=Instantiate(Resources.Load(botName) as GameObject,transform.position+new Vector3(0.0f,h,0.0f),Quaternion.Euler(0.0f,Random.Range(0,359),0.0f));
					g.transform.SetParent(trBots);
					g.name=botName;
				}
			}
		}
	}
}
