/*
 * Runs the claw machine. Start finds the UI under "optionCanvas", gives each direction button a
 * BtnCtrl bound to the claw, and collects those buttons in OptionBtns for WawajiCamera to remap. A
 * paid press sets mIsStartClaw, and FixedUpdate then walks a chain of flags, each step moving the
 * claw 0.01 along one local axis. The chain goes along z to 1.788 with the claw animation playing,
 * waits one second in StartCalTime, goes back along z to 2.24, then returns to the starting x and
 * y. IsClawing stays true across the chain and blocks camera drags, and the mask image covers the
 * options until the claw is home.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class WawajiCtrl : MonoBehaviour {
    /// <summary>
    /// Filled in Start from btn_root's children after the first one; WawajiCamera rewrites each
    /// entry's mCtrlBtnType by GameObject name.
    /// </summary>
    public List<BtnCtrl> OptionBtns = new List<BtnCtrl>();
    private float timer = 0;
    private Transform btn_root;
    private Button press_btn;
    private Button left_btn;
    private Button right_btn;
    private Button up_btn;
    private Button down_btn;
    private Button back_btn;
    private Transform optionCanvas;
    private Transform mClaw;
    public bool mIsStartClaw = false;
    private bool mIsClawing = false;
    private bool mIsBackClaw = false;
    private bool mIsBackBornPoint_X = false;
    private bool mIsBackBornPoint_Y = false;
    /// <summary>
    /// The claw's local position in Start; the return trip aims at its x and y.
    /// </summary>
    private Vector3 mBackBornPoint;
    private GameObject mMaskImg;
    private WawajiCamera mWawajiCamera;
    /// <summary>
    /// True from the first FixedUpdate after a paid press until the claw is back at mBackBornPoint;
    /// WawajiCamera reads it.
    /// </summary>
    public bool IsClawing;
    private Text mGoldText;
    private GameObject gold_img;
    private GameObject tip;
    private Transform mClawChildRoot;
    // Use this for initialization
    private void Start() {
        mClaw = transform.Find("Cylinder");
        mClawChildRoot = mClaw.Find("Claws");
        optionCanvas = GameObject.Find("optionCanvas").transform;
        tip = optionCanvas.Find("tip").gameObject;
        gold_img = optionCanvas.Find("glod_img").gameObject;
        back_btn = optionCanvas.Find("back_btn").GetComponent<Button>();
        back_btn.onClick.AddListener(OnBackBtnClick);
        btn_root = optionCanvas.Find("btn_root");
        btn_root.Find("press_btn").GetComponent<Button>().onClick.AddListener(OnClawBtnClick);
        btn_root.Find("right_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.right, mClaw);
        btn_root.Find("left_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.left, mClaw);
        btn_root.Find("up_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.up, mClaw);
        btn_root.Find("down_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.down, mClaw);
        mMaskImg = optionCanvas.Find("mask_img").gameObject;
        mGoldText = optionCanvas.Find("glod_text").GetComponent<Text>();
        mGoldText.text = PlayerPrefs.GetInt("playerGold").ToString();
        // Starts at 1, so btn_root's first child is not collected.
        for (int i = 1; i < btn_root.childCount; i++) {
            OptionBtns.Add(btn_root.GetChild(i).GetComponent<BtnCtrl>());
        }
        mBackBornPoint = mClaw.localPosition;
        mWawajiCamera = Camera.main.gameObject.GetComponent<WawajiCamera>();
    }
    private void OnBackBtnClick() {
        SceneManager.LoadSceneAsync("GameStart");
    }
    private void OnClawBtnClick() {
        int gold = PlayerPrefs.GetInt("playerGold");
        // A press costs 1000 gold. With 999 or less only the tip is shown, and Invoke hides it one
        // second later.
        if (gold >= 1000) {
            transform.GetComponent<AudioSource>().Play();
            gold_img.transform.DOPunchScale(Vector3.one * 1.1f, 1f, 10, 1);
            mIsStartClaw = true;
            PlayerInfoManager.GetInstance().AddPlayerGold(-1000);
            ForbidOption();
            // The balance is read back from PlayerPrefs after AddPlayerGold instead of being
            // computed here.
            mGoldText.text = PlayerPrefs.GetInt("playerGold").ToString();
        } else {
            tip.SetActive(true);
            // StopAllCoroutines stops every coroutine on this component, including a running
            // StartCalTime.
            StopAllCoroutines();
            Invoke("HideTip", 1);
        }
    }
    private void HideTip() {
        tip.SetActive(false);
    }
    private void ForbidOption() {
        mMaskImg.SetActive(true);
    }
    private void RecoverOption() {
        mMaskImg.SetActive(false);
    }
    private void FixedUpdate() {
        if (mIsStartClaw) {
            IsClawing = true;
            // z moves 0.01 per fixed step toward 1.6, but the phase ends at 1.788. From z = 2.24
            // that is about 46 steps, roughly 0.92 s at a 0.02 s fixed step.
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mClaw.localPosition.x, mClaw.localPosition.y, 1.6f), 0.01f);
            if (mClaw.localPosition.z <= 1.788f) {
                PlayClawAnimation();
                mIsStartClaw = false;
                mIsClawing = true;
            }
        }
        // mIsClawing lasts a single step, so StartCalTime is started once per grab.
        if (mIsClawing) {
            mIsClawing = false;
            StartCoroutine(StartCalTime());
        }
        if (mIsBackClaw) {
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mClaw.localPosition.x, mClaw.localPosition.y, 2.24f), 0.01f);
            // From z = 2 onward StopClawAnimation is reapplied every step until z reaches 2.24.
            // There the claw goes idle, the camera is told to reset and the x return begins.
            if (mClaw.localPosition.z >= 2f) {
                StopClawAnimation();
                if (mClaw.localPosition.z >= 2.24f) {
                    mIsBackClaw = false;
                    IdleClawAnimation();                   
                    mWawajiCamera.ResetCameraRotate();
                    mIsBackBornPoint_X = true;
                    // _timer is zeroed here so the next StartCalTime again waits a single second.
                    _timer = 0;
                }
            }
        }

        if (mIsBackBornPoint_X) {
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mBackBornPoint.x, mClaw.localPosition.y, 2.24f), 0.01f);
            // MoveTowards lands exactly on its target, so this phase ends when x reaches the
            // starting x.
            if (mClaw.localPosition.x >= mBackBornPoint.x) {
                mIsBackBornPoint_X = false;
                mIsBackBornPoint_Y = true;
            }
        }

        if (mIsBackBornPoint_Y) {
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mClaw.localPosition.x, mBackBornPoint.y, 2.24f), 0.01f);
            // Reaching the starting y ends the cycle: IsClawing clears, which unblocks camera
            // drags, and the mask hides so the buttons work again.
            if (mClaw.localPosition.y <= mBackBornPoint.y) {
                mIsBackBornPoint_Y = false;
                IsClawing = false;
                RecoverOption();               
            }
        }
    }

    float _timer;
    /// <summary>
    /// Adds 1 to _timer after each one-second wait and sets mIsBackClaw once the timer reaches 1.
    /// With _timer at 0, that happens after the first second.
    /// </summary>
    private IEnumerator StartCalTime() {
        while (true) {
            yield return new WaitForSeconds(1);
            _timer++;
            if (_timer >= 1) {
                mIsBackClaw = true;
                break;
            }
        }
    }
    //模拟随机输赢
    private bool GetResult() {
        // Range(0, 10) on ints excludes 10, so i runs from 0 to 9 and true comes back one time in
        // ten.
        int i = UnityEngine.Random.Range(0, 10);
        return i == 1;
    }
    /// <summary>
    /// Every child of "Claws" needs an Animator. ClawSpeed 1 with playClaw true plays the claw
    /// animation forward.
    /// </summary>
    public void PlayClawAnimation() {
        for (int i = 0; i < mClawChildRoot.childCount; i++) {
            mClawChildRoot.GetChild(i).GetComponent<Animator>().SetFloat("ClawSpeed", 1);
            mClawChildRoot.GetChild(i).GetComponent<Animator>().SetBool("playClaw", true);
        }
    }
    /// <summary>
    /// Same animation with ClawSpeed -1, which plays it backwards as the claw returns.
    /// </summary>
    public void StopClawAnimation() {
        for (int i = 0; i < mClawChildRoot.childCount; i++) {
            mClawChildRoot.GetChild(i).GetComponent<Animator>().SetFloat("ClawSpeed", -1);
            mClawChildRoot.GetChild(i).GetComponent<Animator>().SetBool("playClaw", true);
        }
    }
    /// <summary>
    /// Clears playClaw and resets ClawSpeed to 1, so the next PlayClawAnimation starts from a
    /// forward speed.
    /// </summary>
    private void IdleClawAnimation() {
        for (int i = 0; i < mClawChildRoot.childCount; i++) {
            mClawChildRoot.GetChild(i).GetComponent<Animator>().SetFloat("ClawSpeed", 1);
            mClawChildRoot.GetChild(i).GetComponent<Animator>().SetBool("playClaw", false);
        }
    }
}
