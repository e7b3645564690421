/*
 * Destroys the plane when a wing trigger touches any collider outside a fixed set of harmless tags
 * (rings, target rings, goals, start, turn and fly marks, bonus stars) or one named "self".
 */
using UnityEngine;
using System;

public class BattlePlaneWingCollider : MonoBehaviour {

    //event call when this collider trigger other collider.
    void OnTriggerEnter(Collider other) {
        // Nothing happens when no plane instance exists.
        if(BattlePlane.instance != null&&//if bullet crashed will also trigger Destory()!!
                other.transform.tag.CompareTo("Ring") != 0 &&
                other.transform.tag.CompareTo("TargetRing") != 0 &&
                other.transform.tag.CompareTo("Goal") != 0 &&
                other.tag.CompareTo("Start") != 0 &&
                other.transform.tag.CompareTo("TurnMark") != 0 &&
                other.transform.tag.CompareTo("FlyMark") != 0 &&
                other.name.CompareTo("self") != 0 &&
                other.transform.tag.CompareTo("BonusStar") != 0) {
            BattlePlane.instance.OnPlaneDestroy();
        }
    }
}
