/*
 * Describes one mission: a required count per NPCType, display text and a reward number.
 */
using System.Collections.Generic;
using UnityEngine;

public class Task
{
    public Dictionary<NPCType, int> amount;
    public string Text;
    public int Reward;

    public Task()
    {
        amount=new Dictionary<NPCType, int>();
    }
    public Task(NPCType[] types,int [] count,string text,int reward)
    {
        amount = new Dictionary<NPCType, int>();
        // The loop follows count.Length, so types must be at least that long. A repeated type
        // makes Dictionary.Add throw.
        for (int i = 0; i < count.Length; i++)
        {
            amount.Add(types[i],count[i]);
        }
        Text=text;
        Reward=reward;
    }
    public Task(NPCType type, int count, string text, int reward)
    {
        amount = new Dictionary<NPCType, int>();
        amount.Add(type, count);
        Text = text;
        Reward = reward;
    }
}
