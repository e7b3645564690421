using UnityEngine;

/// <summary>
/// Player level table from gameData/playerLevel. Line N is level N (line 0 a header), split on
/// commas: 0 level, 1 exp needed to reach the next level, 2 title ("" keeps the old one), 3 icon
/// 1..18 (0 keeps the old one). GameData.exp counts the exp gained since the last level-up.
/// </summary>
public static class PlayerLevel
{
	private const int maxLevel = 30;

	private static string playerLevelData;

	public static void Init()
	{
		TextAsset textAsset = Resources.Load("gameData/playerLevel") as TextAsset;
		PlayerLevel.playerLevelData = textAsset.text;
		Resources.UnloadAsset(textAsset);
	}

	private static string getColumn(int level, int column)
	{
		return PlayerLevel.playerLevelData.Split('\n')[level].Split(',')[column];
	}

	private static int GetLevelUpExp(int level)
	{
		return int.Parse(PlayerLevel.getColumn(level, 1));
	}

	/// <summary>
	/// The top level never levels up; UIComplete caps its exp at 189999 instead.
	/// </summary>
	public static bool IsLevelUp(int level)
	{
		return level < PlayerLevel.maxLevel && GameData.exp >= PlayerLevel.GetLevelUpExp(level);
	}

	/// <summary>
	/// Called with the level just reached: the exp the previous level needed is taken off.
	/// </summary>
	public static void ResetExpAfterLevelUp(int level)
	{
		GameData.setExperence(GameData.exp - PlayerLevel.GetLevelUpExp(level - 1));
	}

	public static float GetLevelUpRate(int level)
	{
		float rate = (float)GameData.exp / (float)PlayerLevel.GetLevelUpExp(level);
		return rate > 1f ? 1f : rate;
	}

	public static string GetPlayerTitle(int level)
	{
		return PlayerLevel.getColumn(level, 2);
	}

	public static int GetPlayerIcon(int level)
	{
		return int.Parse(PlayerLevel.getColumn(level, 3));
	}
}
