/*
 * Builds the passenger and battle task lists offered to the player from a text table that is
 * loaded once into taskData, with rows split on newlines and columns on commas. Init must run
 * first. getTask then finds the level band holding the player's level, picks six distinct row
 * numbers for each list, and fills passengerTask and battleTask from those rows. Column 1 of each
 * row is its method id: 1..6 are passenger methods and 7 and up are battle methods, and this id
 * decides how times, distances, descriptions and goals are derived. The chosen task is recorded
 * through SetCurrentPassengerTask or SetCurrentBattleTask as an index into those arrays.
 */
using System;
using System.Globalization;
using UnityEngine;

public class TaskData : MonoBehaviour
{
	public static int[] battleDeslineNum = new int[6];

	/// <summary>
	/// Row numbers chosen for the six battle slots, filled by getTaskLineNum.
	/// </summary>
	public static int[] battlelineNum = new int[6];

	/// <summary>
	/// Battle start point: goal points are spawned around it, and methods 9 and 10 measure distance
	/// from it.
	/// </summary>
	public static Vector3 battlePlaneInitPos = new Vector3(5.38f, 38.07f, -151.53f);

	public static int battleTaskNum = 6;

	public static BattleTask[] battleTask = new BattleTask[TaskData.battleTaskNum];

	public static int currentBattleTask;

	public static int currentPassengerTask;

	/// <summary>
	/// Row range of the current level band; the defaults match the first band, rows 1..17.
	/// </summary>
	private static int currentLevelEnd = 17;

	private static int currentLevelStart = 1;

	public static bool isPassengerTask;

	/// <summary>
	/// Last row of each level band. A band runs from the previous entry + 1 (or from row 1) up to
	/// its own entry, so row 0 is never drawn.
	/// </summary>
	public static int[] levelFieldsEndLine = new int[]
	{
		17,
		43,
		63,
		83,
		103,
		123,
		143,
		163,
		183
	};

	/// <summary>
	/// Oil used per 1000 units of route distance in GetPassengerTask.
	/// </summary>
	public static float oil_speed = 25f;

	public static int[] passengerDeslineNum = new int[6];

	public static int[] passengerlineNum = new int[6];

	public static int passengerTaskNum = 6;

	public static PassengerTask[] passengerTask = new PassengerTask[TaskData.passengerTaskNum];

	/// <summary>
	/// Indexed by method id − 1, so ids run from 1 to 10.
	/// </summary>
	public static string[] taskTitle = new string[]
	{
		"Flight Training",
		"Collection",
		"Recuse",
		"Flight Target",
		"Transport",
		"Emergency Landing",
		"Flight Training",
		"Air Race",
		"Collection",
		"Attack Training"
	};

	public static string taskData;

	public static TextAsset taskOriginData;

