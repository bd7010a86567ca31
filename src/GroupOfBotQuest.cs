/*
 * Each frame, moves a task marker onto whichever bot in the group is closest to the player.
 * Entries that are null are skipped, and if every slot is empty the marker stays where it was.
 */
using UnityEngine;

public class GroupOfBotQuest : MonoBehaviour
{


    public Transform[] groupOfBots;

    public TaskAuxScript task;

    private float[] distancesToPlayer;
    private int numberOfClosestBot;

    void Start()
    {
        // Sized once from the group, so the index of each distance matches the index of its bot;
        // the group must not be resized after Start.
        distancesToPlayer = new float[groupOfBots.Length];
    }

    void Update()
    {
        if (groupOfBots == null)
        {
            return;
        }

        // A value of -1 means no live bot has been seen yet. The first non-null bot seeds the
        // minimum, and later bots replace it only when strictly closer, so ties go to the lower
        // index.
        numberOfClosestBot = -1;
        for (int i = 0; i < groupOfBots.Length; i++)
        {
            // Unity's overloaded == also reports destroyed objects as null, so killed bots drop
            // out of the search.
            if (groupOfBots[i] == null)
            {
                continue;
            }
            distancesToPlayer[i] = DistanceToPlayer(groupOfBots[i]);

            if (numberOfClosestBot == -1)
            {
                numberOfClosestBot = i;
            }

            else if (distancesToPlayer[i] < distancesToPlayer[numberOfClosestBot])
            {
                numberOfClosestBot = i;
            }
        }

        if (numberOfClosestBot == -1)
        {
            return;
        }

        task.gameObject.transform.position = groupOfBots[numberOfClosestBot].transform.position;
    }

    private float DistanceToPlayer(Transform bot)
    {
        return Vector3.Distance(bot.position, PlayerController.Instance.player.transform.position);
    }
}
