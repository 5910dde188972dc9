/*
 * Runs the claw machine. Start finds the UI, gives each direction button a BtnCtrl that steers the
 * clamp, and hooks the press and back buttons. Pressing starts a grab cycle driven from Update: it
 * lowers the clamp by draining its SpringJoint spring, then raises it by refilling the spring. The
 * Clamp on the clamp's first child reports a touched prize through SetClampObj, and this class
 * decides whether the prize stays attached or falls back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PrizeClawCtrl : MonoBehaviour {

    Transform mClamp;
    SpringJoint mSpringJoint;

    bool mIsClamp;
    bool mIsComplete;
    GameObject mTrigger;

    Transform mChilds;
    Transform mChildRoot;
    
    float timer;


    Transform btn_root;
    Button press_btn;
    Button left_btn;
    Button right_btn;
    Button up_btn;
    Button down_btn;
    
    Button back_btn;
    Transform optionCanvas;
    void Start ()
    {
        mClamp = transform.Find("clamp");
        optionCanvas = GameObject.Find("optionCanvas").transform;
        back_btn = optionCanvas.Find("back_btn").GetComponent<Button>();
        back_btn.onClick.AddListener(OnBackBtnClick);
        btn_root = optionCanvas.Find("btn_root");
        press_btn = btn_root.Find("press_btn").GetComponent<Button>();
        press_btn.onClick.AddListener(PressBtnClick);
        btn_root.Find("right_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.right, mClamp);
        btn_root.Find("left_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.left, mClamp);
        btn_root.Find("up_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.up, mClamp);
        btn_root.Find("down_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.down, mClamp);

        mChilds = transform.Find("childs");
        mChildRoot = GameObject.Find("ChildRoot").transform;
        mSpringJoint = mClamp.GetComponent<SpringJoint>();
        InitData();
    }

    private void Update()
    {
        CtrlClampMove();
    }


    public void PressBtnClick()
    {
        mIsClamp = true;
        timer = 0;
        // Clears the child Clamp's latch so the next contact can report a prize during this cycle.
        mClamp.GetChild(0).GetComponent<Clamp>().ResetIsGet();
    }

    // 娃娃机抓起后，进行游戏按钮的逻辑
    public void StartgameBtnClick()
    {
        SceneManager.LoadSceneAsync("GameMain");
    }

    void OnBackBtnClick()
    {
        SceneManager.LoadSceneAsync("GameStart");
    }


    #region >>>>>> 操作

    void CtrlClampMove()
    {
        // Y方向下降
        if (mIsClamp)
        {
            // Lowering drains the spring at 20 per second, so from 50 it reaches 0 after about 2.5
            // seconds. The return leaves the first rise step to the next frame.
            mSpringJoint.spring -= Time.deltaTime * 20f;
            // 控制爪子是否抓到玩偶
            if (mSpringJoint.spring <= 0)
            {
                mIsClamp = false;
                mIsComplete = true;
                return;
            }
        }


        // y方向回升
        if (mIsComplete)
        {
            timer += Time.deltaTime;
            // For the first 5 seconds of the rise, a reported prize is pinned at ChildRoot's
            // origin with gravity and its collider turned off.
            if (timer<=5)
            {
                if (mTrigger!=null)
                {
                    mTrigger.transform.SetParent(mChildRoot);
                    mTrigger.transform.localPosition = Vector3.zero;
                    mTrigger.GetComponent<Rigidbody>().useGravity = false;
                    mTrigger.GetComponent<BoxCollider>().enabled = false;

                    mTrigger.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                }

            }else if (mTrigger != null && GetResult())
            {
                // Past 5 seconds, GetResult rolls again on every frame this branch is reached with
                // a prize held. The prize stays pinned only on a win.
                mTrigger.transform.SetParent(mChildRoot);
                mTrigger.transform.localPosition = Vector3.zero;
                mTrigger.GetComponent<Rigidbody>().useGravity = false;
                mTrigger.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                mTrigger.GetComponent<BoxCollider>().enabled = false;
            }
            else if (mTrigger != null)
            {
                // On a lost roll the prize gets back its collider, gravity and free movement. It
                // goes back under childs only if its local y is at most 0.6, and mTrigger is
                // cleared so later frames skip it.
                mTrigger.GetComponent<BoxCollider>().enabled = true;
                mTrigger.GetComponent<Rigidbody>().useGravity = true;
                mTrigger.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                if (mTrigger.transform.localPosition.y <= 0.6f)
                {
                    mTrigger.transform.SetParent(mChilds);
                }
                mTrigger = null;
            }

            // The rise refills the spring at 10 per second, so going from about 0 back to 50 takes
            // roughly 5 seconds, after which the cycle ends.
            mSpringJoint.spring += Time.deltaTime * 10f;
            if (mSpringJoint.spring >= 50f)
            {
                mIsComplete = false;  
            }
        }
    }


    void InitData()
    {
        mIsClamp = false;
        mSpringJoint.spring = 50f;
        mIsComplete = false;
        mTrigger = null;
    }

    bool GetResult()
    {
        // The integer overload of Random.Range excludes the upper bound, so result is 0 to 9 and a
        // win has a 1 in 10 chance.
        int result = Random.Range(0, 10);
        return result == 1;
    }

    #endregion

    #region >>> 其他
    public void SetClampObj(GameObject obj)
    {
        mTrigger = obj;
    }
    #endregion
}
