using UnityEngine;

/// <summary>
/// Random goal points from UnityEngine.Random, so a seeded run repeats. pointData keeps the last
/// points given until UnLoadSceneOnPlay drops them.
/// </summary>
public static class RandomPointSpawner
{
	public static Vector3[] pointData;

	/// <summary>
	/// The battle goals start this far ahead (+z) of the battle start.
	/// </summary>
	private static float battleAheadDistance = 3000f;

	/// <summary>
	/// count points at center's height + height, each within range of center on x and z, and at
	/// least minDistance from center and from each other. Rejected draws are drawn again.
	/// </summary>
	public static Vector3[] pointSpawn(Vector3 center, int count, float height, float range, float minDistance)
	{
		Vector3[] points = new Vector3[count];
		int i = 0;
		while (i < count)
		{
			Vector3 point = new Vector3(center.x + Random.Range(-range, range), center.y + height, center.z + Random.Range(-range, range));
			bool isFar = Vector3.Distance(new Vector3(center.x, point.y, center.z), point) >= minDistance;
			for (int j = 0; j < i && isFar; j++)
			{
				isFar = Vector3.Distance(points[j], point) >= minDistance;
			}
			if (isFar)
			{
				points[i] = point;
				i++;
			}
		}
		RandomPointSpawner.pointData = points;
		return points;
	}

	/// <summary>
	/// count points in a row ahead of start: point i lies battleAheadDistance + i * zSpacing ahead,
	/// xSpacing apart across the row (centred on start.x), and 0..ySpacing above start.
	/// </summary>
	public static Vector3[] pointSpawnInBattle(Vector3 start, int count, float zSpacing, float xSpacing, float ySpacing)
	{
		Vector3[] points = new Vector3[count];
		for (int i = 0; i < count; i++)
		{
			points[i] = new Vector3(start.x + (i - (count - 1) * 0.5f) * xSpacing, start.y + Random.Range(0f, ySpacing), start.z + RandomPointSpawner.battleAheadDistance + i * zSpacing);
		}
		RandomPointSpawner.pointData = points;
		return points;
	}
}
