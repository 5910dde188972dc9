/*
 * Holds a car's sprite, background image and name for one menu entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarData 
{
    public Sprite CarImage { get; set; }

    public Image BgImage { get; set; }

    public string CarName { get; set; }

}
