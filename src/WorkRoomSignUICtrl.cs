/*
 * Plays a splash: bg_img fades in over 3 seconds, then this object hides itself and activates the
 * sibling StartGamePanel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WorkRoomSignUICtrl : MonoBehaviour
{

    GameObject mBgImg;
    GameObject mGameStartPanel;
    // Use this for initialization
    void Start()
    {
        FindObj();
        ShowLogo();
    }

    void FindObj()
    {
        mBgImg = transform.Find("bg_img").gameObject;
        mGameStartPanel = transform.parent.Find("StartGamePanel").gameObject;
    }

    void ShowLogo()
    {
        Image image = mBgImg.GetComponent<Image>();
        // A zero-length fade sets the alpha to 0 first, so the 3-second fade starts from
        // transparent.
        image.DOFade(0f, 0f);
        image.DOFade(1f, 3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            mGameStartPanel.SetActive(true);
        });
    }

}
