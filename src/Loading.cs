/*
 * Sends scene changes through a loading scene. LoadLevel stores the target in a static, unloads
 * unused assets, collects garbage and loads "5.Loading". This component's Start in that scene
 * frees memory again and loads the stored target. It also saves a leave time when focus is lost
 * and credits energy regeneration when focus returns.
 */
using UnityEngine;
using System;

/// <summary>
/// 异步加载资源，需要transform做缩放动画时必须使用gameObject.SetActiveRecursively()方法，否则报coroutine错误
/// </summary>
public class Loading : MonoBehaviour
{
    /// <summary>
    /// Static so the target name outlives the scene change; LoadLevel must set it before the
    /// loading scene's Start runs.
    /// </summary>
    static string nextLevelName;

    static readonly string LoadingLevelName = "5.Loading";



    public static void LoadLevel(string nextLevel)
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        
        nextLevelName = nextLevel;

        Application.LoadLevel(LoadingLevelName); // 异步加载会导致相应关卡的guiTexture异常
    }

    //挂起时启动计时，设置电量未满时才不影响
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            // Times are whole seconds from DateTime ticks, the same unit used when comparing on
            // return.
            GameData.leaveTime = System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            GameData.setLeaveTime(GameData.leaveTime);
            
            GameData.saveData();
        }
        else
        {
            //恢复焦点时比较当前时间与保存的时间，并累加已游戏时间时长
            long currentTime = System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            // Energy is credited only if the clock has moved past the saved leave time and energy
            // is below the cap of 10.
            if (currentTime > GameData.readLeaveTime())
            {
                if (GameData.readEnergy() < 10)
                {
                    // For example, a need time of 600 with counting started at 1000 and now at
                    // 1300 stores 300 and restarts counting at 1300. At 1700 the result is -100,
                    // so energy is set straight to 10.
                    float need_time = GameData.readEnergyNeedTime() - (currentTime - GameData.readStartCountTime());
                    if (need_time <= 0)
                    {
                        GameData.currentEnergy = 10;
                        GameData.setEnergy(GameData.currentEnergy);
                    }
                    else
                    {
                        GameData.energyNeedTime = (int)need_time;
                        GameData.setEnergyNeedTime(GameData.energyNeedTime);

                        GameData.startCountTime = currentTime;
                        GameData.setStartCountTime(GameData.startCountTime);
                    }
                    GameData.saveData();

                }
            }
        }
    }

    void Start()
    {

        Platform.hideFeatureView();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        Application.LoadLevel(nextLevelName);

    }
}
