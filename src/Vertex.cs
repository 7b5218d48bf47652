/*
 * One touchable point of the shape puzzle. Pressing it asks VertexConnector to start a shape from
 * this vertex's index. Entering it during a drag sets a flag, and Update later turns that flag
 * into a touch report. Both paths first require mouse button 0 to be held within a circle around
 * the vertex whose radius reaches rightBorderPos. Both paths also stop while the draw area is
 * blocked or the ring's dark area is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Vertex : MonoBehaviour
{
    bool mIsSelected;
    bool mEnterEventActivated;
    public int mVertexPos;

    public RectTransform rightBorderPos;

    private Image mImage;
    public Canvas canvas;

    private Vector3 mTouchPos;

    private RectTransform mRectTrans;

    private void Awake()
    {
        mImage = GetComponent<Image>();
        mRectTrans = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // The check repeats each frame while the flag is set, because a touch outside the radius
        // leaves the flag untouched.
        if (mEnterEventActivated)
        {
            checkDrag();
        }
    }

    public void onStartDraw()
    {
        if (!isValidTouch()) return;

        if (LevelManager.Ins.blockDrawArea) return;
        if (RingMngr.Ins.darkArea.activeInHierarchy) return;

        TutorialManager.Ins.checkTutoEnd();

        VertexConnector.Ins.startShapeDraw(mVertexPos);
    }

    public void onDrawContinue()
    {
        mEnterEventActivated = true;
    }

    public void checkDrag()
    {
        if (!isValidTouch()) return;

        // From here the pending check is spent even if a guard below rejects it, so one entry
        // reports at most once.
        mEnterEventActivated = false;

        if (LevelManager.Ins.blockDrawArea) return;

        if (!VertexConnector.Ins.isDragging) return;

        if (RingMngr.Ins.darkArea.activeInHierarchy) return;

        VertexConnector.Ins.onVertexTouch(mVertexPos);
    }

    public void cancelEnterEvent()
    {
        mEnterEventActivated = false;
    }

    public void setSelected(bool _sel)
    {
        mIsSelected = _sel;
    }

    public bool isSelected()
    {
        return mIsSelected;
    }

    public static Rect GetWorldRect(RectTransform rt, Vector2 scale)
    {
        // Convert the rectangle to world corners and grab the first corner
        Vector3[] corners = new Vector3[4];
        rt.GetWorldCorners(corners);
        // Corner 0 is the lower-left corner in world space and becomes the origin. The size is the
        // local rect size times scale, so 100 by 50 with scale 0.5 gives 50 by 25.
        Vector3 bottomLeft = corners[0];

        Vector2 scaledSize = new Vector2(scale.x * rt.rect.size.x, scale.y * rt.rect.size.y);

        return new Rect(bottomLeft, scaledSize);
    }

    public bool isValidTouch()
    {
        if (Input.GetMouseButton(0))
        {
            mTouchPos = Input.mousePosition;
            Vector3 _vector;

            Camera _camera = null;

            // Screen Space Overlay canvases need a null camera for the conversion. The other modes
            // use the canvas camera.
            switch (canvas.renderMode)
            {
                case RenderMode.ScreenSpaceOverlay:
                    _camera = null;
                    break;
                case RenderMode.ScreenSpaceCamera:
                case RenderMode.WorldSpace:
                    _camera = canvas.worldCamera;
                    break;
            }

            RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTrans, Input.mousePosition, _camera, out _vector);

            float dist = Vector2.Distance(mRectTrans.transform.position, _vector);

            float rightDist = Vector2.Distance(mRectTrans.transform.position, rightBorderPos.transform.position);

            // A touch passes when it lies no farther from the vertex than rightBorderPos does. For
            // example, with the border 40 units away, a touch 30 units away passes and one 50
            // units away fails.
            if (dist > rightDist)
            {
                return false;
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public void isValidTest()
    {
        mImage = GetComponent<Image>();
        mRectTrans = GetComponent<RectTransform>();

        mTouchPos = new Vector3(1, 1, 1);
        Vector3 _vector;

        Camera _camera = null;

        switch (canvas.renderMode)
        {
            case RenderMode.ScreenSpaceOverlay:
                _camera = null;
                break;
            case RenderMode.ScreenSpaceCamera:
            case RenderMode.WorldSpace:
                _camera = canvas.worldCamera;
                break;
        }

        RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTrans, mTouchPos, _camera, out _vector);

        float dist = Vector2.Distance(mRectTrans.transform.position, _vector);

        float rightDist = Vector2.Distance(mRectTrans.transform.position, rightBorderPos.transform.position);
    }
}