	public static void GetBattleTask()
	{
		for (int i = 0; i < TaskData.battleTaskNum; i++)
		{
			// levelID stores the table row, not a position in the list.
			TaskData.battleTask[i].levelID = TaskData.battlelineNum[i];
			int methodId = TaskData.getMethodID(TaskData.battlelineNum[i]);
			TaskData.battleTask[i].missiondes = TaskData.getMissionDes(TaskData.battlelineNum[i], 3);
			TaskData.battleTask[i].taskID = methodId;
			TaskData.battleTask[i].title = TaskData.taskTitle[methodId - 1];
			string line = TaskData.taskData.Split('\n')[TaskData.battlelineNum[i]];
			// Invariant culture keeps '.' as the decimal separator whatever the device locale.
			TaskData.battleTask[i].require_speed = float.Parse(line.Split(',')[5], CultureInfo.InvariantCulture);
			switch (methodId)
			{
			case 7:
			{
				// Column 6 holds 1-based airport ids joined by '-', for example 3-5-2 for airports
				// 3, 5 and 2.
				string airportColumn = line.Split(',')[6];
				string[] airportIds = airportColumn.Split('-');
				int airportCount = airportIds.Length;
				TaskData.battleTask[i].airports = new int[airportCount];
				for (int j = 0; j < airportCount; j++)
				{
					TaskData.battleTask[i].airports[j] = int.Parse(airportIds[j]);
				}
				float distance = 0f;
				// Route length runs from the fixed point (0, 0, 101) to the first airport, then
				// from airport to airport.
				distance += Vector3.Distance(new Vector3(0f, 0f, 101f), AirportAndPlaneData.airportPos[TaskData.battleTask[i].airports[0] - 1]);
				for (int k = 0; k < TaskData.battleTask[i].airports.Length - 1; k++)
				{
					Vector3 a = AirportAndPlaneData.airportPos[TaskData.battleTask[i].airports[k] - 1];
					Vector3 b = AirportAndPlaneData.airportPos[TaskData.battleTask[i].airports[k + 1] - 1];
					distance += Vector3.Distance(a, b);
				}
				TaskData.battleTask[i].distance = (int)distance;
				// Time limit is distance divided by required speed, with a floor of 25: 1000 units
				// at speed 50 gives 20, which is raised to 25.
				TaskData.battleTask[i].maxTime = distance / TaskData.battleTask[i].require_speed;
				if (TaskData.battleTask[i].maxTime < 25f)
				{
					TaskData.battleTask[i].maxTime = 25f;
				}
				break;
			}
			case 8:
			{
				// Column 6 is a path id. Its file gameData/Path<id> gives a point count n on the
				// first row and the ring count on row n + 1.
				string pathId = line.Split(',')[6];
				TaskData.battleTask[i].pathID = int.Parse(pathId);
				string name = "Path" + pathId;
				TextAsset textAsset = Resources.Load("gameData/" + name) as TextAsset;
				string pathText = textAsset.text;
				Resources.UnloadAsset(textAsset);
				string pathLine = pathText.Split('\n')[0];
				int pointCount = int.Parse(pathLine);
				pathLine = pathText.Split('\n')[pointCount + 1];
				TaskData.battleTask[i].ringCount = int.Parse(pathLine);
				// Column 7 divided by required speed, padded by 30%, with masterTime at 90% of
				// that: 600 at speed 20 gives 39 and 35.1.
				TaskData.battleTask[i].maxTime = float.Parse(line.Split(',')[7], CultureInfo.InvariantCulture) / TaskData.battleTask[i].require_speed * 1.3f;
				TaskData.battleTask[i].masterTime = TaskData.battleTask[i].maxTime * 0.9f;
				TaskData.battleTask[i].hit_rate = int.Parse(line.Split(',')[8]);
				break;
			}
			}
			string descriptionColumn = line.Split(',')[10];
			string description = string.Empty;
			if (methodId == 7)
			{
				// Keeps only the text before the first '(' and the text between the first and
				// second '(', with the first airport's name placed between them; the column needs
				// at least one '('.
				string[] pieces = descriptionColumn.Split('(');
				description = description + pieces[0] + AirportAndPlaneData.airportName[TaskData.battleTask[i].airports[0] - 1] + pieces[1];
			}
			else
			{
				description = descriptionColumn;
			}
			// Each '+' becomes a line break, and every piece, the last one included, ends with
			// one: A+B gives A, newline, B, newline.
			string[] descriptionLines = description.Split('+');
			description = string.Empty;
			for (int l = 0; l < descriptionLines.Length; l++)
			{
				description = description + descriptionLines[l] + "\n";
			}
			TaskData.battleTask[i].description = description;
			TaskData.battleTask[i].reward_cash = int.Parse(line.Split(',')[3]);
			// Float Random.Range includes both ends, so a base of 1000 becomes 800..1200 after
			// truncation.
			float cashFactor = UnityEngine.Random.Range(0.8f, 1.2f);
			TaskData.battleTask[i].reward_cash = (int)((float)TaskData.battleTask[i].reward_cash * cashFactor);
			TaskData.battleTask[i].reward_xp = int.Parse(line.Split(',')[4]);
			// The bonus is 20% of the cash after it has been randomized.
			TaskData.battleTask[i].masterReward_cash = (int)(0.2f * (float)TaskData.battleTask[i].reward_cash);
			switch (methodId)
			{
			case 7:
			case 8:
				TaskData.battleTask[i].goalNum = 0;
				break;
			default:
			{
				string goalColumn = line.Split(',')[9];
				// An empty goal column leaves goalNum at whatever value the slot already held.
				if (goalColumn != null && goalColumn.CompareTo(string.Empty) != 0)
				{
					TaskData.battleTask[i].goalNum = int.Parse(goalColumn);
				}
				break;
			}
			}
			float zSpacing = 1000f;
			float xSpacing = 5000f;
			float ySpacing = 1000f;
			// Method 10 uses zero z spacing; method 9 and all others keep 1000.
			switch (methodId)
			{
			case 9:
				zSpacing = 1000f;
				break;
			case 10:
				zSpacing = 0f;
				break;
			}
			Vector3[] goalPoints = RandomPointSpawner.pointSpawnInBattle(TaskData.battlePlaneInitPos, TaskData.battleTask[i].goalNum, zSpacing, xSpacing, ySpacing);
			TaskData.battleTask[i].goalsPoint = new Vector3[TaskData.battleTask[i].goalNum];
			TaskData.battleTask[i].goalsPoint = goalPoints;
			switch (methodId)
			{
			case 9:
			case 10:
			{
				float distance = 0f;
				// Distance chains the start point through the goals in order, so at least one goal
				// is needed. The limit is 20% over distance divided by speed, with the same floor
				// of 25.
				distance = Vector3.Distance(TaskData.battlePlaneInitPos, TaskData.battleTask[i].goalsPoint[0]);
				for (int m = 1; m < TaskData.battleTask[i].goalNum; m++)
				{
					distance += Vector3.Distance(TaskData.battleTask[i].goalsPoint[m - 1], TaskData.battleTask[i].goalsPoint[m]);
				}
				TaskData.battleTask[i].distance = (int)distance;
				TaskData.battleTask[i].maxTime = distance / TaskData.battleTask[i].require_speed * 1.2f;
				if (TaskData.battleTask[i].maxTime < 25f)
				{
					TaskData.battleTask[i].maxTime = 25f;
				}
				break;
			}
			}
		}
	}

