/*
 * Holds the UI texts and the Task shown in a mission panel. It has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionBox : MonoBehaviour 
{
    public Text task;
    public Text progress;
    public Task actual_task;
}
