/*
 * Plays and stops particle effects at given positions and, each frame, drives visuals that depend
 * on which plane singleton exists. Other scripts reach it through the static instance, which is
 * set in Awake and cleared in OnDestroy. They call play with a ParticleType and a world position,
 * which moves one scene ParticleSystem there and restarts it. With a battle plane, Update toggles
 * the on-screen speed lines; otherwise, with a passenger plane, it spawns clouds around the plane
 * at distance intervals through play.
 */
using UnityEngine;

public class FXManager : MonoBehaviour
{
    public static FXManager instance;
    /// <summary>
    /// Values 0 to TypeCount - 1 name the effects, with NULL_START and NULL_END just outside that
    /// range; stopAll depends on this numbering starting at 0 with no gaps.
    /// </summary>
    public enum ParticleType
    {
        NULL_START = -1,

			Explode				= 0,	//爆炸
		    Smoke				= 1,	//冒烟
		    Cloud				= 2,	//飘云
			BattleSmokeWhenFighting = 3, //战斗机战斗冒烟
    		ExplodeOnRocket		= 4,   //火箭爆炸
			WaterSpray = 5, //浪花
        NULL_END = TypeCount,
    }
    /// <summary>
    /// Must match the count of effect entries, because NULL_END and the loop in stopAll both use
    /// it.
    /// </summary>
    public const int TypeCount = 6;

    public ParticleSystem particleExplode;
    public ParticleSystem particleSmoke;
    public ParticleSystem particleCloud;
    public ParticleSystem particleBattleSmokeWhenFighting;
    public ParticleSystem particleWater;
    public ParticleSystem particleExplodeOnRocket;
    public Animation    waterBottom;
    public Animation    waterShu;
    /// <summary>
    /// Distance, measured as fly_speed times seconds, that the passenger plane covers between two
    /// cloud spawns.
    /// </summary>
    public float cloudDistanceInterval;//云出现的距离间隔
    public float cloudHeightToPlane;
    public float cloudDistanceToPlane;
    public float startShowCloudHeight;
    /// <summary>
    /// left and right are the two end directions, in the plane's yaw frame, between which each
    /// cloud's offset direction is picked.
    /// </summary>
    public Vector3 left;
    public Vector3 right;
    public float[] probability = new float[2];//云出现的概率，三种云出现的概率
    public float[] cloudHeight;//可能出现云的高度
    /// <summary>
    /// Half-range of the vertical jitter: a band at 100 with thickness 5 gives a height in [95,
    /// 105].
    /// </summary>
    public float cloudThickness;//云的上下波动
    private Vector3 cloudDirect;
    /// <summary>
    /// Distance since the last cloud; it is set back to zero, not reduced, when a cloud spawns, so
    /// any overshoot is dropped.
    /// </summary>
    float cloudDistanceCount = 0f;


    private int index;
    Vector3 pos;

    private float posy;
    private float heightRoll;
    private float wantedAngle;
    Quaternion wantedRotation;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Interpolates from left to right at a random fraction in [0, 1] and also stores the result in
    /// cloudDirect; the vector is not normalized, so its length depends on both ends.
    /// </summary>
    Vector3 GetCloudDirect(Vector3 left, Vector3 right)
    {
        return cloudDirect = Vector3.Lerp(left, right, Random.Range(0f,1f));
    }


    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// An unassigned system, or a type with no case here, is ignored; clouds play only while a
    /// passenger plane exists.
    /// </summary>
    public void play(ParticleType type, Vector3 pos)
    {
        switch (type)
        {
            case ParticleType.Explode:
                if (particleExplode != null)
                {
                    particleExplode.transform.position = pos;
                    particleExplode.Play();
                }
                break;
            case ParticleType.Smoke:
                if (particleSmoke != null)
                {
                    particleSmoke.transform.position = pos;
                    particleSmoke.Play();
                }
                break;
            case ParticleType.Cloud:
                if (particleCloud != null)
                {
                    if (PassengerPlane.instance != null)
                    {
                        particleCloud.transform.position = pos;
                        particleCloud.Play();
                    }
                }
                break;
            case ParticleType.BattleSmokeWhenFighting:
                if (particleBattleSmokeWhenFighting != null)
                {
                    particleBattleSmokeWhenFighting.transform.position = pos;
                    particleBattleSmokeWhenFighting.Play();
                }
                break;
			case ParticleType.ExplodeOnRocket:
				if (particleExplodeOnRocket != null)
				{
					particleExplodeOnRocket.transform.position = pos;
					particleExplodeOnRocket.Play();
				}
				break;
        }
    }

