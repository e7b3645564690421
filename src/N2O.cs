/*
 * Animates an effect in phases triggered by the static startAddSpeed and endAddSpeed flags,
 * running only the first active phase each Update. Show fades the tint alpha up to 0.5 and hands
 * over to StretchBody, which grows each body z scale to bodyMaxScale.z. ShrinkBody brings z back
 * to 1 and hands over to Hide, which fades alpha to 0. Progress is read back each frame from
 * body[0]'s shared material and scale, and sharedMaterial edits reach every renderer using those
 * materials. head is indexed alongside body, so it needs at least as many entries.
 */
using UnityEngine;

public class N2O : MonoBehaviour
{  
    public Transform root;
    public Transform[] head;
    public Transform[] body;
    public Vector3 headMinScale = Vector3.one;
    public Vector3 headMaxScale = Vector3.one;
    public Vector3 bodyMinScale = Vector3.one;
    public Vector3 bodyMaxScale = Vector3.one * 2;
    public float scaleSpeed;
    public float colorChangeSpeed;

    public bool isShow;
    public bool isStretch;
    public bool isShrink;
    public bool isHide;

    /// <summary>
    /// Consumed by the next Update; when both are set, startAddSpeed wins and endAddSpeed waits for
    /// the following frame.
    /// </summary>
    public static bool startAddSpeed = false;
    public static bool endAddSpeed = false;
    public static N2O instance;

    public string colorName = "_TintColor";

    private float phaseValue;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// With colorChangeSpeed 1 and dt 0.1, alpha falls by 0.1 per frame, so from 0.5 it is gone in
    /// five frames; the heads take body[0]'s value.
    /// </summary>
    public void Hide()
    {
        phaseValue = body[0].renderer.sharedMaterial.GetColor(colorName).a;
        if (phaseValue <= 0)
        {
            isHide = false;
        }
        else
        {
            phaseValue -= GameManager.deltaTime * colorChangeSpeed;
            if (phaseValue <= 0)
            {
                phaseValue = 0;
                isHide = false;
            }
        }
        for (int i = 0; i < body.Length; i++)
        {
            body[i].renderer.sharedMaterial.SetColor(colorName, new Color(0.5f, 0.5f, 0.5f, phaseValue));
            head[i].renderer.sharedMaterial.SetColor(colorName, new Color(0.5f, 0.5f, 0.5f, phaseValue));
        }
    }
    /// <summary>
    /// Restores the hidden start state, with minimum scales and zero alpha; Start and reset both
    /// use it.
    /// </summary>
    private void init()
    {
        for (int i = 0; i < body.Length; i++)
        {
            body[i].localScale = bodyMinScale;
            head[i].localScale = headMinScale;
            body[i].renderer.sharedMaterial.SetColor(colorName, new Color(0.5f, 0.5f, 0.5f, 0));
            head[i].renderer.sharedMaterial.SetColor(colorName, new Color(0.5f, 0.5f, 0.5f, 0));
        }
    }  
    void OnDestroy()
    {
        instance = null;
    }
    public void reset()
    {
        init();
    }
    public void Show()
    {
        // Alpha is capped at 0.5 over a grey tint, and the stretch phase starts on the next frame.
        float alpha = body[0].renderer.sharedMaterial.GetColor(colorName).a;
        if (alpha > 0.5f)
        {
            isShow = false;
            isStretch = true;
        }
        else
        {
            alpha += GameManager.deltaTime * colorChangeSpeed;
            if (alpha >= 0.5f)
            {
                alpha = 0.5f;
                isShow = false;
                isStretch = true;
            }
        }
        for (int i = 0; i < body.Length; i++)
        {
            body[i].renderer.sharedMaterial.SetColor(colorName, new Color(0.5f, 0.5f, 0.5f, alpha));
            head[i].renderer.sharedMaterial.SetColor(colorName, new Color(0.5f, 0.5f, 0.5f, alpha));
        }
    }
    public void ShrinkBody()
    {
        // Shrinks toward z = 1 rather than bodyMinScale.z and leaves x and y alone, then starts
        // Hide.
        phaseValue = body[0].localScale.z;
        if (phaseValue < 1)
        {
            isShrink = false;
            isHide = true;
        }
        else
        {
            phaseValue -= GameManager.deltaTime * scaleSpeed;
            if (phaseValue <= 1)
            {
                phaseValue = 1;
                isShrink = false;
                isHide = true;
            }
        }
        for (int i = 0; i < body.Length; i++)
        {
            body[i].localScale = new Vector3(body[i].localScale.x, body[i].localScale.y, phaseValue);
        }
    }

    // Use this for initialization
    void Start()
    {
        init();
    }

    public void StretchBody()
    {
        // Stops at bodyMaxScale.z and stays stretched until endAddSpeed is set; scaleSpeed 5 with
        // dt 0.02 adds 0.1 per frame.
        phaseValue = body[0].localScale.z;
        if (phaseValue > bodyMaxScale.z)
        {
            isStretch = false;
        }
        else
        {
            phaseValue += GameManager.deltaTime * scaleSpeed;
            if (phaseValue >= bodyMaxScale.z)
            {
                phaseValue = bodyMaxScale.z;
                isStretch = false;
            }
        }
        for (int i = 0; i < body.Length; i++)
        {
            body[i].localScale = new Vector3(body[i].localScale.x, body[i].localScale.y, phaseValue);
        }
    }

    void Update()
    {
         // Each phase method clears its own flag and sets the next, which is how show leads to
         // stretch and shrink leads to hide.
         if (startAddSpeed)
        {
            startAddSpeed = false;
            isShow = true;
            isStretch = false;
            isShrink = false;
            isHide = false;
        }
        else if (endAddSpeed)
        {
            endAddSpeed = false;
            isShrink = true;
            isShow = false;
            isStretch = false;
            isHide = false;
        }

        if (isShow)
        {
            Show();
        }
        else if (isStretch)
        {
            StretchBody();
        }
        else if (isShrink)
        {
            ShrinkBody();
        }
        else if (isHide)
        {
            Hide();
        }
    }
}
