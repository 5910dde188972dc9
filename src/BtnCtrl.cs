/*
 * Turns a held UI button into continuous movement of a shared transform. Pointer down and pointer
 * up toggle a flag, and while the flag is set each frame moves the transform's local position by
 * 0.5 units per second along one axis. The movement stops at a fixed bound for each direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public CtrlBtnType mCtrlBtnType;

    Transform mClamp;

    bool mIsMove;

    /// <summary>
    /// Must be called before the first press, because Update uses mClamp whenever mIsMove is true.
    /// PrizeClawCtrl calls it right after adding the component.
    /// </summary>
    public void InitBtn(CtrlBtnType type, Transform contrlObj)
    {
        mCtrlBtnType = type;
        mClamp = contrlObj;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        mIsMove = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mIsMove = false;
    }

    private void Update()
    {
        if (mIsMove)
        {
            switch (mCtrlBtnType)
            {
                case CtrlBtnType.right:
                    // The right case moves toward negative x. At 60 fps one frame moves 0.5/60 ≈
                    // 0.0083 units, and x is snapped back to -0.174 once it reaches or passes that
                    // value.
                    mClamp.localPosition += Vector3.left * Time.deltaTime * 0.5f;
                    if (mClamp.localPosition.x <= -0.174f)
                    {
                        mClamp.localPosition = new Vector3(-0.174f, mClamp.localPosition.y, mClamp.localPosition.z);
                    }
                    break;
                case CtrlBtnType.left:
                    mClamp.localPosition += Vector3.right * Time.deltaTime * 0.5f;
                    if (mClamp.localPosition.x >= 0.248f)
                    {
                        mClamp.localPosition = new Vector3(0.248f, mClamp.localPosition.y, mClamp.localPosition.z);
                    }
                    break;
                case CtrlBtnType.down:
                    mClamp.localPosition += Vector3.down * Time.deltaTime * 0.5f;
                    if (mClamp.localPosition.y <= -0.12f)
                    {
                        mClamp.localPosition = new Vector3(mClamp.localPosition.x, -0.12f, mClamp.localPosition.z);
                    }
                    break;
                case CtrlBtnType.up:
                    mClamp.localPosition += Vector3.up * Time.deltaTime * 0.5f;
                    if (mClamp.localPosition.y >= 0.274f)
                    {
                        mClamp.localPosition = new Vector3(mClamp.localPosition.x, 0.274f, mClamp.localPosition.z);
                    }
                    break;

            }

        }
    }
}
