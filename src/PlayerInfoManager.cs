/*
 * Lazily created singleton over PlayerPrefs. Each Add method reads the stored gold or diamond
 * count, with a missing key reading as 0, and writes back the sum. GetPlayerInfoData reads both
 * counts into a new PlayerData.
 */
using UnityEngine;

public class PlayerInfoManager
{

    private static PlayerInfoManager instance;

    public static PlayerInfoManager GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerInfoManager();
        }
        return instance;
    }

    public int PlayerGold { get; set; }

    public int PlayerDiamond { get; set; }


    public void AddPlayerGold(int gold)
    {
        int playerGold = PlayerPrefs.GetInt("playerGold");

        PlayerPrefs.SetInt("playerGold", playerGold + gold);

    }

    public void AddPlayerDiamond(int diamond)
    {
        int playerDiamond = PlayerPrefs.GetInt("playerDiamond");

        PlayerPrefs.SetInt("playerDiamond", playerDiamond + diamond);
    }


    public PlayerData GetPlayerInfoData()
    {
        return new PlayerData() { Gold = PlayerPrefs.GetInt("playerGold"), Diamond = PlayerPrefs.GetInt("playerDiamond") };
    }


}
