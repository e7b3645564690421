using UnityEngine;

/// <summary>
/// The first-play tutorial. Its steps come with the tutorial job; until then no tutorial runs.
/// </summary>
public class TurtorialManager : MonoInstance<TurtorialManager> {

    public bool isInTurtorial = false;
    public GameObject ojHand;

    public void playAnimation(Animation anim, string clip) {
    }

    public void stopAnimation(Animation anim, string clip) {
    }

    public void onButtonClick() { }
    public void onPlaneShowNext() { }
    public void onTaskPreviewStart() { }
    public void onHintEnterPassenger() { }
    public void onBattlePlaneEnter() { }
    public void onHintCollectMedal() { }
    public void onHintFighting() { }
    public void onHintFlyingLand() { }
    public void onHintForceLanding() { }
    public void onHintRescue() { }
    public void onHintTransportGoods() { }
    public void onHintFlyUp() { }
    public void onHintRadar() { }
    public void onHintBattlePlaneFlyUp() { }
    public void onHintBattleFlySuccess() { }
    public void onHintToBattlePlane() { }
}
