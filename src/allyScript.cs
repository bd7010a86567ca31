/*
 * Drives one wolf that either wanders near its spawn point or, once isAlly is set, follows the
 * object named "Player" and attacks aggressive Bot targets. The trigger callbacks fill and clear
 * the enemy reference, and Update reads that reference each frame to choose between chasing and
 * following. In wander mode, random rolls flip the standing, turning-direction and turning-on
 * flags now and then, rather than changing them every frame. Start must run before Update, because
 * the player lookup and the spawn point are set there.
 */
using UnityEngine;

public class allyScript : MonoBehaviour
{
    /// <summary>
    /// neutralToAlly sets this when the wolf is recruited or born, which switches Update from
    /// wandering to following.
    /// </summary>
    public bool isAlly;
    public bool needFight;
    public int lvlNeed;

    public float turnSpeed;
    /// <summary>
    /// Wander flags; each one flips only when a per-frame roll lands on one of its two end values.
    /// </summary>
    bool changeRot, changeStand, changeWalkRot;

    public Animator animator;

    GameObject pl;
    GameObject enemy;

    public float damage;

    Vector3 startPos;

    /// <summary>
    /// neutralToAlly shows the breeding button only while this is false.
    /// </summary>
    public bool iFuckedWithYou;
    public bool iAmYourChild;

    public GameObject plane;

    void Start()
    {
        pl = GameObject.Find("Player");
        startPos = transform.position;
        // Random.Range on ints excludes the upper bound, so selectTurn is 0 or 1: a coin flip for
        // whether the wolf starts out walking.
        int selectTurn = Random.Range(0, 2);

        if(selectTurn == 0)
        {
            changeStand = false;
        }
        if(selectTurn == 1)
        {
            changeStand = true;
        }

        if(iAmYourChild)
        {
            // Cubs start with iFuckedWithYou set, so neutralToAlly never offers breeding with
            // them.
            iFuckedWithYou = true;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

	void Update ()
    {
        if (isAlly)
        {
            // Checking activeInHierarchy first avoids calling SetActive every frame.
            if (plane.activeInHierarchy)
                plane.SetActive(false);

            // Fighting happens only while the player is within 20 units; farther away, the else
            // branch pulls the wolf back to the player even if enemy is still set.
            if (enemy != null && Vector3.Distance(transform.position, pl.transform.position) < 20f)
            {
                if (enemy.GetComponent<Bot>() != null)
                {
                    if (enemy.GetComponent<Bot>().Agressive && enemy.GetComponent<Bot>().Health > 0f)
                    {
                        transform.LookAt(enemy.transform);
                        if (Vector3.Distance(transform.position, enemy.transform.position) > 6f)
                        {
                            animator.SetTrigger("Galloping");
                            // Chasing speed is 1.7 * 4 = 6.8 units per second, slower than the 1.7
                            // * 6 = 10.2 used when running to the player.
                            transform.position += transform.forward * 1.7f * 4f * Time.deltaTime;
                        }
                        else
                        {
                            animator.SetTrigger("Attack");
                            // Range(0, 70) yields 0..69, so damage lands on about one frame in 70
                            // while the wolf is within 6 units; damage per second therefore varies
                            // with frame rate.
                            int selectDamage = Random.Range(0, 70);

                            if (selectDamage == 0)
                                enemy.GetComponent<Bot>().Health -= damage;
                        }
                    }
                    else
                    {
                        // The target is dead or not aggressive, so it is dropped and the wolf
                        // returns to the player, stopping within 5 units.
                        enemy = null;
                        transform.rotation = Quaternion.LookRotation(pl.transform.position - transform.position, Vector3.up);

                        if (Vector3.Distance(transform.position, pl.transform.position) > 5f)
                        {
                            transform.position += transform.forward * 1.7f * 6f * Time.deltaTime;
                        }
                        else
                        {
                            animator.SetTrigger("Idle");
                        }
                    }
                }
                else
                {
                    // A target without a Bot component is dropped the same way.
                    enemy = null;
                    transform.rotation = Quaternion.LookRotation(pl.transform.position - transform.position, Vector3.up);

                    if (Vector3.Distance(transform.position, pl.transform.position) > 5f)
                    {
                        transform.position += transform.forward * 1.7f * 6f * Time.deltaTime;
                    }
                    else
                    {
                        animator.SetTrigger("Idle");
                    }
                }
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(pl.transform.position - transform.position, Vector3.up);

                // With no fight going on, the follow radius is 8 units, wider than the 5 units
                // used after dropping a target.
                if (Vector3.Distance(transform.position, pl.transform.position) > 8f)
                {
                    animator.SetTrigger("Galloping");
                    transform.position += transform.forward * 1.7f * 6f * Time.deltaTime;
                }
                else
                {
                    animator.SetTrigger("Idle");
                }
            }

        }
        else
        {
            // Range(0, 201) gives 0..200, so each end value has a 1 in 201 chance per frame: 0
            // makes the wolf stand, 200 makes it walk, and any other value keeps the current
            // state.
            int selectChance = Random.Range(0, 201);

            if (selectChance == 0)
                changeStand = false;
            if (selectChance == 200)
                changeStand = true;

            if (changeStand)
            {
                int selectChanceTurn = Random.Range(0, 201);

                if (selectChanceTurn == 0)
                    changeRot = false;
                if (selectChanceTurn == 200)
                    changeRot = true;

                int selectWalkRot = Random.Range(0, 201);

                if (selectWalkRot == 0)
                    changeWalkRot = false;
                if (selectWalkRot == 200)
                    changeWalkRot = true;

                if (changeWalkRot)
                {
                    if (changeRot)
                        transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0f);
                    else
                        transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y - turnSpeed * Time.deltaTime, 0f);
                }
                animator.SetTrigger("Run");

                // Wandering moves 1 unit per second along the facing direction.
                transform.position += transform.forward * Time.deltaTime;
                // Beyond 10 units from startPos, the wolf turns at twice turnSpeed each frame
                // until its heading brings it back, which keeps it leashed near its spawn point.
                if(Vector3.Distance(transform.position, startPos) > 10f)
                {
                    transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y - turnSpeed * 2f * Time.deltaTime, 0f);
                }
            }
            else
            {
                animator.SetTrigger("Idle");
            }
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.CompareTag("ally"))
        {
            // Pushes this body against the collision impulse so that flock members separate; this
            // needs a Rigidbody on the same object.
            GetComponent<Rigidbody>().AddForce(coll.impulse * -1f);
        }
    }

    void OnTriggerStay(Collider coll)
    {
        if (isAlly && coll.CompareTag("Bot"))
        {
            // Keeps the first Bot found in range; other bots in the trigger are ignored until this
            // one is cleared.
            if(enemy == null)
                enemy = coll.gameObject;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if(isAlly && coll.CompareTag("Bot"))
        {
            // Any Bot that leaves clears the target, even if it was not the current one.
            enemy = null;
        }
    }
}
