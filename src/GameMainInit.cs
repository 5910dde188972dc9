/*
 * Spawns the player's car in Awake from the Prefab/Car/PlayerCar resources. It uses the car name
 * GameSceneManager holds, or a fixed default when that is empty, then sets name, scale, rotation
 * and position.
 */
using UnityEngine;

public class GameMainInit : MonoBehaviour {

    private string mCarName;
    private GameObject mCar;
    // Use this for initialization
    void Awake () {
        //是否是使用的普通模式，如果选择的自定义模式，则需要更换颜色。
        if (string.IsNullOrEmpty(GameSceneManager.GetInstance().SelectCar))
        {
            //加载默认的
            mCarName = "棕色SUV";
        }
        else
        {
            mCarName = GameSceneManager.GetInstance().SelectCar;
        }
        //select the default car and add it
        mCar = Instantiate(Resources.Load("Prefab/Car/PlayerCar/" + mCarName) as GameObject);
        mCar.name = mCarName;
        mCar.transform.localScale = Vector3.one * 0.2f;
        mCar.transform.localRotation = Quaternion.Euler(-90, 0, 90);
        mCar.transform.localPosition = Vector3.zero;
        // The component is added only when the prefab lacks one, so a prefab's own PlayerCtrl is
        // kept.
        if (mCar.GetComponent<PlayerCtrl>() == null)
        {
            mCar.AddComponent<PlayerCtrl>();
        }
        
	}
	
}
