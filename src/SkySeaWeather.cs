/*
 * Chooses one of three looks for the play scene (evening, morning or cloudy) and applies it to the
 * sky, sea, fog and plane-body materials. Awake spawns a sea prefab suited to the device and
 * parents it under this object. Start runs after every Awake, hands that sea's Sea component to
 * GameManager, rolls the weather and applies it. In the cloudy case it also turns on a screen
 * overlay found under FXManager.
 */
using System;
using UnityEngine;

public class SkySeaWeather : MonoBehaviour
{
	public bool isCloudy;

	public GUITexture cloudyEffect;

	private Texture cloudySky;

	public Color morningFogColor;

	public Color eveningFogColor;

	public Color cloudyFogColor;

	private Texture eveningSky;

	public static SkySeaWeather instance;

	public Color morningSeaBaseColor;

	public Color morningSeaReflectColor;

	public Color eveningSeaBaseColor;

	public Color eveningSeaReflectColor;

	public Color cloudySeaBaseColor;

	public Color cloudySeaReflectColor;

	public GameObject fog;

	private Texture morningSky;

	public Color planeColorOnMorning;

	public Color planeColorOnCloudy;

	public Color planeColorOnEvening;

	public GameObject sea;

	private void Awake()
	{
		SkySeaWeather.instance = this;
		// Better devices get the normal sea prefab and others get the small one; either way it
		// sits 403.5 units below this object in local space.
		if (GameData.readIsGoodDevice())
		{
			this.sea = (UnityEngine.Object.Instantiate(Resources.Load("gameResource/normalSeaOnPlay")) as GameObject);
		}
		else
		{
			this.sea = (UnityEngine.Object.Instantiate(Resources.Load("gameResource/smallSeaOnPlay")) as GameObject);
		}
		this.sea.transform.parent = base.transform;
		this.sea.transform.localPosition = new Vector3(0f, -403.5f, 0f);
	}

	private void OnDestroy()
	{
		SkySeaWeather.instance = null;
	}

	private void Start()
	{
		// The sea spawned in Awake is registered with GameManager before the material changes
		// below read GameManager.instance.sea.
		GameManager.instance.sea = this.sea.transform.GetComponent<Sea>();
		// Integer Random.Range excludes its upper bound, so the roll is 1 to 99: 1..15 gives
		// evening, 16..85 morning and 86..99 cloudy.
		int weatherRoll = UnityEngine.Random.Range(1, 100);
		// Lower-end devices always get morning.
		if (!GameData.isGoodDevice)
		{
			weatherRoll = 60;
		}
		// Falls back to the passenger plane when there is no battle plane, so one of the two must
		// be present.
		Transform planeBody;
		if (BattlePlane.instance != null)
		{
			planeBody = BattlePlane.instance.transform.FindChild("body");
		}
		else
		{
			planeBody = PassengerPlane.instance.transform.FindChild("body");
		}
		if (FXManager.instance != null && FXManager.instance.transform.FindChild("CloudyEffect") != null)
		{
			this.cloudyEffect = FXManager.instance.transform.FindChild("CloudyEffect").guiTexture;
		}
		// Passenger task id 6 on a good device forces the cloudy branch, since 90 > 85.
		if (TaskData.isPassengerTask && TaskData.passengerTask[TaskData.currentPassengerTask].taskID == 6 && GameData.isGoodDevice)
		{
			weatherRoll = 90;
		}
		// Checked last, so an unfinished tutorial 4 overrides the task rule and always yields
		// morning (60).
		if (!GameData.hasPassTurtorial[4])
		{
			weatherRoll = 60;
		}
		if (weatherRoll <= 85)
		{
			if (this.cloudyEffect != null)
			{
				this.cloudyEffect.gameObject.active = false;
			}
			this.isCloudy = false;
			if (LightningControl.instance != null)
			{
				LightningControl.instance.gameObject.SetActiveRecursively(false);
			}
			if (weatherRoll <= 15)
			{
				this.eveningSky = (Resources.Load("pictures/sky_evening") as Texture);
				// Changes go to sharedMaterial, so every renderer using the same material takes
				// the new texture or colour.
				GameManager.instance.sky.gameObject.renderer.sharedMaterial.mainTexture = this.eveningSky;
				GameManager.instance.sea.gameObject.renderer.sharedMaterial.SetColor("_BaseColor", this.eveningSeaBaseColor);
				GameManager.instance.sea.gameObject.renderer.sharedMaterial.SetColor("_ReflectionColor", this.eveningSeaReflectColor);
				if (this.fog != null)
				{
					this.fog.renderer.sharedMaterial.color = this.eveningFogColor;
				}
				if (planeBody != null)
				{
					planeBody.gameObject.renderer.sharedMaterial.color = this.planeColorOnEvening;
				}
			}
			else
			{
				this.morningSky = (Resources.Load("pictures/Sky_morning") as Texture);
				GameManager.instance.sky.gameObject.renderer.sharedMaterial.mainTexture = this.morningSky;
				GameManager.instance.sea.gameObject.renderer.sharedMaterial.SetColor("_BaseColor", this.morningSeaBaseColor);
				GameManager.instance.sea.gameObject.renderer.sharedMaterial.SetColor("_ReflectionColor", this.morningSeaReflectColor);
				if (this.fog != null)
				{
					this.fog.renderer.sharedMaterial.color = this.morningFogColor;
				}
				if (planeBody != null)
				{
					planeBody.gameObject.renderer.sharedMaterial.color = this.planeColorOnMorning;
				}
			}
		}
		else
		{
			this.cloudySky = (Resources.Load("pictures/sky_cloudy") as Texture);
			this.isCloudy = true;
			GameManager.instance.sea.gameObject.renderer.sharedMaterial.SetColor("_BaseColor", this.cloudySeaBaseColor);
			GameManager.instance.sea.gameObject.renderer.sharedMaterial.SetColor("_ReflectionColor", this.cloudySeaReflectColor);
			if (this.cloudyEffect != null)
			{
				this.cloudyEffect.gameObject.active = true;
				// Grey tint at 0.2 alpha keeps the overlay faint.
				this.cloudyEffect.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
			}
			GameManager.instance.sky.gameObject.renderer.sharedMaterial.mainTexture = this.cloudySky;
			if (this.fog != null)
			{
				this.fog.renderer.sharedMaterial.color = this.cloudyFogColor;
			}
			if (planeBody != null)
			{
				planeBody.gameObject.renderer.sharedMaterial.color = this.planeColorOnCloudy;
			}
		}
	}
}
