/*
 * Builds the boss blacklist popup for the player's current level band, which it reads from the
 * "PlayerLevel" pref. bossPopup picks a group from Bosses and fills the first slots of
 * blackListBossPanel with each boss's sprite and name. It marks the bosses whose
 * "BlackList_<levelNo>" pref is 1 and shows the claim button only when all of them are marked. The
 * shared fields count, blackListNo and bossGroup carry that result to checkBossDefeat. On Awake,
 * if every boss in the band is marked, the popup opens, and disablePopupWithNext later closes it
 * and moves to the next level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BlackListManager : MonoBehaviour
{
    [System.Serializable]
    public class Boss
    {
        /// <summary>
        /// Bosses for one level band; bossPopup reads the first 3, 4 or 5 entries, so each group
        /// must hold at least that many.
        /// </summary>
        public blackListBoss[] LevelBosses;
    }
    [System.Serializable]
    public class blackListBoss
    {
        public Sprite BossObject;
        public string Name;
        /// <summary>
        /// Level whose completion defeats this boss; it keys the "BlackList_" pref and sets
        /// CurrentBossName when it equals PlayerLevel + 1.
        /// </summary>
        public int levelNo;
    }

    private int blackListNo;
    List<string> bossNames = new List<string>();
    public PlayerLevelManager _pm;
    public GameObject blackListPopup;
    public GameObject closeBtnObject;
    public GameObject[] blackListBossPanel;
    public GameObject claimBtn;
    public GameObject unClaimBtn;
    public Boss[] Bosses;
    int bossGroup;
    public static BlackListManager Instance
    {
        get;
        private set;
    }
    int count;
    /// <summary>
    /// Instance is set before the check so other scripts can reach the manager; the check already
    /// fills the panels, and openPopupAfterLevelComplete runs bossPopup again before showing them.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        if (checkBossDefeat())
        {
            openPopupAfterLevelComplete();
        }
    }
    void Start()
    {

    }
    void Update()
    {

    }
    public void bossPopup()
    {
        // count is reset so repeated calls, from Awake and again from openPopupAfterLevelComplete,
        // do not add up defeats.
        count = 0;
        if (PlayerPrefs.GetInt("PlayerLevel") < 3)
        {
            bossGroup = 0;
            blackListNo = 3;
            for (int i = 0; i < blackListNo; i++)
            {
                bossNames.Add(Bosses[bossGroup].LevelBosses[i].Name.ToString());
            }

        }
        else if (PlayerPrefs.GetInt("PlayerLevel") < 6)
        {
            bossGroup = 1;
            blackListNo = 3;
            for (int i = 0; i < blackListNo; i++)
            {
                bossNames.Add(Bosses[bossGroup].LevelBosses[i].Name.ToString());
            }

        }
        else if (PlayerPrefs.GetInt("PlayerLevel") < 10)
        {
            bossGroup = 2;
            blackListNo = 4;
            for (int i = 0; i < blackListNo; i++)
            {
                bossNames.Add(Bosses[bossGroup].LevelBosses[i].Name.ToString());
            }

        }
        else
        {
            // From level 10 each group covers five levels: a multiple of five gives level / 5 + 1
            // and any other level rounds up, so level 10 gives 3, levels 11 to 14 give ceil(2.2 to
            // 2.8) = 3, and level 15 gives 4.
            if (PlayerPrefs.GetInt("PlayerLevel") % 5 == 0)
            {
                float x = float.MaxValue;
                x = Mathf.Floor((float)(PlayerPrefs.GetInt("PlayerLevel") / 5));
                bossGroup = (int)x + 1;
                blackListNo = 5;
            }
            else {
				print((float)(PlayerPrefs.GetInt("PlayerLevel") / 5f)+ "....111111");
                float x1 = float.MaxValue;
				x1 = Mathf.Ceil((float)PlayerPrefs.GetInt("PlayerLevel")/5f);
                bossGroup = (int)x1 ;

                blackListNo = 5;
            }
            print (bossGroup + "..................." + Bosses[bossGroup].LevelBosses[0].Name);
            for (int i = 0; i < blackListNo; i++)
            {
                bossNames.Add(Bosses[bossGroup].LevelBosses[i].Name.ToString());
            }

        }
        for (int i = 0; i < blackListNo; i++)
        {
            // Panel children are used by position: 0 is the boss image, 1 the name text and 2 the
            // defeated marker.
            blackListBossPanel[i].transform.GetChild(0).GetComponent<Image>().sprite = Bosses[bossGroup].LevelBosses[i].BossObject;
            blackListBossPanel[i].transform.GetChild(1).GetComponent<Text>().text = Bosses[bossGroup].LevelBosses[i].Name.ToString();
            if (PlayerPrefs.GetInt("BlackList_" + Bosses[bossGroup].LevelBosses[i].levelNo, 0) == 1)
            {
                blackListBossPanel[i].transform.GetChild(2).gameObject.SetActive(true);
                count = count + 1;
            }
            else
            {
                blackListBossPanel[i].transform.GetChild(2).gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt("PlayerLevel") + 1 == Bosses [bossGroup].LevelBosses [i].levelNo) {
               
                CurrentBossName = Bosses[bossGroup].LevelBosses[i].Name.ToString();

            }
        }
        // The reward can be claimed only when every boss in the band is marked defeated.
        if (count == blackListNo)
        {
            claimBtn.SetActive(true);
            unClaimBtn.SetActive(false);
        }
        else
        {
            claimBtn.SetActive(false);
            unClaimBtn.SetActive(true);

        }
        // Panels past the band's boss count are hidden, so blackListBossPanel needs at least five
        // entries for bands from level 10.
        for (int i = 0; i < blackListBossPanel.Length; i++)
        {
            if (i < blackListNo)
            {
                blackListBossPanel[i].gameObject.SetActive(true);
            }
            else
            {
                blackListBossPanel[i].gameObject.SetActive(false);
            }
        }
        closeBtnObject.SetActive(true);
    }
    void enablePopup()
    {
        blackListPopup.SetActive(true);
        closeBtnObject.SetActive(true);
    }
    public void disablePopupWithNext()
    {
        blackListPopup.SetActive(false);
        closeBtnObject.SetActive(true);
       _pm.ChangeNextLevel();
    }
    public void openPopupAfterLevelComplete()
    {
        bossPopup();
        enablePopup();
        // Hides the close button that enablePopup has just shown, so this popup opens without it.
        closeBtnObject.SetActive(false);
    }
    /// <summary>
    /// Runs bossPopup for its side effects on the panels and buttons, then reports whether every
    /// boss in the current band is marked defeated.
    /// </summary>
    public bool checkBossDefeat()
    {
        bossPopup();
        if (count == blackListNo)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Set only when bossPopup finds a boss whose levelNo is the next level; otherwise it keeps its
    /// earlier value, or null before any match.
    /// </summary>
    string CurrentBossName;
    public string bossName()
    {
        return CurrentBossName;
    }
}
