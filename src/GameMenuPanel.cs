using UnityEngine;
using UnityEngine.UI;
public class GameMenuPanel : MonoBehaviour
{

    Text mGoldText;

    Button mPuseBtn;


    Text mSendPointCounTip_text;

    Text mSendPointCount_text;

    Transform mPusePanel;

    Button mPusePanelPuseBtn;

    int mGold;

    int mSendPointCount;

    private void Start()
    {
        mPusePanel = this.transform.Find("pusePanel");

        mPusePanelPuseBtn = mPusePanel.Find("pusePanel_puseBtn").GetComponent<Button>();

        mPusePanelPuseBtn.onClick.AddListener(OnPusePanelBtnClick);

        mPuseBtn = this.transform.Find("puseBtn").GetComponent<Button>();

        mPuseBtn.onClick.AddListener(OnPuseBtnClick);

        mGoldText = this.transform.Find("gold_text").GetComponent<Text>();

        mSendPointCount_text = this.transform.Find("sendPointCount_text").GetComponent<Text>();

        mGold = 0;

        mSendPointCount = 0;

        mGoldText.text = mGold.ToString();

        mSendPointCount_text.text = mSendPointCount.ToString();


    }


    void OnPuseBtnClick(){
        mPusePanel.gameObject.SetActive(true);

        Time.timeScale = 0;

    }

    void OnPusePanelBtnClick(){
        mPusePanel.gameObject.SetActive(false);
        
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
