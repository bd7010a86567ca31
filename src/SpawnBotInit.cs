/*
 * Spreads spawn checks over frames: each Update visits step child spawn points in turn, wrapping
 * round, and rolls a bot type for each point within squared distance dist of the player. Spawn
 * positions are cached in Start, so the points are treated as fixed. Subclasses override
 * SetBotToSpawn with their own tables and use the current index x.
 */
using UnityEngine;

public class SpawnBotInit : MonoBehaviour
{
	public float dist;
	public int step;
	protected SpawnBot[] spawns; 
	Vector3[] vspawns;
	GameObject[] gospawns;
	Transform playertr;
	float d,timer,t;
	protected int x;
	int n;
	protected int rnd;
	 
	void Start () {
		playertr = GameObject.Find("Player").transform;
		spawns = GetComponentsInChildren <SpawnBot>();
		n = spawns.Length-1;
		vspawns = new Vector3[spawns.Length];
		for (int i=0; i<spawns.Length; i++) {
			vspawns[i] = spawns[i].transform.position;
		}
		gospawns = new GameObject[spawns.Length];
		for (int i=0; i<spawns.Length; i++) {
			gospawns[i] = spawns[i].gameObject;
		}
	}
	
	void Update () {
		for (int i=0; i< step; i++)
		{
			x++; 
			if (x>n) x=0;
			d=(vspawns[x]-playertr.position).sqrMagnitude;
			
			if (d<dist) {
				SetBotToSpawn();
			}
		}
	}

	protected virtual void SetBotToSpawn()
	{
		// Random.Range(1,240) on ints yields 1 to 239; here a roll of 19 picks a rabbit and 100
		// picks nothing, and CreateBot may still refuse.
		rnd = Random.Range(1,240);
		if (GameManager.Instance.playerInfo.LevelCurrent == 11) //Quest for fox (fat fox)
		{
			if (rnd > 20 && rnd< 26)
				spawns[x].CreateBot("BotFox", 0.4f);
		}
		else
		{
			if (rnd == 5 || rnd == 6  )
				spawns[x].CreateBot("BotBear", 0.4f);
			else
				if (rnd == 7 || rnd == 8  )
					spawns[x].CreateBot("BotFox", 0.4f);
				else
					if (rnd == 13 || rnd == 14 )
						spawns[x].CreateBot("BotDeer", 0.4f);
					else
						if (rnd == 15 || rnd == 16 )
							spawns[x].CreateBot("BotBoar", 0.4f);
						else
							if (rnd > 17 && rnd < 22 ) 
								spawns[x].CreateBot("BotRabbit", 0.4f);
		}
	}
}
