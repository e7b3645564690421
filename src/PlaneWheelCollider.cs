/*
 * Trigger handler on the passenger plane's wheels that reports ground contact to
 * PassengerPlane.instance and does nothing when that instance is null. Touching a collider tagged
 * RunWay runs the landing steps when the plane is not yet on a runway or is still in will-landing,
 * and flags the getAirport slot that matches the runway's name. Leaving a runway-tagged collider
 * clears that slot and calls setExitRunway. Touching any collider with a tag other than RunWay,
 * Goal, CurrentGoal or BonusStar destroys the plane.
 */
using System;
using UnityEngine;

public class PlaneWheelCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (PassengerPlane.instance != null)
        {
            // CompareTo returning 0 is treated as a match with the RunWay tag.
            if (other.tag.CompareTo("RunWay") == 0)
            {
                // The four landing calls run in this order on first contact, or again while
                // will-landing is set. Touching another runway while already on one skips them.
                if (!PassengerPlane.instance.isOnRunway || PassengerPlane.instance.isWill_landing)
                {
                    PassengerPlane.instance.setOnRunway();
                    PassengerPlane.instance.setLanding();
                    PassengerPlane.instance.CancleWillLanding();
                    PassengerPlane.instance.setLandingMomment();
                }
                // Each runway name maps to a fixed getAirport index from 0 to 12. A runway-tagged
                // collider with an unlisted name still triggers landing but flags no airport.
                switch (other.name)
                {
                    case "maleRunway":
                        PassengerPlane.instance.getAirport[0] = true;
                        break;
                    case "beijingRunway":
                        PassengerPlane.instance.getAirport[1] = true;
                        break;
                    case "dubaiRunway":
                        PassengerPlane.instance.getAirport[2] = true;
                        break;
                    case "atlantaRunway":
                        PassengerPlane.instance.getAirport[3] = true;
                        break;
                    case "island1Runway":
                        PassengerPlane.instance.getAirport[4] = true;
                        break;
                    case "munichRunway":
                        PassengerPlane.instance.getAirport[5] = true;
                        break;
                    case "tokyoRunway":
                        PassengerPlane.instance.getAirport[6] = true;
                        break;
                    case "londonRunway":
                        PassengerPlane.instance.getAirport[7] = true;
                        break;
                    case "island2Runway":
                        PassengerPlane.instance.getAirport[8] = true;
                        break;
                    case "island3Runway":
                        PassengerPlane.instance.getAirport[9] = true;
                        break;
                    case "island4Runway":
                        PassengerPlane.instance.getAirport[10] = true;
                        break;
                    case "island5Runway":
                        PassengerPlane.instance.getAirport[11] = true;
                        break;
                    case "island6Runway":
                        PassengerPlane.instance.getAirport[12] = true;
                        break;
                }
            }
            else
            {
                // Every tag other than these three, including an untagged collider, leads to
                // OnPlaneDestroy.
                if (!other.tag.Equals("Goal"))
                {
                    if (!other.tag.Equals("CurrentGoal"))
                    {
                        if (!other.tag.Equals("BonusStar"))
                        {
                            PassengerPlane.instance.OnPlaneDestroy();
                        }
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if ((PassengerPlane.instance != null) && other.tag.Equals("RunWay"))
        {
            // Mirrors the name-to-index table in OnTriggerEnter, so both tables must change
            // together.
            switch (other.name)
            {
                case "maleRunway":
                    PassengerPlane.instance.getAirport[0] = false;
                    break;
                case "beijingRunway":
                    PassengerPlane.instance.getAirport[1] = false;
                    break;
                case "dubaiRunway":
                    PassengerPlane.instance.getAirport[2] = false;
                    break;
                case "atlantaRunway":
                    PassengerPlane.instance.getAirport[3] = false;
                    break;
                case "island1Runway":
                    PassengerPlane.instance.getAirport[4] = false;
                    break;
                case "munichRunway":
                    PassengerPlane.instance.getAirport[5] = false;
                    break;
                case "tokyoRunway":
                    PassengerPlane.instance.getAirport[6] = false;
                    break;
                case "londonRunway":
                    PassengerPlane.instance.getAirport[7] = false;
                    break;
                case "island2Runway":
                    PassengerPlane.instance.getAirport[8] = false;
                    break;
                case "island3Runway":
                    PassengerPlane.instance.getAirport[9] = false;
                    break;
                case "island4Runway":
                    PassengerPlane.instance.getAirport[10] = false;
                    break;
                case "island5Runway":
                    PassengerPlane.instance.getAirport[11] = false;
                    break;
                case "island6Runway":
                    PassengerPlane.instance.getAirport[12] = false;
                    break;
            }
            // Called for any runway-tagged exit, including names that are not in the table.
            PassengerPlane.instance.setExitRunway();
        }
    }
}
