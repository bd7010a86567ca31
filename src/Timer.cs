/*
 * Runs a countdown, but only in level 7. The timer text stays hidden until the DeliverObject
 * raises TaskChanged. It then ticks once per second and shows the remaining seconds. At zero it
 * raises TimeRunOut, whose handler wins the level. AddTime extends a running countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public event Action TimeRunOut;

    public DeliverObject eventToStartTimer;
    public Text timerText;
    public float seconds = 60;

    private float residualTime;

    void Start()
    {
        // Destroy is deferred, so the return is what stops the event subscriptions in other
        // levels.
        if (GameManager.Instance.playerInfo.LevelCurrent != 7)
        {
            Destroy(gameObject);
            return;
        }

        timerText.gameObject.SetActive(false);
        eventToStartTimer.TaskChanged += StartCountDown;
        TimeRunOut += OnTimeRunOut;
    }

    private void OnTimeRunOut()
    {
        PlayerController.Instance.WINWIN();
    }

    public void StartCountDown()
    {
        timerText.gameObject.SetActive(true);
        residualTime = seconds;
        timerText.text = residualTime.ToString();
        StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        // Each tick waits one scaled second, so a zero timeScale halts it, and then subtracts one;
        // e.g. 60 seconds ends after 60 ticks. A fractional start such as 2.5 goes 1.5, 0.5, -0.5,
        // and UpdateText clamps the display to 0.
        while (residualTime > 0.0)
        {
            yield return new WaitForSeconds(1.0f);
            residualTime--;
            UpdateText();
        }

        TimeRunOut();
    }

    private void UpdateText()
    {
        timerText.text = Mathf.Max(0, residualTime).ToString();
    }

    public void AddTime(float amountOfTime){
        residualTime += amountOfTime;
    }
}
