using UnityEngine;

/// <summary>
/// Stars won per task line (levelID), kept in PlayerPrefs under "taskStar{levelID}_{1..3}". Star 1
/// is for finishing; stars 2 and 3 for the task's two extra objectives. A star once won stays.
/// </summary>
public static class ThreeStarTask
{
	private static string TASK_STAR = "taskStar";

	/// <summary>
	/// The bonus star sits this far beside each goal point.
	/// </summary>
	private static Vector3 bonusStarOffset = new Vector3(300f, 100f, 0f);

	public static void SaveLevelStarState(int levelID, bool completed, bool star2, bool star3)
	{
		bool[] stars = new bool[] { completed, star2, star3 };
		for (int i = 0; i < 3; i++)
		{
			if (stars[i])
			{
				PlayerPrefs.SetInt(ThreeStarTask.TASK_STAR + levelID + "_" + (i + 1), 1);
			}
		}
	}

	public static bool ReadLevelStarState(int levelID, int starIndex)
	{
		return PlayerPrefs.GetInt(ThreeStarTask.TASK_STAR + levelID + "_" + starIndex, 0) == 1;
	}

	/// <summary>
	/// Places one bonus star (a trigger tagged "BonusStar") beside each of the first goalNum goal
	/// points.
	/// </summary>
	public static void Loader(int goalNum, Vector3[] goalPositions)
	{
		for (int i = 0; i < goalNum; i++)
		{
			GameObject star = UnityEngine.Object.Instantiate(Resources.Load("gameResource/bonusStar")) as GameObject;
			star.transform.position = goalPositions[i] + ThreeStarTask.bonusStarOffset;
		}
	}
}
