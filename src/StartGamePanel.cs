/*
 * Hooks startGame_btn, found under the panel's first child, so that a click loads the GameStart
 * scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGamePanel : MonoBehaviour {

    Button startGame_btn;
    
    void Start ()
    {
        startGame_btn = transform.GetChild(0).Find("startGame_btn").GetComponent<Button>();
        startGame_btn.onClick.AddListener(OnStartGameBtnClick);
    }

    void OnStartGameBtnClick()
    {
        SceneManager.LoadSceneAsync("GameStart");
    }

}
