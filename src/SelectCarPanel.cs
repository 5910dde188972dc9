/*
 * Fills the car selection panel each time it is enabled. It finds its UI parts, hooks the shop,
 * next and ads buttons, shows the player's gold and diamonds from PlayerInfoManager, and builds
 * one item per sprite in the UI/Car resources folder. Items are cloned from the carItem template
 * and kept in mCarList, so later enables reuse them instead of creating new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectCarPanel : MonoBehaviour {

    Transform root;
    Text gold_text;
    Text diamond_text;
    Button mail_btn;
    Button ads_img;
    Text addGolds_text;
    Text select_tip_text;
    Button setting_btn;

    Transform select_content;
    GameObject carItem;

    Button more_btn;
    Button shop_btn;
    Button next_btn;

    Transform up_root;
    Transform selectCar_root;
    Transform down_root;

    string mCarImgPath = "UI/Car";

    List<GameObject> mCarList = new List<GameObject>();


    void OnEnable()
    {
        // 初始化界面
        InitPanel();
    }


    void FindComponent()
    {
        root = transform.Find("root");


        // 上边UI
        up_root = root.Find("up_root");
        gold_text = up_root.Find("gold_text").GetComponent<Text>();
        diamond_text = up_root.Find("diamond_text").GetComponent<Text>();
        mail_btn = up_root.Find("mail_btn").GetComponent<Button>();
        ads_img = up_root.Find("ads_img").GetComponent<Button>();
        select_tip_text = up_root.Find("select_tip_text").GetComponent<Text>();
        setting_btn = up_root.Find("setting_btn").GetComponent<Button>();


        // 中间UI
        selectCar_root = root.Find("selectCar_root");
        select_content = selectCar_root.Find("select_view").Find("select_content").Find("Grid");
        carItem = select_content.Find("carItem").gameObject;

        // 下边UI
        down_root = root.Find("down_root");
        more_btn = down_root.Find("more_btn").GetComponent<Button>();
        shop_btn = down_root.Find("shop_btn").GetComponent<Button>();
        next_btn = down_root.Find("next_btn").GetComponent<Button>();





        
        // Removing before adding keeps exactly one listener per button, even though this method
        // runs on every enable.
        shop_btn.onClick.RemoveListener(OnShopBtnClick);
        next_btn.onClick.RemoveListener(OnStartGameBtnClick);
        ads_img.onClick.RemoveListener(OnAdsBtnClick);
        shop_btn.onClick.AddListener(OnShopBtnClick);
        next_btn.onClick.AddListener(OnStartGameBtnClick);
        ads_img.onClick.AddListener(OnAdsBtnClick);
    }



    void OnShopBtnClick()
    {
        SceneManager.LoadSceneAsync("PrizeClawScene");
    }


    void OnStartGameBtnClick()
    {
        SceneManager.LoadSceneAsync("GameMain");
    }

    void OnAdsBtnClick()
    {

    }



    /// <summary>
    /// 初始化界面
    /// </summary>
    public void InitPanel()
    {
        // 找到组件
        FindComponent();

        // 初始化数据
        InitData();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitData()
    {
        // 初始化玩家信息
        InitPlayerInfo();

        // 初始化汽车列表
        InitCarList();
    }

    /// <summary>
    /// 初始化玩家信息
    /// </summary>
    void InitPlayerInfo()
    {
        // 从PlayerInfoManager中获取玩家信息
        PlayerData playerData = PlayerInfoManager.GetInstance().GetPlayerInfoData();
        // Gold and Diamond are shown with their default ToString formatting.
        gold_text.text = playerData.Gold.ToString();
        diamond_text.text = playerData.Diamond.ToString();
    }

    /// <summary>
    /// 初始化汽车列表
    /// </summary>
    void InitCarList()
    {
        // 获取汽车路径
        Sprite[] carArray = Resources.LoadAll<Sprite>(mCarImgPath);

        // Entries already in mCarList are reused. Only indexes beyond its length get a new clone,
        // which receives its CarItem component here, so reused objects keep the one they already
        // have.
        for (int i = 0; i < carArray.Length; i++)
        {
            GameObject obj = null;
            if (i < mCarList.Count)
            {
                obj = mCarList[i];
            }
            else
            {

                // The clone is parented under the Grid next to the template, and its scale and
                // local position are reset after parenting.
                obj = GameObject.Instantiate(carItem);
                obj.transform.SetParent(select_content);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.AddComponent<CarItem>();
                mCarList.Add(obj);
            }

            obj.SetActive(true);
            // Each item gets a fresh CarData holding the sprite, with the sprite asset's name used
            // as the car name.
            CarData data = new CarData();
            data.CarImage = carArray[i];
            data.CarName = carArray[i].name;
            obj.GetComponent<CarItem>().InitItem(data);
        }

        // Surplus items are hidden, not destroyed. For example, 5 items from an earlier enable
        // with 3 sprites now leaves items 3 and 4 inactive.
        for (int i = carArray.Length; i < mCarList.Count; i++)
        {
            mCarList[i].SetActive(false);
        }
    }


    void OnDisable()
    {
        
    }
}
