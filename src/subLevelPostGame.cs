/*
 * Post-game screen that loads saved progress and adds this match's EXP to the stored sublevel.
 * After two seconds it fills the bar one point per frame and raises the level on each full bar.
 * When the bar reaches the stored sublevel, it saves and returns to the menu five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class subLevelPostGame : MonoBehaviour
{
    public statTracker statTracker;
    public Slider subLevelBar;

    public TMPro.TMP_Text levelText;
    public TMPro.TMP_Text subLevelText;
    

    public float EXP;
    public float addedLvl;
    public bool sublevelBarActive;
    public bool sublevelBarDone;
    
    public void Start()
    {
        statTracker.LoadPlayer();
        
        subLevelBar.value = statTracker.sublevel;
        levelText.text = statTracker.level.ToString();
        subLevelText.text = statTracker.sublevel.ToString();
        
        // Example: 3 kills and 4 coins give 3 + 8 = 11 EXP. This is added to sublevel at once,
        // while the bar still shows the old value.
        EXP = statTracker.kills + (statTracker.coins * 2);
        statTracker.sublevel += EXP;

        Invoke("activateProgressbar", 2);
    }

    public void Update()
    {
        levelText.text = statTracker.level.ToString();
        subLevelText.text = addedLvl.ToString();
        
        // Fills one point per frame until the bar shows the stored sublevel.
        if(sublevelBarActive == true && subLevelBar.value < statTracker.sublevel)
        {
            subLevelBar.value = subLevelBar.value + 1;
            addedLvl = addedLvl + 1;
        }

        // On a full bar, the shown amount is subtracted from the stored sublevel and the level
        // rises, so the remainder fills again from zero. For example, max 100 and stored 130 leave
        // 30 to fill.
        if(subLevelBar.value >= subLevelBar.maxValue)
        {
            statTracker.sublevel = statTracker.sublevel - subLevelBar.value;
            addedLvl = 0;

            statTracker.level += 1;
            subLevelBar.value = 0;
        }


        

        if(sublevelBarActive == true)
        {
            // sublevelBarDone stops the save and the scheduled leave from running more than once.
            if(subLevelBar.value == statTracker.sublevel && !sublevelBarDone)
            {
                sublevelBarDone = true;
                Debug.Log("DONE");
                statTracker.SavePlayer(statTracker);
                Invoke("leaveToMenu", 5);

            }
        }
    }

    public void activateProgressbar()
    {
        sublevelBarActive = true;
    }

    public void leaveToMenu()
    {
        Cursor.lockState = CursorLockMode.None;
        PhotonNetwork.LoadLevel(0);
        PhotonNetwork.LeaveRoom();
        MenuManager.Instance.OpenMenu("loading");
    }
}
