/*
 * Shows a won car's sprite and name, and lets a click on mask_img hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WawajiAwardPanel : MonoBehaviour
{

    Image car_img;
    Text car_name_text;
    Button mMaskBtn;


    /// <summary>
    /// 初始化奖励界面
    /// </summary>
    /// <param name="carImg">汽车图片</param>
    /// <param name="carName">汽车的名字</param>
    public void InitAwardPanel(Sprite carImg, string carName)
    {
        Transform root = transform.Find("root").GetChild(0);
        car_img = root.Find("car_img").GetComponent<Image>();
        car_name_text = root.Find("car_name_text").GetComponent<Text>();
        mMaskBtn = transform.Find("mask_img").GetComponent<Button>();
        // Each call looks the parts up again and adds one more listener, and every listener only
        // hides this panel.
        mMaskBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

        car_img.sprite = carImg;
        car_name_text.text = carName;
    }

}
