/*
 * Asset type that can be created from the MyAssets menu; it declares no fields.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "MyAssets/PlayerInfoData")]
public class PlayerInfoData : ScriptableObject
{
    

    
}