	public static void getCurrentLevelStartEndLine(int playerLevel)
	{
		// Reads column 2 of each band's last row as min-max. The first band containing the level
		// wins, and if none matches the previous range is kept.
		for (int i = 0; i < TaskData.levelFieldsEndLine.Length; i++)
		{
			string line = TaskData.taskData.Split('\n')[TaskData.levelFieldsEndLine[i]];
			string levelRange = line.Split(',')[2];
			string minText = levelRange.Split('-')[0];
			string maxText = levelRange.Split('-')[1];
			int minLevel = int.Parse(minText);
			int maxLevel = int.Parse(maxText);
			if (playerLevel >= minLevel && playerLevel <= maxLevel)
			{
				if (i == 0)
				{
					TaskData.currentLevelStart = 1;
				}
				else
				{
					// For example, a match at index 1 gives rows 18..43.
					TaskData.currentLevelStart = TaskData.levelFieldsEndLine[i - 1] + 1;
				}
				TaskData.currentLevelEnd = TaskData.levelFieldsEndLine[i];
				return;
			}
		}
	}

	public static PlayingMethod.Method getCurrentMethod(int lineNum)
	{
		string line = TaskData.taskData.Split('\n')[lineNum];
		// Column 1 as the PlayingMethod enum; getMethodID returns the same column as a plain int.
		return (PlayingMethod.Method)int.Parse(line.Split(',')[1]);
	}

	public static int getMethodID(int lineNum)
	{
		string line = TaskData.taskData.Split('\n')[lineNum];
		return int.Parse(line.Split(',')[1]);
	}

	/// <summary>
	/// Returns columns 12 .. 12 + count - 1 as raw text.
	/// </summary>
	public static string[] getMissionDes(int lineNum, int count)
	{
		string line = TaskData.taskData.Split('\n')[lineNum];
		string[] missionTexts = new string[count];
		for (int i = 0; i < count; i++)
		{
			missionTexts[i] = line.Split(',')[12 + i];
		}
		return missionTexts;
	}

	/// <summary>
	/// Returns columns 15 .. 15 + count - 1. Each must parse as an int.
	/// </summary>
	public static int[] getMissionReward(int lineNum, int count)
	{
		string line = TaskData.taskData.Split('\n')[lineNum];
		int[] rewards = new int[count];
		for (int i = 0; i < count; i++)
		{
			rewards[i] = int.Parse(line.Split(',')[15 + i]);
		}
		return rewards;
	}

