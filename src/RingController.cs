using System.Globalization;
using UnityEngine;

/// <summary>
/// The rings of the air race (method 8). Loader puts the task's ringCount rings
/// (gameResource/Ring, a ring with its pass trigger) on the points of gameData/Path&lt;ringId&gt;,
/// each facing the next point, and a start gate over the plane's start. The ring to fly through
/// next is tagged TargetRing, the others Ring, the gate Start. CountHitRate grades a pass by how
/// near the centre the plane went: rate 1 in the centre, 0 at the trigger's edge. The last ring
/// ends the race in success, a master's result within the task's masterTime.
/// </summary>
public class RingController : MonoBehaviour {

    public static bool ispassring = false;
    public static float[] rate = new float[0];
    public static int hasGoByCount = 0;
    /// <summary>The ring to fly through next (null after the last), whose centre the plane's nose follows.</summary>
    public static Transform target;

    private GameObject[] rings = new GameObject[0];

    public void Loader()
    {
        // The path file's first line is its point count; each later line holds an "(x,y,z)" point.
        TextAsset pathData = Resources.Load("gameData/Path" + BattleSceneLoader.ringId) as TextAsset;
        string[] lines = pathData.text.Split('\n');
        int count = TaskData.battleTask[TaskData.currentBattleTask].ringCount;
        Vector3[] points = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            string[] xyz = lines[i + 1].Split('(')[1].Split(')')[0].Split(',');
            points[i] = new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
        }
        rings = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            rings[i] = Instantiate(Resources.Load("gameResource/Ring")) as GameObject;
            rings[i].transform.parent = transform;
            rings[i].transform.position = points[i];
            if (i + 1 < count)
            {
                rings[i].transform.rotation = Quaternion.LookRotation(points[i + 1] - points[i]);
            }
            else if (i > 0)
            {
                rings[i].transform.rotation = Quaternion.LookRotation(points[i] - points[i - 1]);
            }
        }
        GameObject start = Instantiate(Resources.Load("gameResource/Ring")) as GameObject;
        start.transform.parent = transform;
        start.transform.position = BattleSceneLoader.plane.transform.position;
        start.transform.rotation = BattleSceneLoader.plane.transform.rotation;
        start.tag = "Start";
        start.GetComponentInChildren<BoxCollider>().gameObject.tag = "Start";
        Reset();
    }

    /// <summary>
    /// Every ring shown again and ungraded, the first one the target.
    /// </summary>
    public void Reset()
    {
        ispassring = false;
        hasGoByCount = 0;
        rate = new float[rings.Length];
        for (int i = 0; i < rings.Length; i++)
        {
            rings[i].SetActiveRecursively(true);
            rings[i].tag = "Ring";
        }
        target = null;
        if (rings.Length > 0)
        {
            target = rings[0].transform;
            target.gameObject.tag = "TargetRing";
        }
    }

    /// <summary>
    /// Grades the pass through the target ring by the plane's distance from the ring's centre
    /// line, then makes the next ring the target; the last one ends the race.
    /// </summary>
    public void CountHitRate()
    {
        Transform ring = rings[hasGoByCount].transform;
        Vector3 offset = BattlePlane.instance.transform.position - ring.position;
        offset -= ring.forward * Vector3.Dot(offset, ring.forward);
        float radius = ring.GetComponentInChildren<BoxCollider>().size.x * 0.5f;
        rate[hasGoByCount] = Mathf.Max(0f, 1f - offset.magnitude / radius);
        hasGoByCount++;
        ispassring = true;
        if (hasGoByCount < rings.Length)
        {
            target = rings[hasGoByCount].transform;
            target.gameObject.tag = "TargetRing";
        }
        else
        {
            target = null;
            if (!GameManager.gameOver)
            {
                BattlePlane.instance.hasEnd = true;
                BattlePlane.instance.isSuccess = true;
                BattlePlane.instance.isMasterLevel = UITimeCount.hasPassedTime <= TaskData.battleTask[TaskData.currentBattleTask].masterTime;
                GameManager.instance.Complete(2f);
            }
        }
    }
}
