/*
 * Handles landing-gear trigger contacts. A RunWay-tagged collider completes a pending landing by
 * calling setOnRunway, setLanding and CancleWillLanding in that order. It also marks the
 * getAirport slot picked by the runway's name. Leaving a runway clears that slot and calls
 * setExitRunway. Any collider outside a fixed list of harmless tags and names destroys the plane.
 * The names map to slots 0 to 12, so getAirport needs at least 13 entries.
 */
using UnityEngine;

public class BattlePlaneWheelCollider : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
        if(BattlePlane.instance != null) {
            if(other.tag.CompareTo("RunWay") == 0) {
                // Landing finishes only when the plane was already flagged as about to land.
                // Touching a runway without that flag just records the airport.
                if(BattlePlane.instance.isWill_landing) {
                    BattlePlane.instance.setOnRunway();
                    BattlePlane.instance.setLanding();
                    BattlePlane.instance.CancleWillLanding();
                }
                // A RunWay collider whose name is not listed sets no slot, but it still counts as
                // a runway and so does not destroy the plane.
                switch(other.name) {
                    case "maleRunway":
                        BattlePlane.instance.getAirport[0] = true;
                        break;
                    case "beijingRunway":
                        BattlePlane.instance.getAirport[1] = true;
                        break;
                    case "dubaiRunway":
                        BattlePlane.instance.getAirport[2] = true;
                        break;
                    case "atlantaRunway":
                        BattlePlane.instance.getAirport[3] = true;
                        break;
                    case "island1Runway":
                        BattlePlane.instance.getAirport[4] = true;
                        break;
                    case "munichRunway":
                        BattlePlane.instance.getAirport[5] = true;
                        break;
                    case "tokyoRunway":
                        BattlePlane.instance.getAirport[6] = true;
                        break;
                    case "londonRunway":
                        BattlePlane.instance.getAirport[7] = true;
                        break;
                    case "island2Runway":
                        BattlePlane.instance.getAirport[8] = true;
                        break;
                    case "island3Runway":
                        BattlePlane.instance.getAirport[9] = true;
                        break;
                    case "island4Runway":
                        BattlePlane.instance.getAirport[10] = true;
                        break;
                    case "island5Runway":
                        BattlePlane.instance.getAirport[11] = true;
                        break;
                    case "island6Runway":
                        BattlePlane.instance.getAirport[12] = true;
                        break;
                }
            } else if(other.transform.tag.CompareTo("Ring") != 0 && other.transform.tag.CompareTo("TargetRing") != 0 && other.transform.tag.CompareTo("Goal")!=0 && other.tag.CompareTo("Start") != 0 && other.tag.CompareTo("FlyMark") != 0 && other.tag.CompareTo("TurnMark") != 0&&other.name.CompareTo("self")!=0&&other.transform.tag.CompareTo("BonusStar") != 0) {
                BattlePlane.instance.OnPlaneDestroy();
            }
        }
    }

    void OnTriggerExit(Collider other) {
        if(BattlePlane.instance != null) {
            if(other.tag.CompareTo("RunWay") == 0) {
                // Mirrors the entry mapping, so each runway's slot is true only while the wheels
                // are inside it.
                switch(other.name) {
                    case "maleRunway":
                        BattlePlane.instance.getAirport[0] = false;
                        break;
                    case "beijingRunway":
                        BattlePlane.instance.getAirport[1] = false;
                        break;
                    case "dubaiRunway":
                        BattlePlane.instance.getAirport[2] = false;
                        break;
                    case "atlantaRunway":
                        BattlePlane.instance.getAirport[3] = false;
                        break;
                    case "island1Runway":
                        BattlePlane.instance.getAirport[4] = false;
                        break;
                    case "munichRunway":
                        BattlePlane.instance.getAirport[5] = false;
                        break;
                    case "tokyoRunway":
                        BattlePlane.instance.getAirport[6] = false;
                        break;
                    case "londonRunway":
                        BattlePlane.instance.getAirport[7] = false;
                        break;
                    case "island2Runway":
                        BattlePlane.instance.getAirport[8] = false;
                        break;
                    case "island3Runway":
                        BattlePlane.instance.getAirport[9] = false;
                        break;
                    case "island4Runway":
                        BattlePlane.instance.getAirport[10] = false;
                        break;
                    case "island5Runway":
                        BattlePlane.instance.getAirport[11] = false;
                        break;
                    case "island6Runway":
                        BattlePlane.instance.getAirport[12] = false;
                        break;
                }
                // Called on leaving any RunWay-tagged collider, including one whose name matched
                // no case.
                BattlePlane.instance.setExitRunway();
            }
        }
    }
}
