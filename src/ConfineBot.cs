/*
 * Holds a bot near its spawn point unless the player is close, keeps a task marker on a target
 * each frame, and triggers the level win once when the bot's health falls to zero or below. In any
 * level other than levelNumber the whole object removes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ConfineBot : MonoBehaviour
{

    public int levelNumber;
    Vector3 initialPosition;
    public TaskAuxScript task;
    public Transform target;
    private Bot bot;
    public float canMoveWhenPlayerCloserThan = 100f;

    void Start()
    {
        // Objects whose levelNumber differs from the current level are deactivated and destroyed,
        // but Destroy is deferred to the end of the frame, so the lines below still run once.
        if (GameManager.Instance.playerInfo.LevelCurrent != levelNumber)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
        bot = gameObject.GetComponent<Bot>();
        initialPosition = gameObject.transform.position;
    }


    void Update()
    {
        // The distance is measured from the bot's current position, so the bot snaps back to spawn
        // whenever the player is at or beyond the radius; e.g. with radius 100 and the player 120
        // away, the position resets every frame.
        if (!PlayerIsNear(canMoveWhenPlayerCloserThan))
        {
            gameObject.transform.position = initialPosition;
        }
        task.gameObject.transform.position = target.position;

        if (bot != null && bot.Health <= 0.0)
        {
            // Clearing the reference makes the win call fire only once, even though health stays
            // at or below zero.
            bot = null;
            PlayerController.Instance.WINWIN();
        }
    }

    private bool PlayerIsNear(float radius)
    {
        if (Vector3.Distance(transform.position, PlayerController.Instance.player.transform.position) < radius)
        return true;
        else return false;
    }
}
