/*
 * Lazily created shared holder where PlayerCtrl publishes the player object, its start position
 * and the camera position.
 */
using UnityEngine;
public class PlayerInfo 
{
    private static PlayerInfo instance;

    public static PlayerInfo GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerInfo();
        }
        return instance;
    }


    public GameObject Player { get; set; }

    public Vector3 PlayerPos { get; set; }

    public Vector3 CameraPos { get; set; }
}
