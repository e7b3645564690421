/*
 * Bobs an arrow upward from an origin height supplied by the radar, and each frame turns it to the
 * current plane's yaw plus 90 degrees.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour
{
	private Vector3 arrowOriginPos;

	private float currentAngley;

	private float currentPosy;

	private bool hasSetOriginPos;

	private bool isDown;

	private bool isUp = true;

	private Transform myTransform;

	public float translateDistance;

	public float translateSpeed;

	private void Start()
	{
		this.myTransform = base.transform;
	}

	private void Update()
	{
		// The origin is read once, on the first Update, from the battle radar or the passenger
		// radar as chosen by TaskData.isPassengerTask.
		if (!this.hasSetOriginPos)
		{
			if (!TaskData.isPassengerTask)
			{
				this.arrowOriginPos = BattleRadar.instance.arrowOriginPos;
			}
			else
			{
				this.arrowOriginPos = Radar.instance.arrowOriginPos;
			}
			this.hasSetOriginPos = true;
		}
		this.currentPosy = this.myTransform.position.y;
		if (this.isDown)
		{
			this.currentPosy -= this.translateSpeed * GameManager.deltaTime;
			if (this.currentPosy < this.arrowOriginPos.y)
			{
				this.isDown = false;
				this.isUp = true;
				this.currentPosy = this.arrowOriginPos.y;
			}
		}
		else if (this.isUp)
		{
			this.currentPosy += this.translateSpeed * GameManager.deltaTime;
			// Passing the top snaps y back to the origin and switches to down. On the next frame
			// the down step falls below the origin and switches back to up, so the motion is a
			// rise-and-reset sawtooth.
			if (this.currentPosy > this.arrowOriginPos.y + this.translateDistance)
			{
				this.isDown = true;
				this.isUp = false;
				this.currentPosy = this.arrowOriginPos.y;
			}
		}
		// With neither plane present, the previous yaw is kept.
		if (PassengerPlane.instance != null)
		{
			this.currentAngley = PassengerPlane.instance.transform.eulerAngles.y + 90f;
		}
		else if (BattlePlane.instance != null)
		{
			this.currentAngley = BattlePlane.instance.transform.eulerAngles.y + 90f;
		}
		this.myTransform.position = new Vector3(this.myTransform.position.x, this.currentPosy, this.myTransform.position.z);
		this.myTransform.eulerAngles = new Vector3(this.myTransform.eulerAngles.x, this.currentAngley, this.myTransform.eulerAngles.z);
	}
}
