/*
 * Seeds the saved playerCar list with one car name when no list exists yet.
 */
using UnityEngine;

public class InitGame : MonoBehaviour
{

    private void Awake()
    {

        if (!PlayerPrefs.HasKey("playerCar"))
        {
            PlayerPrefs.SetString("playerCar", "棕色SUV");//这是默认解锁的车
        }
    }




}
