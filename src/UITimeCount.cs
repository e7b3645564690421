/*
 * Keeps a shared elapsed-time counter for battle tasks and writes one label: a mm:ss:hh clock in
 * BattlePassRing, or a TASK:got/goal count in BattleCollectMedal and BattleFighting. Start and
 * Reset zero the time, while the start, continue and stop methods only switch whether Update adds
 * to it.
 */
using UnityEngine;

public class UITimeCount : MonoBehaviour
{
    /// <summary>
    /// Static, so every reader shares one value; Reset or a new Start zeroes it.
    /// </summary>
    public static float hasPassedTime;
    private bool isRunning;

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void Reset()
    {
        isRunning = false;
        hasPassedTime = 0;
        if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal ||
            PlayingMethod.method == PlayingMethod.Method.BattleFighting)
        {
            // The count label starts at 0; setTXT later writes GoalController's current count.
            GetComponent<UILabel>().text = "TASK:0/" + GoalController.goalNum;
        }
    }

    public void setTXT()
    {
        GetComponent<UILabel>().text = "TASK:" + GoalController.hasGotGoalNum + "/" + GoalController.goalNum;
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
    }

    private void Start()
    {
        hasPassedTime = 0;
        if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal ||
            PlayingMethod.method == PlayingMethod.Method.BattleFighting)
        {
            GetComponent<UILabel>().text = "TASK:0/" + GoalController.goalNum;
        }
    }

    public void TimeCountContinue()
    {
        isRunning = true;
    }

    public void TimeCountStart()
    {
        isRunning = true;
    }

    public void TimeCountStop()
    {
        isRunning = false;
    }

    private void Update()
    {
        // Time accrues only while running and while a BattlePlane exists with isControlled true.
        if (isRunning)
        {
            if (BattlePlane.instance != null)
            {
                if (BattlePlane.instance.isControlled)
                {
                    hasPassedTime += Time.deltaTime;
                }
            }
        }

        // Redrawn every fifth frame, with the same cast-first format as the task list. Example:
        // 65.25 seconds shows 01:05:25.
        if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing && ((Time.frameCount%5) == 0))
        {
            int min = (int) hasPassedTime/60;
            int second = (int) hasPassedTime%60;
            int hundredths = ((int) (hasPassedTime*100))%100;
            gameObject.GetComponent<UILabel>().text = min.ToString("00") + ":" + second.ToString("00") + ":" + hundredths.ToString("00");
        }
    }
}
