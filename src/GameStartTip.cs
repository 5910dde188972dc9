/*
 * Hides its own start tip when the tip_text child, which Start looks up and uses as a button, is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartTip : MonoBehaviour
{

   public Button mTipButton;

     private void Start(){

        FindComponent();
    }

    private void FindComponent(){

        mTipButton  = transform.Find("tip_text").GetComponent<Button>();

        mTipButton.onClick.AddListener(OnTipBtnClick);
    }

    private void OnTipBtnClick(){
        this.gameObject.SetActive(false);
    }

}
