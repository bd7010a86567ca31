using UnityEngine;

public class VillageSpawnBotInit : SpawnBotInit {

    protected override void SetBotToSpawn()
    {
        rnd = Random.Range(1, 240);
		if (GameManager.Instance.playerInfo.LevelCurrent == 1) //Quest about spawned animals (e.g. pig is free)
		{
			if (rnd > 20 && rnd< 26)
				spawns[x].CreateBot("BotPig", 0.4f);
		}
		else if (GameManager.Instance.playerInfo.LevelCurrent == 6) //Quest about spawned animals (e.g. cow is free)
			if (rnd > 20 && rnd< 26 )
				spawns[x].CreateBot("BotCow", 0.4f);

        if (rnd == 5 || rnd == 6) //Human
            spawns[x].CreateBot("BotGrandMa", 0.4f);
        else if (rnd == 7 || rnd == 8) //Human
            spawns[x].CreateBot("BotGrandPa", 0.4f);
        else if (rnd == 9 || rnd == 10) //Human
            spawns[x].CreateBot("BotNerd", 0.4f);
        else if (rnd == 11 || rnd == 12) //Horse
            spawns[x].CreateBot("BotHorse", 0.4f);
        else if (rnd == 13 || rnd == 14) //Pig
            spawns[x].CreateBot("BotPig", 0.4f);
        else if (rnd == 15 || rnd == 16) //Cow
            spawns[x].CreateBot("BotCow", 0.4f);
    } 
}
