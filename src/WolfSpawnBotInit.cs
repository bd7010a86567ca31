/*
 * Spawns a wolf when the roll is 1 to 9, which is nine of the 239 possible rolls.
 */
using UnityEngine;

public class WolfSpawnBotInit : SpawnBotInit
{

    protected override void SetBotToSpawn()
    {
        rnd = Random.Range(1, 240);

        if (rnd < 10)
            spawns[x].CreateBot("BotWolf", 0.4f);
    }
}
