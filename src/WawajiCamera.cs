/*
 * Orbits the camera horizontally around the object named "wawaji" while the player drags, and
 * keeps the claw machine's four direction buttons matched to the view. Drags come from the left
 * mouse button in the Windows editor and from a single touch on every other platform. Both are
 * ignored while WawajiCtrl reports IsClawing or while a reset is running. After each step, the y
 * component of the local rotation quaternion picks one of three button mappings and enforces a
 * limit of ±0.75. ResetCameraRotate makes Update swing the camera back in 5 degree steps and then
 * snap it to the pose saved in Start.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class WawajiCamera : MonoBehaviour {

    /// <summary>
    /// Pivot for every RotateAround call. It is found by name in Start, so a scene without an
    /// object named "wawaji" throws there.
    /// </summary>
    private Transform mWawaji;
    private float mMouseValue;
    /// <summary>
    /// Set by a left click that did not land on UI. It stays set until the button is released or a
    /// rotation limit is hit, and only the mouse path uses it.
    /// </summary>
    private bool mIsRotate = false;
    private WawajiCtrl mWawajiCtrl;
	/// <summary>
	/// Set by ResetCameraRotate and cleared by Update once the camera is back at its saved pose;
	/// while it is set, CameraRotate does nothing.
	/// </summary>
	private bool mIsReset;
    /// <summary>
    /// Local pose captured in Start. The reset snaps to these exact values instead of relying on
    /// the 5 degree steps to land on them.
    /// </summary>
    private Quaternion mOriginalRotate;
    private Vector3 mOriginalPos;
    private float mTotalRotateAngle = 0;
    /// <summary>
    /// Direction picked on each reset frame; it keeps its previous value if none of the Update
    /// branches match.
    /// </summary>
    private ResetCameraDir mResetDir;
    private Vector3 mPrePos;
    private Quaternion mPreRotate;
	// Use this for initialization
	void Start() {
        mWawaji = GameObject.Find("wawaji").transform;
        mWawajiCtrl = mWawaji.GetComponent<WawajiCtrl>();
        mOriginalRotate = transform.localRotation;
        mOriginalPos = transform.localPosition;
    }

    /// <summary>
    /// Only raises the flag, and the swing back happens over later frames in Update. WawajiCtrl
    /// calls this once the claw has risen back to z = 2.24.
    /// </summary>
    public void ResetCameraRotate() {
        mIsReset = true;
    }
    /// <summary>
    /// CameraRotate runs first but returns at once while mIsReset is set, so a manual drag and the
    /// reset swing never move the camera in the same frame.
    /// </summary>
    void Update() {
        CameraRotate();
        // The direction is recomputed every frame from the current quaternion y. At or below 0 the
        // camera turns by +5 degrees until y rises above 0; between 0 and 0.3 it turns by -5
        // degrees until y drops below 0.
        if (mIsReset) {
            if (transform.localRotation.y < -0.5f) {
                mResetDir = ResetCameraDir.left;
            } else if (transform.localRotation.y >= -0.5f && transform.localRotation.y <= 0) {
                mResetDir = ResetCameraDir.left;
            } else if (transform.localRotation.y < 0.3f && transform.localRotation.y > 0) {
                mResetDir = ResetCameraDir.right;
            } else if (transform.localEulerAngles.y > 0.3f) {
                mResetDir = ResetCameraDir.right;
            }
            if (mResetDir == ResetCameraDir.left) {
                transform.RotateAround(mWawaji.position, Vector3.up, 5f);
                // Stops once y changes sign. The overshoot of up to 5 degrees is discarded by
                // restoring the saved pose, and the buttons get their default mapping back. For
                // example, from y = -0.2 the camera turns 5 degrees per frame until y first
                // exceeds 0, then snaps.
                if (transform.localRotation.y > 0) {
                    NormalOption();
                    transform.localRotation = mOriginalRotate;
                    transform.localPosition = mOriginalPos;
                    mIsReset = false;
                }

            } else if (mResetDir == ResetCameraDir.right) {
                transform.RotateAround(mWawaji.position, Vector3.up, -5f);
                // Mirror of the left case: stops as soon as y drops below 0.
                if (transform.localRotation.y < 0) {
                    NormalOption();
                    transform.localRotation = mOriginalRotate;
                    transform.localPosition = mOriginalPos;
                    mIsReset = false;
                }
            }

        }
    }
    /// <summary>
    /// Restores the default mapping, so each button acts as its name says. Buttons are matched by
    /// GameObject name, and any other name is left unchanged.
    /// </summary>
    private void NormalOption() {
        for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++) {
            if (mWawajiCtrl.OptionBtns[i].name == "right_btn") {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
            } else if (mWawajiCtrl.OptionBtns[i].name == "left_btn") {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
            } else if (mWawajiCtrl.OptionBtns[i].name == "up_btn") {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
            }else if(mWawajiCtrl.OptionBtns[i].name == "down_btn") {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
            }
        }
    }
    /// <summary>
    /// Rotates by the drag delta, then classifies the new y. Beyond -0.75 or 0.75 the step is
    /// undone at once, so the camera can't pass those limits. Below -0.5 and in the upper band the
    /// four buttons are remapped; in between they get the default mapping.
    /// </summary>
    private void CameraRotate() {
        // WawajiCtrl keeps IsClawing set for the whole claw cycle, so the view can't change while
        // the claw moves.
        if (mIsReset || mWawajiCtrl.IsClawing) {
            return;
        }
        // Only the Windows editor uses the mouse; every other platform, including standalone
        // desktop builds, reads touches.
        if (Application.platform == RuntimePlatform.WindowsEditor) {

            // A press over a UI element doesn't start a drag.
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject()) {
                mIsRotate = true;
            }
            if (mIsRotate) {
                // Mouse X is the horizontal mouse movement for this frame, and doubling it gives
                // degrees. A delta of 1.5 turns the camera 3 degrees around the vertical axis
                // through the machine.
                mMouseValue = Input.GetAxis("Mouse X");
                transform.RotateAround(mWawaji.position, Vector3.up, mMouseValue * 2);
                mTotalRotateAngle += mMouseValue * 2;
                mPrePos = transform.localPosition;
                mPreRotate = transform.localRotation;
                // For a rotation about the vertical axis alone, y equals sin(angle/2), so -0.5 is
                // about -60 degrees and -0.75 about -97 degrees.
                if (transform.localRotation.y < -0.5f) {
                    // Past the limit the same step is rotated back and the drag ends, so the user
                    // must click again to keep turning.
                    if (transform.localRotation.y < -0.75f) {
                        transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 2);
                        mIsRotate = false;
                        return;
                    }
                    // In this band the mapping is turned one place: right acts as up, up as left,
                    // left as down and down as right.
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++) {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "left_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "up_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "down_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                        }
                    }
                } else if (transform.localRotation.y >= -0.5f && transform.localRotation.y < 0.3f) {
                    // Between -0.5 and 0.3 the buttons act as named.
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++) {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "left_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "up_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "down_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                        }
                    }
                } else if (transform.localEulerAngles.y > 0.3f) {
                    // The upper limit mirrors the lower one: the step is undone and the drag ends.
                    if (transform.localRotation.y > 0.75f) {
                        transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 2);
                        mIsRotate = false;
                        return;
                    }
                    // Opposite turn of the mapping: right acts as down, down as left, left as up
                    // and up as right.
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++) {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "left_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "up_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                        } else if (mWawajiCtrl.OptionBtns[i].name == "down_btn") {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        }
                    }
                }
            }


            // Release is checked even on the frame a drag began, so a click without movement never
            // leaves mIsRotate set.
            if (Input.GetMouseButtonUp(0)) {
                mIsRotate = false;
            }
        }else if(Input.touchCount == 1 && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)){
            // deltaPosition is the change in pixels since the last frame, and 0.3 times it gives
            // degrees, so a 10 pixel swipe turns the camera 3 degrees.
            mMouseValue = Input.GetTouch(0).deltaPosition.x;
            transform.RotateAround(mWawaji.position, Vector3.up, mMouseValue * 0.3f);
            mTotalRotateAngle += mMouseValue * 0.3f;
            if (transform.localRotation.y < -0.5f) {
                // The step past the limit is undone, but with no flag to clear, the next frame's
                // swipe is applied and tested again.
                if (transform.localRotation.y < -0.75f) {
                    transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 0.3f);
                    return;
                }
                for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++) {
                    if (mWawajiCtrl.OptionBtns[i].name == "right_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "left_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "up_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "down_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                    }
                }
            } else if (transform.localRotation.y >= -0.5f && transform.localRotation.y < 0.3f) {
                for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++) {
                    if (mWawajiCtrl.OptionBtns[i].name == "right_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "left_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "up_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "down_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                    }
                }
            } else if (transform.localEulerAngles.y > 0.3f) {
                if (transform.localRotation.y > 0.75f) {
                    transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 0.3f);
                    return;
                }
                for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++) {
                    if (mWawajiCtrl.OptionBtns[i].name == "right_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "left_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "up_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                    } else if (mWawajiCtrl.OptionBtns[i].name == "down_btn") {
                        mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                    }
                }
            }
        }
    }
}
