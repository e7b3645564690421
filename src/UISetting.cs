/*
 * Drives a settings panel with four toggles: music, sound, and a pair of exclusive control modes,
 * gravity and joy. Awake routes all four buttons to UISettingEvent, which tells them apart by
 * reference, writes the new value into GameData, saves, and swaps the button sprites. Show
 * re-reads the stored values and repaints every sprite before requesting the feature view and an
 * ad, so the panel matches saved state each time it opens. The static instance is set in Awake,
 * cleared in OnDestroy, and otherwise resolved from the game manager's UI controller.
 */
using System;
using UnityEngine;

public class UISetting : MonoBehaviour
{
    public static UISetting _instance;
    public GameObject musicSwitch;
    public GameObject soundSwitch;
    public GameObject gravitySwitch;
    public GameObject joySwitch;
    private Texture disableGravity;
    private Texture disableJoy;
    private Texture enableGravity;
    private Texture enableJoy;
    private Texture off;
    private Texture on;

    /// <summary>
    /// Lazy accessor: a null field is filled from PlaneShowGameManager's controller, so reading it
    /// needs that manager to exist, and assigning null makes the next read fetch it again.
    /// </summary>
    public static UISetting instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = PlaneShowGameManager.instance.uicontroller.uisetting;
            }

            return _instance;
        }
        set { _instance = value; }
    }

    private void Awake()
    {
        instance = this;
        // One handler serves all four buttons; UISettingEvent dispatches by comparing the clicked
        // object with each field.
        UIEvent.AddClickEvent(soundSwitch, UISettingEvent);
        UIEvent.AddClickEvent(musicSwitch, UISettingEvent);
        UIEvent.AddClickEvent(gravitySwitch, UISettingEvent);
        UIEvent.AddClickEvent(joySwitch, UISettingEvent);
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void UISettingEvent(GameObject btn)
    {
        if (btn == musicSwitch)
        {
            if (GameData.isMusic)
            {
                GameData.setMusic(false);
                GameData.saveData();
                // Both sprite fields are set together so the shown sprite and the button's
                // normal-state sprite stay the same after hover or press.
                musicSwitch.GetComponent<UIButton>().normalSprite = "setting_off";
                musicSwitch.GetComponent<UISprite>().spriteName = "setting_off";
                // Turning music off stops the Menu track at once only if an AudioController
                // exists; the saved flag changes either way.
                if (MonoInstance<AudioController>.instance != null)
                {
                    MonoInstance<AudioController>.instance.stop(AudioType.Menu);
                }
            }
            else
            {
                GameData.setMusic(true);
                GameData.saveData();
                musicSwitch.GetComponent<UIButton>().normalSprite = "setting_on";
                musicSwitch.GetComponent<UISprite>().spriteName = "setting_on";
                if (MonoInstance<AudioController>.instance != null)
                {
                    MonoInstance<AudioController>.instance.play(AudioType.Menu);
                }
            }
        }
        else if (btn == soundSwitch)
        {
            if (GameData.isSound)
            {
                GameData.setSound(false);
                GameData.saveData();
                soundSwitch.GetComponent<UIButton>().normalSprite = "setting_off";
                soundSwitch.GetComponent<UISprite>().spriteName = "setting_off";
            }
            else
            {
                GameData.setSound(true);
                GameData.saveData();
                soundSwitch.GetComponent<UIButton>().normalSprite = "setting_on";
                soundSwitch.GetComponent<UISprite>().spriteName = "setting_on";
            }
        }
        else if (btn == gravitySwitch)
        {
            // The two control buttons are not toggles: tapping either one selects its mode, and
            // tapping the active one applies the same mode again.
            setGravity();
        }
        else if (btn == joySwitch)
        {
            setJoy();
        }
    }

    /// <summary>
    /// Selects gravity control and shows joy as off. The static flag and the stored setting are
    /// both written before saving, and the asset unload and GC.Collect run on every call, including
    /// each Show.
    /// </summary>
    private void setGravity()
    {
        GameData.isGravityContrl = true;
        GameData.setGravity(true);
        Resources.UnloadUnusedAssets();
        GC.Collect();
        GameData.saveData();
        gravitySwitch.GetComponent<UIButton>().normalSprite = "setting_acc_on";
        gravitySwitch.GetComponent<UISprite>().spriteName = "setting_acc_on";
        joySwitch.GetComponent<UIButton>().normalSprite = "setting_joy_off";
        joySwitch.GetComponent<UISprite>().spriteName = "setting_joy_off";
    }

    private void setJoy()
    {
        GameData.isGravityContrl = false;
        GameData.setGravity(false);
        Resources.UnloadUnusedAssets();
        GC.Collect();
        GameData.saveData();

        joySwitch.GetComponent<UIButton>().normalSprite = "setting_joy_on";
        joySwitch.GetComponent<UISprite>().spriteName = "setting_joy_on";
        gravitySwitch.GetComponent<UIButton>().normalSprite = "setting_acc_off";
        gravitySwitch.GetComponent<UISprite>().spriteName = "setting_acc_off";
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
        // The control mode comes from the stored value via readGravity, while music and sound
        // below use the cached GameData flags.
        if (GameData.readGravity())
        {
            setGravity();
        }
        else
        {
            setJoy();
        }
        if (GameData.isMusic)
        {
            musicSwitch.GetComponent<UIButton>().normalSprite = "setting_on";
            musicSwitch.GetComponent<UISprite>().spriteName = "setting_on";
        }
        else
        {
            musicSwitch.GetComponent<UIButton>().normalSprite = "setting_off";
            musicSwitch.GetComponent<UISprite>().spriteName = "setting_off";
        }

        if (GameData.isSound)
        {
            soundSwitch.GetComponent<UIButton>().normalSprite = "setting_on";
            soundSwitch.GetComponent<UISprite>().spriteName = "setting_on";
        }
        else
        {
            soundSwitch.GetComponent<UIButton>().normalSprite = "setting_off";
            soundSwitch.GetComponent<UISprite>().spriteName = "setting_off";
        }
        // After the toggles are repainted, the feature view is placed in the middle and an ad
        // under the "custom" placement is requested.
        Platform.showFeatureView(FeatureViewPosType.MIDDLE);
        RiseSdk.Instance.ShowAd("custom");
    }

    private void Update()
    {
    }
}