    /// <summary>
    /// Explode and Smoke always stop when assigned; clouds stop only during a passenger task, and
    /// battle smoke and rocket explosions only in BattleFighting mode.
    /// </summary>
    public void stop(ParticleType type)
    {
        switch (type)
        {
            case ParticleType.Explode:
                if (particleExplode != null)
                {
                    particleExplode.Stop();
                }
                break;
            case ParticleType.Smoke:
                if (particleSmoke != null)
                {
                    particleSmoke.Stop();
                }
                break;
            case ParticleType.Cloud:
                if (particleCloud != null)
                {
                    if (TaskData.isPassengerTask)
                    {
                        particleCloud.Stop();
                    }
                }
                break;
            case ParticleType.BattleSmokeWhenFighting:
                if (particleBattleSmokeWhenFighting != null)
                {
                    if (PlayingMethod.method == PlayingMethod.Method.BattleFighting)
                    {
                        particleBattleSmokeWhenFighting.Stop();
                    }
                }
                break;
			case ParticleType.ExplodeOnRocket:
				if (particleExplodeOnRocket != null)
				{
					if (PlayingMethod.method == PlayingMethod.Method.BattleFighting)
					{
						particleExplodeOnRocket.Stop();
					}
				}
				break;
        }
    }

    /// <summary>
    /// Casts each index to a ParticleType, so every condition in stop still applies per type.
    /// </summary>
    public void stopAll()
    {
        for (int i = 0; i < TypeCount; ++i)
        {
            stop((ParticleType)i);
        }
    }

    private void Update()
    {
        // --------------屏幕速度线---------------
        if (BattlePlane.instance != null && SpeedLine.instance != null)
        {
            // Lines show only while the battle plane is both accelerating and flying successfully;
            // each branch checks isShow first, so Show and Hide run only on a change.
            if (BattlePlane.instance.isAdd_speed && BattlePlane.instance.isFlySuccess)
            {
                // In camera view 3 the lines stay hidden even while boosting.
                if (GameManager.instance.battleCamera.switchVision != 3)
                {
                    if (!SpeedLine.instance.isShow)
                    {
                        SpeedLine.instance.Show();
                    }
                }
                else
                {
                    if (SpeedLine.instance.isShow)
                    {
                        SpeedLine.instance.Hide();
                    }
                }
            }
            else
            {
                if (SpeedLine.instance.isShow)
                {
                    SpeedLine.instance.Hide();
                }
            }
            // Runs after the toggling above, so game over hides lines that may have just been
            // shown this frame.
            if (GameManager.gameOver && SpeedLine.instance.isShow)
            {
                SpeedLine.instance.Hide();
            }
        }
        else if (PassengerPlane.instance != null)
        {
            // Example: interval 100, fly_speed 50 and deltaTime 0.02 add 1 per frame, so a cloud
            // appears every 100 frames.
            cloudDistanceCount += GameManager.deltaTime * PassengerPlane.instance.fly_speed;
            if (cloudDistanceCount >= cloudDistanceInterval)
            {
                cloudDistanceCount = 0f;
                pos = PassengerPlane.instance.transform.position;
                heightRoll = Random.Range(0f, 1f);

                // probability holds two bands and index 2 takes the rest. With {0.3, 0.5}: heightRoll ≤
                // 0.3 gives 0, below 0.8 gives 1, otherwise 2. cloudHeight therefore needs at
                // least three entries.
                index = 0;
                if (heightRoll <= probability[0])
                {
                    index = 0;
                }
                else if (heightRoll < probability[1] + probability[0])
                {
                    index = 1;
                }
                else
                {
                    index = 2;
                }

                posy = cloudHeight[index];
                posy += Random.Range(-cloudThickness, cloudThickness);
                // Only the plane's yaw is used, so the offset turns with its heading but ignores
                // pitch and roll.
                wantedAngle = PassengerPlane.instance.transform.eulerAngles.y;
                wantedRotation = Quaternion.Euler(0f, wantedAngle, 0f);
                pos += wantedRotation * GetCloudDirect(left, right) * cloudDistanceToPlane;
                // The offset's y is replaced by the banded height, so clouds sit at absolute
                // heights whatever the plane's altitude.
                pos = new Vector3(pos.x, posy, pos.z);
                play(ParticleType.Cloud, pos);
            }
        }
    }
}
