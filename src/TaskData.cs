using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each line of taskData is one mission, split on commas. Columns: 1 method ID, 2 level range
/// "min-max", 3 cash, 4 xp, 5 required speed, 6 airports "a-b-c" or path ID, 7 path length, 8 hit
/// rate, 9 goal count, 10 description, 12 onward mission texts, 15 onward mission rewards. Line
/// numbers are zero-based, and the text is split again on every lookup.
/// </summary>
public class TaskData : MonoBehaviour
{
	public static int[] battleDeslineNum = new int[6];

	public static int[] battlelineNum = new int[6];

	public static Vector3 battlePlaneInitPos = new Vector3(5.38f, 38.07f, -151.53f);

	public static int battleTaskNum = 6;

	public static BattleTask[] battleTask = new BattleTask[TaskData.battleTaskNum];

	public static int currentBattleTask;

	public static int currentPassengerTask;

	private static int currentLevelEnd = 17;

	private static int currentLevelStart = 1;

	public static bool isPassengerTask;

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

	public static float oil_speed = 25f;

	public static int[] passengerDeslineNum = new int[6];

	public static int[] passengerlineNum = new int[6];

	public static int passengerTaskNum = 6;

	public static PassengerTask[] passengerTask = new PassengerTask[TaskData.passengerTaskNum];

	/// <summary>
	/// Indexed by method ID - 1, so only IDs 1..10 have a title.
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

