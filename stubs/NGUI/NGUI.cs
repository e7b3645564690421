// Stand-in for the NGUI user-interface library: widgets keep their state; nothing is drawn.
// UICamera.Click and UICamera.Press play the part of NGUI's touch handling for the host and the tests.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int width = 100;
    public int height = 100;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;

    public void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject CenterOBJ;

    public void CenterOn(Transform target)
    {
        CenterOBJ = target.gameObject;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public class UICamera
{
    /// <summary>A click on go reaches its listener unless its button is disabled.</summary>
    public static void Click(GameObject go)
    {
        UIEventListener listener = Listener(go);
        if (listener != null && listener.onClick != null)
        {
            listener.onClick(go);
        }
    }

    /// <summary>A press (pressed true) or release on go reaches its listener, as a click does.</summary>
    public static void Press(GameObject go, bool pressed)
    {
        UIEventListener listener = Listener(go);
        if (listener != null && listener.onPress != null)
        {
            listener.onPress(go, pressed);
        }
    }

    static UIEventListener Listener(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        return button == null || button.isEnabled ? go.GetComponent<UIEventListener>() : null;
    }
}
