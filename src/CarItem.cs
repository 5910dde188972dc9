/*
 * Drives one car-selection entry, and InitItem must run first. InitItem finds the child image,
 * name text, button and lock overlay, fills them from a CarData, and marks the car locked unless
 * its name is one of the entries in the dash-separated playerCar string saved in PlayerPrefs.
 * Clicking an unlocked entry stores its displayed name as the selected car in the shared
 * GameSceneManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarItem : MonoBehaviour
{
    Image bg_img;

    Image car_img;

    Text car_name_text;

    GameObject mlock;

    CarData mCarData;

    Button mItemBtn;

    CarStatus mCarStatus;



    void FindComponent()
    {

        car_img = transform.Find("car_img").GetComponent<Image>();

        car_name_text = transform.Find("name_bg_img").GetChild(0).GetComponent<Text>();

        mItemBtn = transform.GetComponent<Button>();

        // Removing the handler before adding it keeps repeated InitItem calls from stacking
        // duplicate click handlers.
        mItemBtn.onClick.RemoveListener(OnClickCarBtn);
        mItemBtn.onClick.AddListener(OnClickCarBtn);

        mlock = transform.Find("lock").gameObject;
    }

    void OnClickCarBtn()
    {

        if (mCarStatus == CarStatus._lock)
        {
            return;
        }

        GameSceneManager.GetInstance().SelectCar = car_name_text.text;

    }

    public void InitItem(CarData carData)
    {
        FindComponent();

        mCarData = carData;

        car_img.sprite = mCarData.CarImage;

        car_name_text.text = carData.CarName;

        mlock.SetActive(true);

        mCarStatus = CarStatus._lock;

        bool isUnLock = false;


        string playerCar = PlayerPrefs.GetString("playerCar");

        string[] cars = playerCar.Split('-');

        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i].Equals(carData.CarName))
            {
                isUnLock = true;
            }
        }

        if (isUnLock)
        {
            mCarStatus = CarStatus.unLock;
            mlock.SetActive(false);
        }


    }

}
