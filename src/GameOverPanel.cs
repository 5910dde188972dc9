/*
 * Shows the end-of-run results. InitPanel finds the panel's children and the sibling
 * GameMenuPanel, copies that HUD's gold and send-point texts into its own labels, and wires the
 * restart and back buttons to load the GameMain or GameStart scene asynchronously. It also sets
 * the tip text's starting position, and Update then scrolls that text leftward every frame and
 * wraps it around.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverPanel : MonoBehaviour
{

    private Text mTip_text;

    private Button mReBegin_btn;

    private Button mBack_btn;

    private Transform mRoot;

    private Text boxCount_text;

    private Text gold_text;

    private Transform tip_text;

    private Transform mGameMenuPanel;


    void FindComponent()
    {
        mRoot = transform.Find("root");

        mTip_text = mRoot.Find("tip_text").GetComponent<Text>();

        mReBegin_btn = mRoot.Find("reBegin_btn").GetComponent<Button>();

        mBack_btn = mRoot.Find("back_btn").GetComponent<Button>();

        boxCount_text = mRoot.Find("boxCount_text").GetComponent<Text>();

        gold_text = mRoot.Find("gold_text").GetComponent<Text>();

        tip_text = mRoot.Find("tipBg_img").Find("tip_text");

        mGameMenuPanel = transform.parent.Find("GameMenuPanel");

    }
    public void InitPanel()
    {

        FindComponent();


        tip_text.localPosition = new Vector3(300,0,0);
        mReBegin_btn.onClick.AddListener(ResetGameClick);

        mBack_btn.onClick.AddListener(BackBtnClick);

        gold_text.text = mGameMenuPanel.Find("gold_text").GetComponent<Text>().text;

        boxCount_text.text = mGameMenuPanel.Find("sendPointCount_text").GetComponent<Text>().text;


    }

    void Update()
    {
        tip_text.Translate(Vector3.left * 10, Space.Self);

        // The tip moves 10 local units per frame regardless of frame time; once its anchored x
        // passes -1140, it jumps to +1140, for example from -1145 straight back to 1140 on the
        // right.
        if (tip_text.GetComponent<RectTransform>().anchoredPosition3D.x < -1140)
        {

            tip_text.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1140, 0, 0);
        }
    }

    private void ResetGameClick()
    {

        SceneManager.LoadSceneAsync("GameMain");

    }

    private void BackBtnClick()
    {

        SceneManager.LoadSceneAsync("GameStart");

    }



}
