/*
 * Holds per-NPCType killed and requested counts and declares progress and mission-complete events.
 * It has no methods.
 */
using UnityEngine;
using System.Collections.Generic;


public class TaskController : MonoBehaviour 
{
    Dictionary<NPCType, int> killed;
    Dictionary<NPCType, int> request_to_kill;



    public event System.Action<Dictionary<NPCType, int>> OnProgress;
    public event System.Action OnMissionComplited;
}
