using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A test that flies: a small pilot that moves the stick (held by the mouse) as a player would,
/// looking at the plane and the point it flies to.
/// </summary>
public abstract class FlightTest : HostTest
{
    protected static string F(float v) { return v.ToString("F1", CultureInfo.InvariantCulture); }

    protected static float Flat(Vector3 v) { return new Vector2(v.x, v.z).magnitude; }

    /// <summary>The stick (held by the mouse) at x right, y pulled back, each -1..1 of its travel.</summary>
    protected void Stick(float x, float y) { Play("mouse " + F(192f + 64f * x) + " " + F(180f - 64f * y) + " move\n"); }

    /// <summary>
    /// Steers the plane toward point at altitude (NaN: the pitch left alone) in steps of 0.2 s
    /// until done or time is up: bank in proportion to the heading error, pitch to the height
    /// error. A paid refuel, when offered, is taken.
    /// </summary>
    protected void Fly(AirPlane plane, Func<bool> done, Func<Vector3> point, Func<float> altitude, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += 0.2f)
        {
            if (Time.timeScale == 0f) Play("click yes\n");
            Vector3 to = point() - plane.transform.position;
            float heading = Mathf.DeltaAngle(plane.transform.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
            // A point inside the turn is left behind first, to come back at it straight.
            if (Flat(to) < 1000f && Mathf.Abs(heading) > 60f) heading = 0f;
            float height = altitude();
            float pitch = float.IsNaN(height) ? 0f : Mathf.Clamp((height - plane.transform.position.y) * 0.02f, -0.75f, 0.75f);
            Stick(Mathf.Clamp(heading / 20f, -1f, 1f), pitch);
            Play("wait 0.2\n");
        }
        Xunit.Assert.True(done(), "not reached in " + seconds + " s: " + plane.transform.position);
    }

    /// <summary>
    /// Lands on the runway of the airport: lined up 5 km out (a boosted plane first slows down
    /// 3 km before), down to 15 m, then it sinks onto it.
    /// </summary>
    protected void Land(AirPlane plane, int airport, bool boost)
    {
        Vector3 start = AirportAndPlaneData.planeInitPosOnAirport[airport - 1];
        Vector3 ahead = Quaternion.Euler(AirportAndPlaneData.planeInitAngleOnAirport[airport - 1]) * Vector3.forward;
        Vector3 final = start - ahead * 5000f;
        Func<Vector3> centreLine = () => start + ahead * (Vector3.Dot(plane.transform.position - start, ahead) + 1000f);
        if (boost)
        {
            Play("hold Space\n");
            Fly(plane, () => Flat(final - plane.transform.position) < 3000f, () => final, () => start.y + 300f, 600f);
            Play("release Space\n");
        }
        Fly(plane, () => Flat(final - plane.transform.position) < 300f, () => final, () => start.y + 100f, 600f);
        Fly(plane, () => Vector3.Dot(plane.transform.position - start, ahead) > -300f, centreLine, () => start.y + 15f, 120f);
        Fly(plane, () => plane.isOnRunway, centreLine, () => float.NaN, 60f);
    }
}
