/*
 * Builds two ribbon meshes, one per wing, from m anchor transforms on the plane, and keeps n rows
 * of their past positions as a scrolling history. Loader finds the anchors and builds triangles
 * and UVs once. After that, each LateUpdate shifts every row one step back, writes the anchors'
 * current positions into row 0 and uploads the vertices. Every timeInterval seconds the next shift
 * also lifts row 2 along the plane's up axis.
 */
using UnityEngine;
using System.Collections.Generic;
public class Trail : MonoBehaviour {
    public MeshFilter trailMesh;
    public MeshFilter trailMeshLeft;
    public int m;//横向点-宽度点数，
    public int n;//纵向点-长度点数
    public float upDownDistance;
    public float timeInterval;
    public float trailShowSpeed;
    public static Trail instance;
    private Transform[] pointOnWing;
    private Transform[] pointOnWingLeft;
    private Vector2[] uvs;
    private Vector2[] uvsLeft;
    /// <summary>
    /// Vertices are stored row by row: row j holds the m wing points at indices j*m to j*m+m-1,
    /// with row 0 the newest; for m=5, n=10 the array has 50 entries.
    /// </summary>
    private Vector3[] vertex;
    private Vector3[] vertexLeft;
    private List<int> meshPointIndex = new List<int>();
    private bool isUp;
    private float timeCount;

    void Awake() {
        instance = this;
        pointOnWing = new Transform[m];
        pointOnWingLeft = new Transform[m];
        vertex = new Vector3[m * n];
        vertexLeft = new Vector3[m * n];
        uvs = new Vector2[m * n];
        uvsLeft = new Vector2[m * n];
    }

    void OnDestroy() {
        instance = null;
    }

    //将拖尾信息加入到队首
    void EnQueue(Vector3[] newPos, Vector3[] newPosLeft) {
        for (int i = 0; i < m; i++) {
            vertex[i] = newPos[i];
            vertexLeft[i] = newPosLeft[i];
        }
    }

    //将所有的队列循环移动位置，方便给第一位赋最新的值
    void DeQueue() {
        // Walks from the last row down so each row is copied before it is overwritten; the oldest
        // row is dropped, and row 0 keeps its old values until EnQueue replaces them.
        for (int i = n - 1; i > 0; i--) {
            for (int j = 0; j < m; j++) {
                vertex[i * m + j] = vertex[(i - 1) * m + j];
                vertexLeft[i * m + j] = vertexLeft[(i - 1) * m + j];
            }
        }
        if (isUp) {
            isUp = false;
            for (int j = 0; j < m; j++) {
                // Only row 2 is lifted, once per interval, so n must be at least 3; the bump then
                // travels back with later shifts.
                vertex[2 * m + j] += BattlePlane.instance.transform.up * upDownDistance;
                vertexLeft[2 * m + j] += BattlePlane.instance.transform.up * upDownDistance;
            }
        }
    }

    //增加等待时间，达到后标记拖尾上移
    void CountTime() {
        timeCount += Time.deltaTime;
        if (timeCount >= timeInterval) {
            isUp = true;
            timeCount = 0;
        }
    }

    //求网格上的点，加到队列
    void GenerateMesh() {
        if (pointOnWing[0] != null) {
            // Each cell between width points i, i+1 and rows j, j+1 becomes two triangles; for
            // m=5, n=10 that is 4*9*2 = 72 triangles.
            for (int i = 0; i < m - 1; i++) {
                for (int j = 0; j < n - 1; j++) {
                    meshPointIndex.Add(j * m + i);
                    meshPointIndex.Add(j * m + i + 1);
                    meshPointIndex.Add((j + 1) * m + i + 1);

                    meshPointIndex.Add((j + 1) * m + i + 1);
                    meshPointIndex.Add((j + 1) * m + i);
                    meshPointIndex.Add(j * m + i);
                }
            }
            // Every row starts at the anchors' current positions, so the trail begins with zero
            // length and stretches as later frames shift rows back.
            for (int j = 0; j < n; j++) {
                for (int i = 0; i < m; i++) {
                    vertex[j * m + i] = pointOnWing[i].transform.position;
                    vertexLeft[j * m + i] = pointOnWingLeft[i].transform.position;
                }
            }

            for (int i = 0; i < m; i++) {
                for (int j = 0; j < n; j++) {
                    // U runs along the trail from 0 at the newest row to 1 at the oldest (n=10,
                    // row 3 gives 3/9), and V runs across the width; the left mesh flips V to
                    // mirror the right.
                    float uvx = (float)j / (n - 1);
                    float uvy = (float)i / (m - 1);
                    uvs[j * m + i] = new Vector2(uvx, uvy);
                    uvsLeft[j * m + i] = new Vector2(uvx, 1 - uvy);
                }
            }
            trailMesh.mesh.vertices = vertex;
            trailMesh.mesh.triangles = meshPointIndex.ToArray();
            trailMesh.mesh.uv = uvs;

            trailMeshLeft.mesh.vertices = vertexLeft;
            trailMeshLeft.mesh.triangles = meshPointIndex.ToArray();
            trailMeshLeft.mesh.uv = uvsLeft;
        }
    }

    void GetPointOnWing() {
        for (int i = 0; i < m; i++) {
            pointOnWing[i] = BattlePlane.instance.transform.FindChild("trailPoint" + (i + 1));
            pointOnWingLeft[i] = BattlePlane.instance.transform.FindChild("trailPoint" + (i + 6));
        }
    }

    void LateUpdate() {
        // pointOnWing[0] stays null until Loader has found the anchors, so nothing happens before
        // that.
        if (pointOnWing[0] != null) {
            // Hides both meshes on the frame the speed drops below the threshold, or on every
            // frame once the game is over; on those frames the vertices are not updated.
            if ((BattlePlane.instance.fly_speed < trailShowSpeed && trailMesh.gameObject.active) || GameManager.gameOver) {
                trailMesh.gameObject.SetActiveRecursively(false);
                trailMeshLeft.gameObject.SetActiveRecursively(false);
                return;//飞机速度低或结束时不绘制拖尾
            }
            if (BattlePlane.instance.fly_speed >= trailShowSpeed && !trailMesh.gameObject.active) {
                trailMesh.gameObject.SetActiveRecursively(true);
                trailMeshLeft.gameObject.SetActiveRecursively(true);
            }
            UpdateVertex();
            CountTime();
        }
    }

    /// <summary>
    /// Needs BattlePlane.instance to exist; it finds the anchors and then builds the meshes that
    /// LateUpdate goes on to animate.
    /// </summary>
    public void Loader() {
        GetPointOnWing();
        GenerateMesh();
    }

    void UpdateVertex() {
        Vector3[] newPos = new Vector3[m];
        Vector3[] newPosLeft = new Vector3[m];
        for (int i = 0; i < m; i++) {
            newPos[i] = pointOnWing[i].position;
            newPosLeft[i] = pointOnWingLeft[i].position;
        }
        DeQueue();
        EnQueue(newPos, newPosLeft);
        trailMesh.sharedMesh.vertices = vertex;
        trailMesh.sharedMesh.RecalculateBounds();
        trailMeshLeft.sharedMesh.vertices = vertexLeft;
        trailMeshLeft.sharedMesh.RecalculateBounds();

    }
}
