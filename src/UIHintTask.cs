/*
 * A ticker shows the current passenger or battle task description on one line and scrolls it left
 * each frame. Once it passes minPos the ticker hides itself and clears isHintTask. Start joins the
 * description's lines and records the label's starting position, which reset uses to replay the
 * scroll.
 */
using UnityEngine;
using System;

public class UIHintTask : MonoBehaviour
{
    public bool isHintTask = true;
	public float descriptionMoveSpeed;
	public UILabel description;
    public float minPos;
    public static UIHintTask instance;

    private Vector3 originPos;
	
	void Awake()
	{
		instance = this;
	}

	public void descriptionMoveLeft()
	{
		// Movement is scaled by deltaTime, so the speed is in local units per second and stops
		// when time is frozen.
		float posX = description.transform.localPosition.x - Time.deltaTime * descriptionMoveSpeed;
		description.transform.localPosition = new Vector3(posX, description.transform.localPosition.y, description.transform.localPosition.z);
        // Crossing minPos ends the scroll: the flag is cleared and the ticker deactivates, which
        // also stops Update.
        if (description.transform.localPosition.x < minPos)
        {
            isHintTask = false;
            hide();
        }
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void reset()
    {
        show();
        // Shows first, then moves the label back to the position captured in Start.
        description.transform.localPosition = originPos;
    }

    public void show()
    {
        isHintTask = true;
        gameObject.SetActiveRecursively(true);
    }
	
	void Start()
	{
        isHintTask = true;
        originPos = description.transform.localPosition;
        string scrollText = string.Empty;
        string taskDescription = string.Empty; 
        if (TaskData.isPassengerTask)
        {
            taskDescription = TaskData.passengerTask[TaskData.currentPassengerTask].description;
        }
        else
        {
            taskDescription = TaskData.battleTask[TaskData.currentBattleTask].description;
        }
        // Newlines become spaces so the description scrolls as one line. For example, "Fly\nLand"
        // becomes "Fly Land ".
        string[] lines = taskDescription.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            scrollText += lines[i] + " ";
        }
        description.text = scrollText;
	}
	
	void Update()
	{
		descriptionMoveLeft();
	}
}
