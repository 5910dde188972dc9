/*
 * Plays this object's AudioSource on every click of its Button, registering the listener once in
 * Awake.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI; //记得加这个

public class ButtonClickAudio : MonoBehaviour
{
    private void Awake()
    {
        //给button添加事件监听方法，每次点击button都会执行
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            gameObject.GetComponent<AudioSource>().Play();
        });
    }
}
