/*
 * Drives a wild animal. It picks a species code from its object name and wanders with occasional
 * random state changes. When tagged "Animal" and aggressive, it turns on the player, plays attack
 * clips and deals damage on a cooldown. Nothing happens unless GameManager is in the Play state.
 * When health runs out it pays XP and currency, bumps task and kill counters, then lingers for a
 * death timer before destroying itself; animals too far from the player are destroyed unless iNeed
 * is set.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{

    /// <summary>
    /// Animation state codes kept in state; ChangeState maps each one to a clip per species.
    /// </summary>
    private const int AIDLE = 0;
    private const int ARUN = 1;
    private const int AWALK = 2;
    private const int AATTACK = 7;

    /// <summary>
    /// Species codes, assigned from the object name in Awake.
    /// </summary>
    private const int RAT = 1;
    private const int RABBIT = 2;
    private const int ALCATRAZ = 3;
    private const int STAG = 4;
    private const int MAGPIE = 5;
    private const int RAVEN = 6;
    private const int FOX = 7;
    private const int BOAR = 8;
    private const int WOLF = 9;
    private const int BEAR = 10;

    /// <summary>
    /// Squared horizontal distance, 120 units, beyond which an "Animal" is destroyed.
    /// </summary>
    private const int DISTTODESTROYSQR = 14400;
    /// <summary>
    /// Seconds a bot that died normally stays before being destroyed.
    /// </summary>
    private const float DEADTIMER = 8f;

    public int botType;
    public float distToFollow;
    public float distToAttack;
    public float speedAnimal;
    public float healthCurrent;
    public float healthMax;
    public bool agressive;

    /// <summary>
    /// Holds one of AIDLE, ARUN, AWALK or AATTACK; Update moves the bot only in ARUN or AWALK.
    /// </summary>
    public int state;


    public GameObject head;

    /// <summary>
    /// When set, movement runs backwards and the chase yaw is turned 180 degrees, so the bot backs
    /// off while facing away.
    /// </summary>
    public bool moveback;
    private float runSpeed;

    private float turnSpeed;
    private bool isDead;

    private Animation anim;


    bool rt;
    private GameManager gm;
    private Vector3 tv;
    private Quaternion tq;


    bool fly;
    float sqrDistToPlayer;
    float sqrDistToPlayerXZ;

    public bool iNeed;

    public NPCType type;

    private Transform trPlayer;
    private Transform trThis;
    private PlayerController plc;

    int roll;
    /// <summary>
    /// Seconds left until the next damage check; it is reset to 1.5 after each check.
    /// </summary>
    float timeAttack;

    float deadTimer;

    void Awake()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        trPlayer = gm.PL.transform;
        trThis = this.transform;
        plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        deadTimer = DEADTIMER;
        healthCurrent = healthMax;
        // Squared once here so Update can compare against sqrMagnitude without square roots; a
        // distToAttack of 2 becomes 4. Awake runs once per instance, so re-enabling does not
        // square the values again.
        distToFollow = distToFollow * distToFollow;
        distToAttack = distToAttack * distToAttack;

        // Unity names instantiated copies with a "(Clone)" suffix, so both spellings are matched;
        // any other name leaves botType at its serialized value.
        if (name == "BotRat" || name == "BotRat(Clone)") botType = RAT;
        else if (name == "BotRabbit" || name == "BotRabbit(Clone)") botType = RABBIT;
        else if (name == "BotAlcatraz" || name == "BotAlcatraz(Clone)") botType = ALCATRAZ;
        else if (name == "BotStag" || name == "BotStag(Clone)") botType = STAG;
        else if (name == "BotRaven" || name == "BotRaven(Clone)") botType = RAVEN;
        else if (name == "BotMagpie" || name == "BotMagpie(Clone)") botType = MAGPIE;
        else if (name == "BotFox" || name == "BotFox(Clone)") botType = FOX;
        else if (name == "BotBoar" || name == "BotBoar(Clone)") botType = BOAR;
		else if (name == "BotBear" || name == "BotBear(Clone)") botType = BEAR;
        else if (name == "BotWolf" || name == "BotWolf(Clone)") botType = WOLF;

        anim = GetComponent<Animation>();
        // Only these six species get a starting clip from this code.
        if (botType == STAG) anim.Play("walk");
        else if (botType == RABBIT) anim.Play("run");
        else if (botType == FOX) anim.Play("run");
        else if (botType == BOAR) anim.Play("walk");
        else if (botType == WOLF) anim.Play("walk");
        else if (botType == BEAR) anim.Play("walk");
    }

    void OnEnable()
    {
        // Re-enabling always restarts the bot in the walk state with its walk or run clip.
        state = AWALK;
        if (botType == STAG) anim.Play("walk");
        else if (botType == RABBIT) anim.Play("run");
        else if (botType == FOX) anim.Play("run");
        else if (botType == BOAR) anim.Play("walk");
        else if (botType == WOLF) anim.Play("walk");
        else if (botType == BEAR) anim.Play("walk");
    }


    /// <summary>
    /// Sets the state and plays the matching clip for the species; rat, alcatraz, magpie and raven
    /// get no clip change here, though their state still switches.
    /// </summary>
    void ChangeState(int a)
    {
        state = a;
        if (state == AIDLE)
        {
            if (botType == STAG) anim.Play("idle1");
            else if (botType == RABBIT) anim.Play("idle1");
            else if (botType == FOX) anim.Play("idle1");
            else if (botType == BOAR) anim.Play("idle");
            else if (botType == WOLF) anim.Play("idleLookAround");
            else if (botType == BEAR) anim.Play("idle4Legs");

        }

        else if (state == ARUN)
        {
            if (botType == STAG) anim.Play("run");
            else if (botType == RABBIT) anim.Play("run");
            else if (botType == FOX) anim.Play("run");
            else if (botType == BOAR) anim.Play("run");
            else if (botType == WOLF) anim.Play("run");
            else if (botType == BEAR) anim.Play("run");
        }
        else if (state == AWALK)
        {
            if (botType == STAG) anim.Play("walk");
            else if (botType == RABBIT) anim.Play("hop");
            else if (botType == FOX) anim.Play("walk");
            else if (botType == BOAR) anim.Play("walk");
            else if (botType == WOLF) anim.Play("walk");
            else if (botType == BEAR) anim.Play("walk");
        }

        else if (state == AATTACK)
        {
            if (botType == STAG) anim.Play("hornAttack2");
            else if (botType == RABBIT) anim.Play("hop");
            else if (botType == FOX) anim.Play("bite");
            else if (botType == BOAR) anim.Play("attack1");
            else if (botType == WOLF) anim.Play("standBite");
            else if (botType == BEAR) anim.Play("4LegsBiteAttack");
        }

    }


    void Update()
    {
        if (gm.gameState == GameManager.GameState.Play)
        {
            if (!isDead)
            {
                if (healthCurrent > 0)
                {
                    // Any damage makes the bot aggressive for good, unless a BotBorder trigger
                    // later lowers healthMax to the current health.
                    if (healthCurrent < healthMax)
                    { agressive = true; }

                    if (state == ARUN)
                    {
                        // Yaw advances by turnSpeed degrees per second; running moves at 5 ×
                        // runSpeed units per second and walking at 3 ×.
                        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0);
                        if (!moveback)
                        {
                            transform.position += transform.forward * runSpeed * 5f * Time.deltaTime;
                        }
                        else transform.position -= transform.forward * runSpeed * 5f * Time.deltaTime;
                    }
                    else if (state == AWALK)
                    {
                        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0);
                        if (!moveback)
                        {
                            transform.position += transform.forward * runSpeed * 3f * Time.deltaTime;
                        }
                        else transform.position -= transform.forward * runSpeed * 3f * Time.deltaTime;
                    }

                    // Every 12th frame a roll from 0 to 79 is drawn, so idle, run and walk each
                    // have a 1 in 80 chance of being forced, and 77 rolls in 80 change nothing.
                    if (Time.frameCount % 12 == 0)
                    {
                        roll = Random.Range(0, 80);
                        if (roll == 0) ChangeState(AIDLE);
                        else if (roll == 1) ChangeState(ARUN);
                        else if (roll == 2) ChangeState(AWALK);
                    }

                    if (gameObject.CompareTag("Animal"))
                    {
                        sqrDistToPlayer = (trThis.position - trPlayer.position).sqrMagnitude;
                        // The height offset is dropped for the despawn check, so only horizontal
                        // distance counts.
                        sqrDistToPlayerXZ = (new Vector3(trThis.position.x, 0, trThis.position.z) - new Vector3(trPlayer.position.x, 0, trPlayer.position.z)).sqrMagnitude;
                        if (sqrDistToPlayerXZ > DISTTODESTROYSQR && !iNeed) Destroy(gameObject);

                        if (sqrDistToPlayer < distToFollow)
                        {
                            // Animals more than 1.6 units above or below the player do not chase.
                            if ( Mathf.Abs( trThis.position.y - trPlayer.position.y ) < 1.6f && agressive )
                            {

                                runSpeed = speedAnimal;
                                // Faces the player, then keeps only the yaw so the body stays
                                // upright; with moveback the yaw is flipped.
                                transform.rotation = Quaternion.Euler(0, tq.eulerAngles.y, 0);
                                transform.rotation = Quaternion.LookRotation(gm.PL.transform.position - transform.position, Vector3.up);
                                tq = transform.rotation;

                                if (!moveback)
                                {
                                    transform.rotation = Quaternion.Euler(0, tq.eulerAngles.y, 0);
                                }
                                else
                                {
                                    transform.rotation = Quaternion.Euler(0, tq.eulerAngles.y + 180, 0);
                                }

                                // Both sides are squared, so 0.75 of the squared radius is about
                                // 0.87 of the linear one. With distToAttack 2 (stored as 4), the
                                // attack clip starts within about 1.73 units.
                                if (sqrDistToPlayer < distToAttack * 0.75f)
                                {
                                    ChangeState(AATTACK);
                                }

                                if (timeAttack <= 0f)
                                {
                                    // roll is forced to 0, so the branch below always runs once
                                    // the cooldown has expired.
                                    roll = 0;

                                    if (roll == 0)
                                    {
                                        // Range is measured from the head object rather than the
                                        // body, against the full squared attack radius.
                                        if ((head.transform.position - trPlayer.position).sqrMagnitude < distToAttack)
                                        {
                                            // Each hit costs the player 3 health and triggers the
                                            // screen flash. The sound depends on species, and rat,
                                            // rabbit and alcatraz play none.
                                            plc.healthCurrent -= 3;
                                            GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
                                            if (botType == STAG)
                                            {
                                                plc.SoundPlay("small_animal_attack");
                                            }
                                            else if (botType == MAGPIE)
                                            {
                                                plc.SoundPlay("small_animal_attack");
                                            }
                                            else if (botType == RAVEN)
                                            {
                                                plc.SoundPlay("small_animal_attack");
                                            }
                                            else if (botType == FOX)
                                            {
                                                plc.SoundPlay("small_animal_attack");
                                            }
                                            else if (botType == BOAR)
                                            {
                                                plc.SoundPlay("pig_attack");
                                            }
                                            else if (botType == WOLF)
                                            {
                                                plc.SoundPlay("wolf_attack");
                                            }
											else if( botType == BEAR)
											{
												Debug.Log("enterSOUND");
                                                plc.SoundPlay("big_animal_attack");
											}
                                            ChangeState(AATTACK);
                                        }

                                        // Beyond twice the squared attack radius, about 1.41 times
                                        // the linear one, the bot switches to running.
                                        if (sqrDistToPlayer > distToAttack * 2)
                                        {
                                            ChangeState(ARUN);
                                        }
                                    }
                                    // The 1.5-second cooldown restarts whether or not the hit
                                    // landed.
                                    timeAttack = 1.5f;
                                }
                                else
                                { timeAttack -= Time.deltaTime; }

                                // Within the attack-clip range, speed drops to a quarter;
                                // otherwise it is full speed.
                                if (sqrDistToPlayer < distToAttack * 0.75f)
                                { runSpeed = speedAnimal / 4f; }
                                else
                                { runSpeed = speedAnimal; }
                            }
                            else runSpeed = speedAnimal;
                        }
                        else runSpeed = speedAnimal;
                    }
                    else if (gameObject.CompareTag("food"))
                    {
                        sqrDistToPlayer = (trThis.position - trPlayer.position).sqrMagnitude;
                        // Food despawns using the full 3D squared distance of 9000, about 94.9
                        // units.
                        if (sqrDistToPlayer > 9000 && !iNeed) Destroy(gameObject);
                        runSpeed = speedAnimal;
                    }
                }
                else
                {
                    // Bots tagged "Comp" never die here. For the rest, isDead is set first, so the
                    // rewards below are paid on a single frame only.
                    if (!gameObject.CompareTag("Comp"))
                    {
                        isDead = true;

                        // Rewards by species are fox 35, stag 40, boar 45, wolf 50 and bear 100,
                        // added to both XP and currency. Task counters rise only when the player's
                        // task is in the correct zone, and boars add to no task counter.
                        if (botType == FOX)
                        {
                            if (plc.task_aux.correct_zone)
                            {
                                plc.currentFox++;
                            }
                            gm.playerInfo.XP += 35;
                            gm.playerInfo.xpCurrency += 35;

                            Sounder.Instance.Play("get_goins");
                            anim.Play("death");
                            plc.SoundPlay("big_animal_dei");
                        }
                        else if (botType == BOAR)
                        {
                            gm.playerInfo.XP += 45;
                            gm.playerInfo.xpCurrency += 45;

                            Sounder.Instance.Play("get_goins");
                            anim.Play("death");
                            plc.SoundPlay("smal_animal_die");
                        }
                        else if (botType == STAG)
                        {
                            if (plc.task_aux.correct_zone)
                            {
                                plc.currentDeer++;
                            }

                            gm.playerInfo.XP += 40;
                            gm.playerInfo.xpCurrency += 40;

                            Sounder.Instance.Play("get_goins");
                            anim.Play("death");
                            plc.SoundPlay("big_animal_dei");
                        }
                        else if (botType == WOLF)
                        {
                            if (plc.task_aux.correct_zone)
                            {
                                plc.currentWofs++;
                            }

                            gm.playerInfo.XP += 50;
                            gm.playerInfo.xpCurrency += 50;

                            Sounder.Instance.Play("get_goins");
                            anim.Play("death");
                            plc.SoundPlay("big_animal_dei");
                        }
						else if (botType == BEAR)
						{
							if (plc.task_aux.correct_zone)
							{
								plc.currentBear++;
							}
							
							gm.playerInfo.XP += 100;
							gm.playerInfo.xpCurrency += 100;
							Sounder.Instance.Play("get_goins");
							anim.Play("4LegsDeath");
							plc.SoundPlay("big_animal_dei");
						}
                        // The kill counter rises for every death not tagged "Comp", including
                        // species that pay no reward.
                        plc.GetComponent<MissionManager>().killCurrent++;
                    }
                }

            }
            else
            {
                // Once dead, the bot stops all behaviour and is destroyed when deadTimer drops
                // below zero, 8 seconds after a normal death.
                deadTimer -= Time.deltaTime;
                if (deadTimer < 0) Destroy(gameObject);
            }
        }
    }





    /// <summary>
    /// BotBorder turns non-food bots around and calms them; DeadForAnimal kills any bot without
    /// going through the death branch in Update.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (!gameObject.CompareTag("food"))
        {
            if (col.gameObject.CompareTag("BotBorder"))
            {
                tq = transform.rotation;
                transform.rotation = Quaternion.Euler(0, tq.eulerAngles.y + 180, 0);
                // Setting healthMax to the current health stops the damage check in Update from
                // making the bot aggressive again.
                healthMax = healthCurrent;
                agressive = false;
            }
        }

        if (col.gameObject.CompareTag("DeadForAnimal"))
        {
            // This skips the reward code, which Update only reaches while isDead is false, and the
            // bot is destroyed after 3 seconds.
            isDead = true;
            deadTimer = 3f;
        }

    }


}
