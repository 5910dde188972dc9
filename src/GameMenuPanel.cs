/*
 * Runs the in-game HUD. Start finds the gold and send-point labels and both pause buttons, sets
 * both counters to zero, and wires the buttons: the outer one shows the pause panel and freezes
 * game time, and the panel's own button hides it and restores normal speed. RefreshInfo adds
 * deltas to the running totals and rewrites the labels, so it needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameMenuPanel : MonoBehaviour
{

    Text mGoldText;

    Button mPauseBtn;


    Text mSendPointCountTip_text;

    Text mSendPointCount_text;

    Transform mPausePanel;

    Button mPausePanelPauseBtn;

    int mGold;

    int mSendPointCount;

    private void Start()
    {
        mPausePanel = this.transform.Find("pusePanel");

        mPausePanelPauseBtn = mPausePanel.Find("pusePanel_puseBtn").GetComponent<Button>();

        mPausePanelPauseBtn.onClick.AddListener(OnPausePanelBtnClick);

        mPauseBtn = this.transform.Find("puseBtn").GetComponent<Button>();

        mPauseBtn.onClick.AddListener(OnPauseBtnClick);

        mGoldText = this.transform.Find("gold_text").GetComponent<Text>();

        mSendPointCount_text = this.transform.Find("sendPointCount_text").GetComponent<Text>();

        mGold = 0;

        mSendPointCount = 0;

        mGoldText.text = mGold.ToString();

        mSendPointCount_text.text = mSendPointCount.ToString();


    }


    void OnPauseBtnClick(){
        mPausePanel.gameObject.SetActive(true);

        // A time scale of zero stops scaled time, so physics steps and FixedUpdate movement pause
        // until it is set back to 1.
        Time.timeScale = 0;

    }

    void OnPausePanelBtnClick(){
        mPausePanel.gameObject.SetActive(false);
        
        Time.timeScale = 1;

    }

    public void RefreshInfo(int gold, int sendPoint)
    {
        mGold += gold;

        mGoldText.text = mGold.ToString();

        mSendPointCount += sendPoint;

        mSendPointCount_text.text = mSendPointCount.ToString();
    }
}
