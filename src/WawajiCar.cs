/*
 * When this object enters a collider named "getAwardTrigger", it shows the award panel and records
 * its own GameObject name in the dash-separated car list that PlayerPrefs stores under
 * "playerCar". It then plays the UI camera's sound, fills the panel with the sprite at Resources
 * path UI/Car/<name>, and hides itself.
 */
using UnityEngine;

public class WawajiCar : MonoBehaviour {

    public string CarName;
    private GameObject mAwardPanel;
    // Use this for initialization
    void Start () {
        mAwardPanel = GameObject.Find("optionCanvas").transform.Find("awardPanel").gameObject;      
		
	}


    private void OnTriggerEnter(Collider other) {
        if (other.name == "getAwardTrigger") {
            bool isHasCar = false;           
            mAwardPanel.SetActive(true);
            string carStr = PlayerPrefs.GetString("playerCar");
            string[] carArr = carStr.Split('-');
            // An empty stored list splits into one empty entry, so the name is appended without a
            // duplicate check. For example, "" becomes "-carA", which later splits into "" and
            // "carA" and takes the checked branch.
            if (carArr.Length > 1) {
                for (int i = 0; i < carArr.Length; i++) {
                    if (carArr[i] == transform.name) {
                        isHasCar = true;
                        break;
                    }
                }
                if (!isHasCar) {
                    carStr = carStr + "-" + transform.name;
                    PlayerPrefs.SetString("playerCar", carStr);
                }
            } else {
                carStr = carStr + "-" + transform.name;
                PlayerPrefs.SetString("playerCar", carStr);
            }
            GameObject.Find("UiCamera").GetComponent<AudioSource>().Play();
            mAwardPanel.GetComponent<WawajiAwardPanel>().InitAwardPanel(Resources.Load<Sprite>("UI/Car/" + transform.name), transform.name);
            gameObject.SetActive(false);
        }
    }
}