	public static void GetPassengerTask()
	{
		for (int i = 0; i < TaskData.passengerTaskNum; i++)
		{
			TaskData.passengerTask[i].levelID = TaskData.passengerlineNum[i];
			int methodId = TaskData.getMethodID(TaskData.passengerlineNum[i]);
			TaskData.passengerTask[i].missiondes = TaskData.getMissionDes(TaskData.passengerlineNum[i], 3);
			TaskData.passengerTask[i].taskID = methodId;
			TaskData.passengerTask[i].title = TaskData.taskTitle[methodId - 1];
			string line = TaskData.taskData.Split('\n')[TaskData.passengerlineNum[i]];
			string airportColumn = line.Split(',')[6];
			string[] airportIds = airportColumn.Split('-');
			int airportCount = airportIds.Length;
			TaskData.passengerTask[i].airports = new int[airportCount];
			for (int j = 0; j < airportCount; j++)
			{
				TaskData.passengerTask[i].airports[j] = int.Parse(airportIds[j]);
			}
			float distance = 0f;
			// Unlike battle method 7, the route starts at the first airport, with no leg from a
			// fixed point.
			for (int k = 0; k < airportCount - 1; k++)
			{
				Vector3 a = AirportAndPlaneData.airportPos[TaskData.passengerTask[i].airports[k] - 1];
				Vector3 b = AirportAndPlaneData.airportPos[TaskData.passengerTask[i].airports[k + 1] - 1];
				distance += Vector3.Distance(a, b);
			}
			TaskData.passengerTask[i].distance = (int)distance;
			string descriptionColumn = line.Split(',')[10];
			string[] pieces = descriptionColumn.Split('(');
			string description = string.Empty;
			// Method 1 fills each '(' gap with the next airport, starting from the second one.
			// Airports 3, 5, 2 with the text "Fly to (then to (" give "Fly to " + name of 5 +
			// "then to " + name of 2.
			if (methodId == 1)
			{
				int nextAirport = 1;
				for (int l = 0; l < pieces.Length; l++)
				{
					description += pieces[l];
					if (nextAirport < TaskData.passengerTask[i].airports.Length)
					{
						description += AirportAndPlaneData.airportName[TaskData.passengerTask[i].airports[nextAirport] - 1];
						nextAirport++;
					}
				}
			}
			else if (pieces.Length >= 2)
			{
				description = pieces[0] + AirportAndPlaneData.airportName[TaskData.passengerTask[i].airports[0] - 1] + pieces[1];
			}
			else
			{
				description = pieces[0];
			}
			pieces = description.Split('+');
			description = string.Empty;
			for (int m = 0; m < pieces.Length; m++)
			{
				description = description + pieces[m] + "\n";
			}
			TaskData.passengerTask[i].description = description;
			TaskData.passengerTask[i].reward_cash = int.Parse(line.Split(',')[3]);
			float cashFactor = UnityEngine.Random.Range(0.8f, 1.2f);
			TaskData.passengerTask[i].reward_cash = (int)((float)TaskData.passengerTask[i].reward_cash * cashFactor);
			TaskData.passengerTask[i].reward_xp = int.Parse(line.Split(',')[4]);
			// Oil is rounded to the nearest 10: distance 2300 gives 57.5, then (62.5 / 10)
			// truncates to 6, so 60.
			float oil = TaskData.oil_speed * distance / 1000f;
			TaskData.passengerTask[i].require_oil = (int)((oil + 5f) / 10f) * 10;
			switch (methodId)
			{
			// Methods 1 and 6 carry no goals.
			case 1:
			case 6:
				TaskData.passengerTask[i].goalNum = 0;
				break;
			default:
			{
				string goalColumn = line.Split(',')[9];
				if (goalColumn != null && goalColumn.CompareTo(string.Empty) != 0)
				{
					TaskData.passengerTask[i].goalNum = int.Parse(goalColumn);
				}
				break;
			}
			}
		}
	}

	public static void getTask(int playerLevel)
	{
		// Order matters: the band must be set before rows are drawn, and rows must be drawn before
		// the builders read them.
		TaskData.getCurrentLevelStartEndLine(playerLevel);
		// End + 1 because integer Random.Range excludes its upper bound, so the band's last row
		// can still be drawn.
		TaskData.getTaskLineNum(TaskData.currentLevelStart, TaskData.currentLevelEnd + 1, true);
		TaskData.getTaskLineNum(TaskData.currentLevelStart, TaskData.currentLevelEnd + 1, false);
		TaskData.GetPassengerTask();
		TaskData.GetBattleTask();
	}

