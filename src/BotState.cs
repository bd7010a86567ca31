/*
 * Behaviour states a creature moves through, from Idle to Death.
 */
using UnityEngine;

public enum BotState
{
    Idle,
    Walk,
    Run, 
    Attack,
    Death,
}
