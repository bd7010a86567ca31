/*
 * Drives a flying bot with the same three phases as the ground animal: living during play, a
 * one-time death step with XP and kill counting, then a corpse timer. Two coroutines run side by
 * side, one rerolling the state and one rerolling the heading, every few seconds. Changing state
 * here only stores the value; animator triggers are not fired for movement.
 */
using UnityEngine;
using System.Collections;
using System;

public class BirdBot : Bot
{

	[SerializeField] private NPCType npcType;

	[SerializeField] private float health;
	[SerializeField] private float healthMax;
	[SerializeField] private float attackDistance;
	[SerializeField] private float turnSpeed;
	[SerializeField] private float walkSpeed;
	[SerializeField] private float runSpeed;
	[SerializeField] private bool dontDestroyIfPlayerRemote;
	[SerializeField] private float distToDestroy;
	[SerializeField] private bool agressive;  
	[SerializeField] private float distToFollow;
	[SerializeField] private float distToAttack;
	[SerializeField] private int damage;
	[SerializeField] private string soundOnDeath;
	[SerializeField] private string soundOnAttack;
	[SerializeField] private string soundOnGetHit;
	[SerializeField] private int playerXP;

	[SerializeField] private bool coward;

	private GameManager gameManager;
	private PlayerController playerController;

	private bool isDead;
	private BotState state;
	private Transform player;
	private System.Random stateRandomizer;
	private float secondsBeforeChangeState = 5f;
	private float sqrMagnitudeToPlayer;
	private float timeAttack;
	private Animator animator;
	private Vector3 currentDirection;
	private Rigidbody rb;

	private float deadTimer;

	public override float Health
	{
		get { return health; }
		set { health=value; }
	}
		
	public override bool Agressive
	{
		get { return agressive; }
		set { agressive=value; }
	}
	
	public override float HealthMax
	{
		get { return healthMax; }
	}
	
	void Awake()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		playerController = GameObject.Find("GameManager").GetComponent<PlayerController>();
		player = gameManager.playerHead;
		stateRandomizer = new System.Random();
		timeAttack = 0;
		isDead = false;
		// The Animator is taken from this object itself, not from a child.
		animator = GetComponent<Animator>();
		rb = GetComponent<Rigidbody>();
		deadTimer = 8f;
	}
	
	void Start()
	{
		// StartCoroutine runs each coroutine up to its first yield right away, so the first random
		// state roll is overwritten by Walk two lines below.
		StartCoroutine(ChangeStateRandomly());
		StartCoroutine(ChangeDirectionRandomly());
		state = BotState.Walk;
	}
	
	IEnumerator ChangeStateRandomly()
	{
		for(;;)
		{
			if ( state == BotState.Death )
			{
				break;
			}
			else
			{
				if ( Vector3.Distance(transform.position, player.position) > attackDistance)
				{
					var botStates = Enum.GetValues(typeof (BotState));
					// Only the first three values from Enum.GetValues can be drawn, and only while
					// the bird is farther than attackDistance.
					state = (BotState) botStates.GetValue(stateRandomizer.Next(3));
				}
			}
			yield return new WaitForSeconds(secondsBeforeChangeState);
		}
	}
	
	IEnumerator ChangeDirectionRandomly()
	{
		for(;;)
		{
			if ( state == BotState.Death )
			{
				break;
			}
			else
			{
				// The heading changes only while the bird is farther than distToFollow by plain
				// distance. In Idle the direction is zeroed, so the bird stays in place.
				if ( Vector3.Distance(transform.position, player.position) > distToFollow )
				{
					if ( state != BotState.Idle)
					{
						currentDirection = UnityEngine.Random.onUnitSphere;
						currentDirection.y = 0;
						transform.rotation = Quaternion.LookRotation(currentDirection);
					}
					else
					{
						currentDirection = Vector3.zero;
					}
				}
			}
			yield return new WaitForSeconds(secondsBeforeChangeState);
		}
	}
	
	/// <summary>
	/// Stores the state only; the death step is the only place that sets an animator trigger.
	/// </summary>
	private void ChangeState(BotState newBotState)
	{
		state = newBotState;
	}
	
	public override void GetHit()
	{
		if ( soundOnGetHit != null &&
		    soundOnGetHit != String.Empty)
		{
			Sounder.Instance.Play(soundOnGetHit);
		}
	}
	
	void Update()
	{
		if (gameManager.gameState == GameManager.GameState.Play && !isDead && Health>0)
		{
			if ( Health < HealthMax )
			{
				agressive = true;
			}
			
			if ( state == BotState.Run )
			{
				transform.position += currentDirection * runSpeed * Time.deltaTime;
			}
			else if ( state == BotState.Walk )
			{
				transform.position += currentDirection * walkSpeed * Time.deltaTime;
			}
			sqrMagnitudeToPlayer = (transform.position-player.position).sqrMagnitude;
			if (sqrMagnitudeToPlayer>distToDestroy && !dontDestroyIfPlayerRemote ) {
				Destroy(gameObject);
			}
			
			timeAttack-= Time.deltaTime;
			
			// The rotation is not flattened, so the bird pitches toward the player's head. A
			// coward flees only while agressive is false; once wounded it becomes aggressive and
			// chases instead.
			if (sqrMagnitudeToPlayer<distToFollow && agressive) {
				
				transform.rotation=Quaternion.LookRotation(player.position-transform.position, Vector3.up);
				currentDirection = (player.position - transform.position).normalized;
				// A squared distance under 0.75 × distToAttack switches to Attack; the cooldown
				// check below decides whether a hit lands.
				if(sqrMagnitudeToPlayer<distToAttack*0.75f)
				{
					ChangeState(BotState.Attack);
				}
				
				if (timeAttack<=0)
				{
					if (sqrMagnitudeToPlayer<distToAttack)
					{
						Sounder.Instance.Play(soundOnAttack);
						playerController.healthCurrent-=damage;
						GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
					}
					else if ( sqrMagnitudeToPlayer < distToAttack * 2)
					{
						ChangeState(BotState.Walk);
					}
					else if ( sqrMagnitudeToPlayer > distToAttack * 2)
					{
						ChangeState(BotState.Run);
					}
					
					// The cooldown is reset whether the bird hit, walked or ran.
					timeAttack=1.5f;
				}
				
			} else if (sqrMagnitudeToPlayer<distToFollow && coward) {
				
				// The bird curves away at turnSpeed degrees per second. currentDirection is left
				// unchanged, so the Run step above still adds its own movement.
				transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0);
				transform.position += transform.forward * runSpeed * Time.deltaTime;
				ChangeState(BotState.Run);
				
			}
		}
		else if(gameManager.gameState == GameManager.GameState.Play && !isDead)
		{
			isDead = true;
			ChangeState(BotState.Death);
			// Every bird corpse gets the FOOD name prefix; there is no eatableCorpse setting here.
			gameObject.name = "FOOD" + gameObject.name;
			rb.useGravity = true;
			animator.SetTrigger("Death");
			playerController.SoundPlay(soundOnDeath);
			Sounder.Instance.Play("get_goins");
			gameManager.playerInfo.XP += playerXP;
			gameManager.playerInfo.xpCurrency += playerXP;
			
			// The kill is counted only while task_aux.correct_zone is true.
			if (playerController.task_aux.correct_zone)
			{
				playerController.IncrementKilledBots(npcType);
			}
		}
		else if (isDead)
		{
			// The corpse is removed about 8 seconds after death.
			deadTimer -= Time.deltaTime;
			if ( deadTimer < 0 )
			{
				Destroy(gameObject);
			}
		}
	}
}
