/*
 * A Timer subclass whose most recent Awake stores it in the static instance field.
 */
using UnityEngine;


/// <summary>
/// EnergyTiming
/// 体力恢复计时类，为体力恢复时间专门设计的计时类
/// </summary>
public class EnergyTiming:Timer {
    public static EnergyTiming instance;

    void Awake() {
        instance = this;
    }
}
