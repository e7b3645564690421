/*
 * Spins a propeller about its local Z at a rate tied to the active plane's speed. The passenger
 * plane is checked first, then the battle plane. Plane ids index the level arrays from 1, hence
 * the -1.
 */
using UnityEngine;

public class AirScrew : MonoBehaviour {
		public float maxRotateSpeed;
		private float minRotateSpeed = 600;
		private float anglez;
		private float currentRotateSpeed;

		// Use this for initialization
		void Start () {
				// Overrides any inspector value: 1000 degrees per second at full speed and 600 at
				// rest.
				maxRotateSpeed = 20f * 50;
				minRotateSpeed = 12f * 50;
				currentRotateSpeed = minRotateSpeed;
		}

		// Update is called once per frame
		void Update () {
				if (PassengerPlane.instance != null) {
						// Lerp clamps the speed ratio to 0..1, so half of the maximum speed gives
						// 800 degrees per second.
						currentRotateSpeed = Mathf.Lerp (minRotateSpeed, maxRotateSpeed,
						PassengerPlane.instance.fly_speed / PlaneData.GetPassengerMaxSpeed (GameData.currentPassengerPlane, GameData.passengerLevelId[GameData.currentPassengerPlane - 1]));
				} else if (BattlePlane.instance != null) {
						currentRotateSpeed = Mathf.Lerp (minRotateSpeed, maxRotateSpeed,
						BattlePlane.instance.showSpeed / PlaneData.GetBattleMaxSpeed (GameData.currentBattlePlane, GameData.battlePlaneLevelId[GameData.currentBattlePlane - 1]));
				}
				anglez = transform.eulerAngles.z;
				anglez -= currentRotateSpeed * GameManager.deltaTime;
				if (anglez < -360) {
						anglez += 360;
				}
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, anglez);
		}
}