	/// <summary>
	/// Until tutorials 2 and 6 are both passed, both lists are fixed whatever the flag. Otherwise
	/// the first taskCount - 1 slots come from the current band. A draw is rejected if it repeats the
	/// previous method, belongs to the other family (passenger 1..6, battle 7 and up), or is
	/// already chosen. The loop only ends once enough distinct lines qualify.
	/// </summary>
	public static void getTaskLineNum(int randomStart, int randomEnd, bool isPassengerLineNum)
	{
		if (!GameData.readHasPassTurtorial(2) || !GameData.readHasPassTurtorial(6))
		{
			TaskData.passengerlineNum = new int[]
			{
				4,
				5,
				6,
				1,
				2,
				3
			};
			TaskData.battlelineNum = new int[]
			{
				8,
				9,
				10,
				7,
				15,
				16
			};
			return;
		}
		int i = 0;
		int taskCount = TaskData.passengerTaskNum;
		if (!isPassengerLineNum)
		{
			taskCount = TaskData.battleTaskNum;
		}
		while (i < taskCount - 1)
		{
			int lineNum = UnityEngine.Random.Range(randomStart, randomEnd);
			int j = 0;
			if (PlayingMethod.previousMethod != TaskData.getCurrentMethod(lineNum) && (!isPassengerLineNum || TaskData.getMethodID(lineNum) <= 6) && (isPassengerLineNum || TaskData.getMethodID(lineNum) >= 7))
			{
				j = 0;
				while (j < i)
				{
					if (isPassengerLineNum)
					{
						if (lineNum == TaskData.passengerlineNum[j])
						{
							break;
						}
					}
					else if (lineNum == TaskData.battlelineNum[j])
					{
						break;
					}
					j++;
				}
				if (j == i)
				{
					if (isPassengerLineNum)
					{
						TaskData.passengerlineNum[i] = lineNum;
					}
					else
					{
						TaskData.battlelineNum[i] = lineNum;
					}
					i++;
				}
			}
		}
		int lastStart;
		int lastEnd;
		// In the first band the last slot also comes from that band; in later bands it comes from
		// all earlier rows, from 1 up to the band start − 1.
		if (TaskData.currentLevelStart == 1)
		{
			lastStart = TaskData.currentLevelStart;
			lastEnd = TaskData.currentLevelEnd + 1;
		}
		else
		{
			lastStart = 1;
			lastEnd = TaskData.currentLevelStart;
		}
		i = taskCount - 1;
		while (i < taskCount)
		{
			int lineNum = UnityEngine.Random.Range(lastStart, lastEnd);
			// Same tests as above, and the duplicate scan also covers the slots already filled
			// from the current band.
			if (PlayingMethod.previousMethod != TaskData.getCurrentMethod(lineNum) && (!isPassengerLineNum || TaskData.getMethodID(lineNum) <= 6) && (isPassengerLineNum || TaskData.getMethodID(lineNum) >= 7))
			{
				int j = 0;
				j = 0;
				while (j < i)
				{
					if (isPassengerLineNum)
					{
						if (lineNum == TaskData.passengerlineNum[j])
						{
							break;
						}
					}
					else if (lineNum == TaskData.battlelineNum[j])
					{
						break;
					}
					j++;
				}
				if (j == i)
				{
					if (isPassengerLineNum)
					{
						TaskData.passengerlineNum[i] = lineNum;
					}
					else
					{
						TaskData.battlelineNum[i] = lineNum;
					}
					i++;
				}
			}
		}
	}

	public static void Init()
	{
		// Only the text string is kept; the asset is unloaded, and unused assets and garbage are
		// collected straight after.
		TaskData.taskOriginData = (Resources.Load("gameData/taskData") as TextAsset);
		TaskData.taskData = TaskData.taskOriginData.text;
		Resources.UnloadAsset(TaskData.taskOriginData);
		TaskData.taskOriginData = null;
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public static void SetCurrentBattleTask(int taskID)
	{
		TaskData.currentBattleTask = taskID;
	}

	public static void SetCurrentPassengerTask(int taskID)
	{
		// Index into passengerTask, which SkySeaWeather.Start reads to look up taskID.
		TaskData.currentPassengerTask = taskID;
	}

	public void Start()
	{
		TaskData.Init();
		// Builds the lists for level 1 as soon as this component starts.
		TaskData.getTask(1);
	}
}
