/*
 * Treats a GUITexture as a button that other code polls. Each frame, while isAccepetInput is set,
 * Update feeds touches on Android, or the mouse elsewhere, into a press/release tracker. A press
 * that starts inside the texture sets isEnter and plays the press sound. A release inside while
 * isEnter is still set raises isClick, which stays true until the next press clears it.
 * isTexturePos does the hit test in screen pixels, and Update swaps between the pressed and normal
 * colors only when the state changes.
 */
using UnityEngine;

public class Button:MonoBehaviour {

    //被按下了
    public bool isEnter;
    public bool isClick;

    //UI张贴的相机
    public Camera BtCamera;

    //按下时 预设的颜色和动画灯光
    [HideInInspector]
    Color32 activedColor = new Color32(64,64,64,128);
    [HideInInspector]
    bool hasSetActive;

    //正常时 预设的颜色和动画灯光
    [HideInInspector]
    Color32 normalColor = new Color32(128,128,128,128);
    [HideInInspector]
    bool hasSetNormal;
    [HideInInspector]
    Rect normalPixelInset;
    [HideInInspector]
    Vector3 normalScale;
    public float leftScale = 1f;
    public float rightScale = 1f;
    public float topScale = 1f;
    public float bottomScale = 1f;
    public bool isAccepetInput = true;

    //是否开启改变按下时的颜色功能
    public bool canChangeColor = true;

    /// <summary>
    /// 点击事件
    /// 点击即激活事件
    /// 移动鼠标即调用
    /// </summary>
    void HitEvent() {

        //得到鼠标触摸点
        Vector2 mousePos = Input.mousePosition;

        // Mouse input does not track movement, so leaving the button while the button is held does
        // not cancel the press; the release must still land inside to count.
        if (Input.GetMouseButtonDown(0)) {
            //进入按钮矩形区域
            if (isTexturePos(mousePos,BtCamera)) {
                isEnter = true;

                if(MonoInstance<AudioController>.instance != null) {
                    MonoInstance<AudioController>.instance.play(AudioType.Button_Press);
                }
            } else {
                isEnter = false;
            }

            isClick = false;

        }
        if (Input.GetMouseButtonUp(0)) {
            if (isTexturePos(mousePos,BtCamera) && isEnter) {
                isClick = true;
            }

            isEnter = false;
        }
    }

    /// <summary>
    /// 判断按钮是否进入按下状态
    /// </summary>
    /// <param name="screenPos">鼠标坐标</param>
    /// <param name="cam">张贴UI的Camera</param>
    /// <returns></returns>
    bool isTexturePos(Vector2 screenPos,Camera cam) {

        Vector3 targetPos;//存储最终要计算的Vector3坐标
        // Converts the touch point to a fraction of the screen so it can be compared with a
        // camera's viewport rect.
        Vector2 fixedPos = new Vector2(screenPos.x / Screen.width,screenPos.y / Screen.height);

        //发送的像素点坐标超出 相机矩形或者按钮坐标超出相机矩形
        if(cam != null && (fixedPos.x < cam.rect.xMin || fixedPos.x > cam.rect.xMax ||
            fixedPos.y < cam.rect.yMin || fixedPos.y > cam.rect.yMax)) {
            return false;
        }

        //根据是否有指定相机从而进行相关坐标计算
        if (cam != null) {
            //要在指定相机内按下鼠标按钮
            if (transform.position.x < 0 || transform.position.x > 1 ||
                transform.position.y < 0 || transform.position.y > 1) {
                return false;
            }
            // With a camera, the transform position is a 0–1 position inside that camera's
            // viewport and is mapped to screen fractions. For example, rect (0.5,0,0.5,1) and x
            // 0.2 give 0.5+0.2*0.5=0.6.
            targetPos = new Vector3(cam.rect.x + transform.position.x * cam.rect.width,
                cam.rect.y + transform.position.y * cam.rect.height,0);
        } else
            targetPos = transform.position;

        // The corner width and height come from the inset saved in Start, while the offset below
        // uses the current inset. Example: an 800x600 screen, position (0.5,0.5), inset
        // (-50,-20,100,40) and scales of 1 accept x from 350 to 450 and y from 280 to 320. The
        // scale fields multiply the corner coordinates, not the size.
        Vector2 leftUpPos = new Vector2(targetPos.x * Screen.width,targetPos.y * Screen.height);
        Vector2 rightDownPos = new Vector2(targetPos.x * Screen.width + normalPixelInset.width,
            targetPos.y * Screen.height + normalPixelInset.height);

        return
            //world x manage
            (screenPos.x >= leftUpPos.x * leftScale + guiTexture.pixelInset.x &&
            screenPos.x <= rightDownPos.x * rightScale + guiTexture.pixelInset.x) &&
            //world y manage
            (screenPos.y >= leftUpPos.y * bottomScale + guiTexture.pixelInset.y &&
            screenPos.y <= rightDownPos.y * topScale + guiTexture.pixelInset.y);

    }


