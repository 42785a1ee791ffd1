/*
 * Shows the distance from the active player to the enemy on the HUD, keeps an interstitial ad
 * requested, and runs the win and lose endings. Both endings hide the control UI, disable player
 * input, show a result panel and, half a second later, show an ad unless ads were removed. A win
 * also adds 100 coins and records level progress in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
    public Text distanceLabel;
    public GameObject _enemyTargetReference;
    public GameObject currentActivePlayer;
    int earnedCoins;
    bool isAdRemove;
    void Awake()
    {
        // Read once in Awake, so ShowAdNow uses the value from the start of the scene.
        isAdRemove = PlayerPrefsHandler.GetBool("isAdsRemoved", false);
    }
    void Start()
    {
        // After a 1 second delay and then every 4 seconds, requests an interstitial if none is
        // ready.
        InvokeRepeating("AdInitializer", 1, 4);
        earnedCoins = PlayerPrefs.GetInt("EarnedCoins", 0);
    }

    void Update()
    {
        if (_enemyTargetReference && currentActivePlayer)
        {
            float distance = Vector3.Distance(currentActivePlayer.transform.position, _enemyTargetReference.transform.position);

            // The cast truncates toward zero, so 12.9 shows as 12m.
            int currentDistance = (int)distance;
            distanceLabel.text = currentDistance.ToString() + "m";
        }
    }

    void AdInitializer()
    {
        if (!AdMob.isInterstitalReady())
        {
            AdMob.requestInterstital(UtilityClass.android_Interstitial_ID, UtilityClass.IOS_Interstitial_ID);
        }
    }

    public void YouWin()
    {
        RobotControllerManager._instance.hudPanel.SetActive(false);
        RobotControllerManager._instance.carControllerUI.SetActive(false);
        RobotControllerManager._instance.RobotControllerUI.SetActive(false);
        RobotControllerManager._instance.player.GetComponent<FPSInputController>().enabled = false;
        // Skips the win panel and the rewards if either result panel is already showing, so a loss
        // cannot turn into a win.
        if (!RobotControllerManager._instance.failedPanel.activeInHierarchy && !RobotControllerManager._instance.missionCompletePanel.activeInHierarchy)
        {
            RobotControllerManager._instance.missionCompletePanel.SetActive(true);
            UnlockNextLevel();
        }
        Invoke("ShowAdNow", 0.5f);
    }

    public void YouLose()
    {
        RobotControllerManager._instance.hudPanel.SetActive(false);
        RobotControllerManager._instance.carControllerUI.SetActive(false);
        RobotControllerManager._instance.RobotControllerUI.SetActive(false);
        RobotControllerManager._instance.player.GetComponent<FPSInputController>().enabled = false;
        if (!RobotControllerManager._instance.missionCompletePanel.activeInHierarchy)
        {
            RobotControllerManager._instance.failedPanel.SetActive(true);
        }
        Invoke("ShowAdNow", 0.5f);
    }

    void ShowAdNow()
    {
        if (!isAdRemove)
        {
            AdMob.displayInterstital();
        }
    }

    void UnlockNextLevel()
    {
        earnedCoins += 100;
        PlayerPrefs.SetInt("EarnedCoins", earnedCoins);
        print("Cleared");
        int currentSelectedLevel = PlayerPrefs.GetInt("SelectedLevel", 1);
        int noOfLevelsACleared = PlayerPrefs.GetInt("NoOfLevelsCleared", 0);
        // Only ever raises the stored count: selecting level 3 with 2 cleared stores 3, while with
        // 5 cleared it keeps 5.
        if (noOfLevelsACleared <= currentSelectedLevel)
        {
            PlayerPrefs.SetInt("NoOfLevelsCleared", currentSelectedLevel);
        }
    }
}