	/// <summary>
	/// Fills battleTask from battlelineNum, so getTaskLineNum must run first. Method 7 flies an
	/// airport route, 8 a ring path, and 9 and 10 random goal points. Airport numbers are 1-based.
	/// </summary>
	public static void GetBattleTask()
	{
		for (int i = 0; i < TaskData.battleTaskNum; i++)
		{
			TaskData.battleTask[i].levelID = TaskData.battlelineNum[i];
			int num = TaskData.getMethodID(TaskData.battlelineNum[i]);
			TaskData.battleTask[i].missiondes = TaskData.getMissionDes(TaskData.battlelineNum[i], 3);
			TaskData.battleTask[i].taskID = num;
			TaskData.battleTask[i].title = TaskData.taskTitle[num - 1];
			char[] separator = new char[]
			{
				'\n'
			};
			string text = TaskData.taskData.Split(separator)[TaskData.battlelineNum[i]];
			char[] separator2 = new char[]
			{
				','
			};
			string s = text.Split(separator2)[5];
			TaskData.battleTask[i].require_speed = float.Parse(s, CultureInfo.InvariantCulture);
			switch (num)
			{
			case 7:
			{
				separator2 = new char[]
				{
					','
				};
				string s2 = text.Split(separator2)[6];
				char[] separator3 = new char[]
				{
					'-'
				};
				string[] array = s2.Split(separator3);
				int num2 = array.Length;
				TaskData.battleTask[i].airports = new int[num2];
				for (int j = 0; j < num2; j++)
				{
					TaskData.battleTask[i].airports[j] = int.Parse(array[j]);
				}
				float num3 = 0f;
				// The method 7 route also counts the leg from (0, 0, 101) to the first airport.
				num3 += Vector3.Distance(new Vector3(0f, 0f, 101f), AirportAndPlaneData.airportPos[TaskData.battleTask[i].airports[0] - 1]);
				for (int k = 0; k < TaskData.battleTask[i].airports.Length - 1; k++)
				{
					Vector3 a = AirportAndPlaneData.airportPos[TaskData.battleTask[i].airports[k] - 1];
					Vector3 b = AirportAndPlaneData.airportPos[TaskData.battleTask[i].airports[k + 1] - 1];
					num3 += Vector3.Distance(a, b);
				}
				TaskData.battleTask[i].distance = (int)num3;
				// Time limit = distance / required speed, never under 25. Example: 3000 / 100 =
				// 30, but 2000 / 100 gives 25. A zero speed gives an infinite limit.
				TaskData.battleTask[i].maxTime = num3 / TaskData.battleTask[i].require_speed;
				if (TaskData.battleTask[i].maxTime < 25f)
				{
					TaskData.battleTask[i].maxTime = 25f;
				}
				break;
			}
			case 8:
			{
				separator2 = new char[]
				{
					','
				};
				string s3 = text.Split(separator2)[6];
				TaskData.battleTask[i].pathID = int.Parse(s3);
				string name = "Path" + s3;
				TextAsset textAsset = Resources.Load("gameData/" + name) as TextAsset;
				string text2 = textAsset.text;
				Resources.UnloadAsset(textAsset);
				char[] separator4 = new char[]
				{
					'\n'
				};
				// The path file's first line is a count N. Line N + 1 holds the ring count.
				string pathLine = text2.Split(separator4)[0];
				int num4 = int.Parse(pathLine);
				char[] separator5 = new char[]
				{
					'\n'
				};
				pathLine = text2.Split(separator5)[num4 + 1];
				TaskData.battleTask[i].ringCount = int.Parse(pathLine);
				separator2 = new char[]
				{
					','
				};
				string s4 = text.Split(separator2)[7];
				// Example: length 2600 at speed 100 gives 2600 / 100 * 1.3 = 33.8. The master time
				// is 90% of that, 30.42.
				TaskData.battleTask[i].maxTime = float.Parse(s4, CultureInfo.InvariantCulture) / TaskData.battleTask[i].require_speed * 1.3f;
				TaskData.battleTask[i].masterTime = TaskData.battleTask[i].maxTime * 0.9f;
				separator2 = new char[]
				{
					','
				};
				string s5 = text.Split(separator2)[8];
				TaskData.battleTask[i].hit_rate = int.Parse(s5);
				break;
			}
			}
			separator2 = new char[]
			{
				','
			};
			string text3 = text.Split(separator2)[10];
			string text4 = string.Empty;
			if (num == 7)
			{
				char[] separator6 = new char[]
				{
					'('
				};
				string[] array2 = text3.Split(separator6);
				// The first airport's name goes where the first '(' was. The text must contain a
				// '('. Anything after a second '(' is dropped.
				text4 = text4 + array2[0] + AirportAndPlaneData.airportName[TaskData.battleTask[i].airports[0] - 1] + array2[1];
			}
			else
			{
				text4 = text3;
			}
			char[] separator7 = new char[]
			{
				'+'
			};
			// Each '+' becomes a line break, and every piece, including the last, ends with "\n".
			string[] array3 = text4.Split(separator7);
			text4 = string.Empty;
			for (int l = 0; l < array3.Length; l++)
			{
				text4 = text4 + array3[l] + "\n";
			}
			TaskData.battleTask[i].description = text4;
			separator2 = new char[]
			{
				','
			};
			string s6 = text.Split(separator2)[3];
			TaskData.battleTask[i].reward_cash = int.Parse(s6);
			// Range(float, float) here gives a factor in 0.8..1.2, then the result is truncated.
			// 1000 becomes 800..1200. The master bonus is 20% of the scaled value.
			float num5 = UnityEngine.Random.Range(0.8f, 1.2f);
			TaskData.battleTask[i].reward_cash = (int)((float)TaskData.battleTask[i].reward_cash * num5);
			separator2 = new char[]
			{
				','
			};
			string s7 = text.Split(separator2)[4];
			TaskData.battleTask[i].reward_xp = int.Parse(s7);
			TaskData.battleTask[i].masterReward_cash = (int)(0.2f * (float)TaskData.battleTask[i].reward_cash);
			switch (num)
			{
			case 7:
			case 8:
				TaskData.battleTask[i].goalNum = 0;
				break;
			default:
			{
				separator2 = new char[]
				{
					','
				};
				string text5 = text.Split(separator2)[9];
				// An empty goal column leaves goalNum as it already was.
				if (text5 != null && text5.CompareTo(string.Empty) != 0)
				{
					TaskData.battleTask[i].goalNum = int.Parse(text5);
				}
				break;
			}
			}
			// Method 10 passes zero z spacing. Every other method uses 1000.
			float zSpacing = 1000f;
			float xSpacing = 5000f;
			float ySpacing = 1000f;
			switch (num)
			{
			case 9:
				zSpacing = 1000f;
				break;
			case 10:
				zSpacing = 0f;
				break;
			}
			Vector3[] array4 = RandomPointSpawner.pointSpawnInBattle(TaskData.battlePlaneInitPos, TaskData.battleTask[i].goalNum, zSpacing, xSpacing, ySpacing);
			TaskData.battleTask[i].goalsPoint = new Vector3[TaskData.battleTask[i].goalNum];
			TaskData.battleTask[i].goalsPoint = array4;
			switch (num)
			{
			case 9:
			case 10:
			{
				// Sums start → goal 1 → goal 2 and so on, in order. This needs at least one goal
				// point. The limit is that distance / speed * 1.2, never under 25.
				float num6 = 0f;
				num6 = Vector3.Distance(TaskData.battlePlaneInitPos, TaskData.battleTask[i].goalsPoint[0]);
				for (int m = 1; m < TaskData.battleTask[i].goalNum; m++)
				{
					num6 += Vector3.Distance(TaskData.battleTask[i].goalsPoint[m - 1], TaskData.battleTask[i].goalsPoint[m]);
				}
				TaskData.battleTask[i].distance = (int)num6;
				TaskData.battleTask[i].maxTime = num6 / TaskData.battleTask[i].require_speed * 1.2f;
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
		for (int i = 0; i < TaskData.levelFieldsEndLine.Length; i++)
		{
			char[] separator = new char[]
			{
				'\n'
			};
			string text = TaskData.taskData.Split(separator)[TaskData.levelFieldsEndLine[i]];
			char[] separator2 = new char[]
			{
				','
			};
			string text2 = text.Split(separator2)[2];
			char[] separator3 = new char[]
			{
				'-'
			};
			string s = text2.Split(separator3)[0];
			char[] separator4 = new char[]
			{
				'-'
			};
			string s2 = text2.Split(separator4)[1];
			int num = int.Parse(s);
			int num2 = int.Parse(s2);
			if (playerLevel >= num && playerLevel <= num2)
			{
				if (i == 0)
				{
					TaskData.currentLevelStart = 1;
				}
				else
				{
					TaskData.currentLevelStart = TaskData.levelFieldsEndLine[i - 1] + 1;
				}
				TaskData.currentLevelEnd = TaskData.levelFieldsEndLine[i];
				return;
			}
		}
	}

	public static PlayingMethod.Method getCurrentMethod(int lineNum)
	{
		char[] separator = new char[]
		{
			'\n'
		};
		string text = TaskData.taskData.Split(separator)[lineNum];
		char[] separator2 = new char[]
		{
			','
		};
		string s = text.Split(separator2)[1];
		return (PlayingMethod.Method)int.Parse(s);
	}

	public static int getMethodID(int lineNum)
	{
		char[] separator = new char[]
		{
			'\n'
		};
		string text = TaskData.taskData.Split(separator)[lineNum];
		char[] separator2 = new char[]
		{
			','
		};
		string s = text.Split(separator2)[1];
		return int.Parse(s);
	}

	/// <summary>
	/// Returns columns 12 .. 12 + num - 1 as raw text.
	/// </summary>
	public static string[] getMissionDes(int lineNum, int num)
	{
		char[] separator = new char[]
		{
			'\n'
		};
		string text = TaskData.taskData.Split(separator)[lineNum];
		char[] separator2 = new char[]
		{
			','
		};
		string[] array = new string[num];
		for (int i = 0; i < num; i++)
		{
			string text2 = text.Split(separator2)[12 + i];
			array[i] = text2;
		}
		return array;
	}

	/// <summary>
	/// Returns columns 15 .. 15 + num - 1. Each must parse as an int.
	/// </summary>
	public static int[] getMissionReward(int lineNum, int num)
	{
		char[] separator = new char[]
		{
			'\n'
		};
		string text = TaskData.taskData.Split(separator)[lineNum];
		char[] separator2 = new char[]
		{
			','
		};
		int[] array = new int[num];
		for (int i = 0; i < num; i++)
		{
			string s = text.Split(separator2)[15 + i];
			array[i] = int.Parse(s);
		}
		return array;
	}

	/// <summary>
	/// Unlike battle routes, passenger distance counts only the legs between listed airports. A
	/// single airport gives distance 0.
	/// </summary>
	public static void GetPassengerTask()
	{
		for (int i = 0; i < TaskData.passengerTaskNum; i++)
		{
			TaskData.passengerTask[i].levelID = TaskData.passengerlineNum[i];
			int num = TaskData.getMethodID(TaskData.passengerlineNum[i]);
			TaskData.passengerTask[i].missiondes = TaskData.getMissionDes(TaskData.passengerlineNum[i], 3);
			TaskData.passengerTask[i].taskID = num;
			TaskData.passengerTask[i].title = TaskData.taskTitle[num - 1];
			char[] separator = new char[]
			{
				'\n'
			};
			string text = TaskData.taskData.Split(separator)[TaskData.passengerlineNum[i]];
			char[] separator2 = new char[]
			{
				','
			};
			string s = text.Split(separator2)[6];
			char[] separator3 = new char[]
			{
				'-'
			};
			string[] array = s.Split(separator3);
			int num2 = array.Length;
			TaskData.passengerTask[i].airports = new int[num2];
			for (int j = 0; j < num2; j++)
			{
				TaskData.passengerTask[i].airports[j] = int.Parse(array[j]);
			}
			float num3 = 0f;
			for (int k = 0; k < num2 - 1; k++)
			{
				Vector3 a = AirportAndPlaneData.airportPos[TaskData.passengerTask[i].airports[k] - 1];
				Vector3 b = AirportAndPlaneData.airportPos[TaskData.passengerTask[i].airports[k + 1] - 1];
				num3 += Vector3.Distance(a, b);
			}
			TaskData.passengerTask[i].distance = (int)num3;
			separator2 = new char[]
			{
				','
			};
			string text2 = text.Split(separator2)[10];
			char[] separator4 = new char[]
			{
				'('
			};
			string[] array2 = text2.Split(separator4);
			string text3 = string.Empty;
			// Method 1 fills each '(' gap with the next airport, starting from the second. Gaps
			// past the end of the route get nothing.
			if (num == 1)
			{
				int num4 = 1;
				for (int l = 0; l < array2.Length; l++)
				{
					text3 += array2[l];
					if (num4 < TaskData.passengerTask[i].airports.Length)
					{
						text3 += AirportAndPlaneData.airportName[TaskData.passengerTask[i].airports[num4] - 1];
						num4++;
					}
				}
			}
			else if (array2.Length >= 2)
			{
				text3 = array2[0] + AirportAndPlaneData.airportName[TaskData.passengerTask[i].airports[0] - 1] + array2[1];
			}
			else
			{
				text3 = array2[0];
			}
			char[] separator5 = new char[]
			{
				'+'
			};
			array2 = text3.Split(separator5);
			text3 = string.Empty;
			for (int m = 0; m < array2.Length; m++)
			{
				text3 = text3 + array2[m] + "\n";
			}
			TaskData.passengerTask[i].description = text3;
			separator2 = new char[]
			{
				','
			};
			string s2 = text.Split(separator2)[3];
			TaskData.passengerTask[i].reward_cash = int.Parse(s2);
			float num5 = UnityEngine.Random.Range(0.8f, 1.2f);
			TaskData.passengerTask[i].reward_cash = (int)((float)TaskData.passengerTask[i].reward_cash * num5);
			separator2 = new char[]
			{
				','
			};
			string s3 = text.Split(separator2)[4];
			TaskData.passengerTask[i].reward_xp = int.Parse(s3);
			// Fuel = 25 * distance / 1000, rounded to the nearest 10. Example: 3000 gives 75, then
			// 80. 2000 gives 50, which stays 50.
			float num6 = TaskData.oil_speed * num3 / 1000f;
			TaskData.passengerTask[i].require_oil = (int)((num6 + 5f) / 10f) * 10;
			switch (num)
			{
			case 1:
			case 6:
				TaskData.passengerTask[i].goalNum = 0;
				break;
			default:
			{
				separator2 = new char[]
				{
					','
				};
				string text4 = text.Split(separator2)[9];
				if (text4 != null && text4.CompareTo(string.Empty) != 0)
				{
					TaskData.passengerTask[i].goalNum = int.Parse(text4);
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// Order matters: the band must be set before lines are drawn, and lines before tasks are
	/// filled. The end is passed + 1 because Range(int, int) excludes its maximum.
	/// </summary>
	public static void getTask(int playerLevel)
	{
		TaskData.getCurrentLevelStartEndLine(playerLevel);
		TaskData.getTaskLineNum(TaskData.currentLevelStart, TaskData.currentLevelEnd + 1, true);
		TaskData.getTaskLineNum(TaskData.currentLevelStart, TaskData.currentLevelEnd + 1, false);
		TaskData.GetPassengerTask();
		TaskData.GetBattleTask();
	}

	/// <summary>
	/// Until tutorials 2 and 6 are both passed, both lists are fixed whatever the flag. Otherwise
	/// the first num - 1 slots come from the current band. A draw is rejected if it repeats the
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
		int num = TaskData.passengerTaskNum;
		if (!isPassengerLineNum)
		{
			num = TaskData.battleTaskNum;
		}
		while (i < num - 1)
		{
			int num2 = UnityEngine.Random.Range(randomStart, randomEnd);
			int num3 = 0;
			if (PlayingMethod.previousMethod != TaskData.getCurrentMethod(num2) && (!isPassengerLineNum || TaskData.getMethodID(num2) <= 6) && (isPassengerLineNum || TaskData.getMethodID(num2) >= 7))
			{
				num3 = 0;
				while (num3 < i)
				{
					if (isPassengerLineNum)
					{
						if (num2 == TaskData.passengerlineNum[num3])
						{
							break;
						}
					}
					else if (num2 == TaskData.battlelineNum[num3])
					{
						break;
					}
					num3++;
				}
				if (num3 == i)
				{
					if (isPassengerLineNum)
					{
						TaskData.passengerlineNum[i] = num2;
					}
					else
					{
						TaskData.battlelineNum[i] = num2;
					}
					i++;
				}
			}
		}
		int num4;
		int num5;
		if (TaskData.currentLevelStart == 1)
		{
			num4 = TaskData.currentLevelStart;
			num5 = TaskData.currentLevelEnd + 1;
		}
		else
		{
			num4 = 1;
			num5 = TaskData.currentLevelStart;
		}
		i = num - 1;
		while (i < num)
		{
			int num6 = UnityEngine.Random.Range(num4, num5);
			if (PlayingMethod.previousMethod != TaskData.getCurrentMethod(num6) && (!isPassengerLineNum || TaskData.getMethodID(num6) <= 6) && (isPassengerLineNum || TaskData.getMethodID(num6) >= 7))
			{
				int num7 = 0;
				num7 = 0;
				while (num7 < i)
				{
					if (isPassengerLineNum)
					{
						if (num6 == TaskData.passengerlineNum[num7])
						{
							break;
						}
					}
					else if (num6 == TaskData.battlelineNum[num7])
					{
						break;
					}
					num7++;
				}
				if (num7 == i)
				{
					if (isPassengerLineNum)
					{
						TaskData.passengerlineNum[i] = num6;
					}
					else
					{
						TaskData.battlelineNum[i] = num6;
					}
					i++;
				}
			}
		}
	}

	/// <summary>
	/// Keeps only the text and unloads the asset. It must run before any lookup.
	/// </summary>
	public static void Init()
	{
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
		TaskData.currentPassengerTask = taskID;
	}

	/// <summary>
	/// Loads the table and picks tasks as for level 1.
	/// </summary>
	public void Start()
	{
		TaskData.Init();
		TaskData.getTask(1);
	}
}