    bool isTexturePos(Vector3 screenPos,Camera cam) {

        return isTexturePos(new Vector2(screenPos.x,screenPos.y),cam);
    }


    /// <summary>
    /// 按钮在激活状态时的颜色
    /// </summary>
    void SetActived() {
        guiTexture.color = activedColor;
    }


    /// <summary>
    /// 按钮颜色还原
    /// </summary>
    void SetNormal() {
        guiTexture.color = normalColor;

        //正常状态下大小还原
        transform.localScale = normalScale;
    }


    // Use this for initialization
    void Start() {
        // Captures the baseline scale and inset once. SetNormal restores this scale, and the hit
        // test sizes the button from this inset.
        normalScale = transform.localScale;

        normalPixelInset = guiTexture.pixelInset;
    }


    /// <summary>
    /// 触点事件
    /// 点击即激活事件
    /// 触点滑动 即调用
    /// </summary>
    /// <param name="touch"></param>
    void TouchEvent(Touch touch) {
        Vector2 touchPos = touch.position;
        if (touch.phase == TouchPhase.Began) {
            if (isTexturePos(touchPos,BtCamera)) {
                isEnter = true;
                if(MonoInstance<AudioController>.instance !=null) {
                    MonoInstance<AudioController>.instance.play(AudioType.Button_Press);
                }
            } else {
                isEnter = false;
            }
            isClick = false;

        }else if(touch.phase == TouchPhase.Moved) {
            //滑动时如果触点出了按钮范围，那么isEnter设为false
            if(!isTexturePos(touchPos, BtCamera)) {
                // Sliding off the button cancels the press, so a later release inside will not
                // count as a click.
                isEnter = false;
                isClick = false;
            }
        }else if(touch.phase == TouchPhase.Ended ||
            touch.phase == TouchPhase.Canceled) {
            if (isTexturePos(touchPos,BtCamera) && isEnter) {
                isClick = true;
            }

            isEnter = false;
        }
    }
    void Update() {
        if (isAccepetInput) {

            //如果是Android平台 判定touches
            if (Application.platform == RuntimePlatform.Android) {

                // Zero touches clear isEnter, while three or more touches leave the state
                // untouched.
                if (Input.touchCount > 0) {
                    // With two touches, only the first one lying on the button is processed; if
                    // neither lies on it, nothing changes this frame.
                    if (Input.touchCount == 1) {
                        TouchEvent(Input.GetTouch(0));
                    } else if (Input.touchCount == 2) {
                        //依次遍历每一个触点 如果该触点位于按钮的矩形区域内 调用TouchEvent();
                        //若非该矩形区域 isEnter会在方法内部变成false
                        if (isTexturePos(Input.GetTouch(0).position,BtCamera)) {
                            //第一个触点位于按钮矩形内 此时第二个触点可能发生任何事件，不能使isEnter状态改变
                            TouchEvent(Input.GetTouch(0));
                        } else if (isTexturePos(Input.GetTouch(1).position,BtCamera)) {
                            //第二个触点位于按钮矩形内
                            TouchEvent(Input.GetTouch(1));
                        }
                    }
                } else {
                    isEnter = false;
                }

            } else {
                //如果不是Android平台 判定鼠标点击事件
                HitEvent();
            }

            // hasSetActive and hasSetNormal make each color change run once per transition instead
            // of every frame. With canChangeColor off, the button always takes the normal branch.
            if (canChangeColor && isEnter) {
                if (!hasSetActive) {
                    hasSetActive = true;
                    hasSetNormal = false;

                    SetActived();
                }
            } else {
                if (!hasSetNormal) {
                    hasSetNormal = true;
                    hasSetActive = false;
                    SetNormal();
                }
            }
        }
    }
}
