/*
 * Sets the boss's life from the "PlayerLevel" pref when the scene starts. Levels up to 10 get
 * fixed values; above that, life is 21 plus 8 for each band counted as ceil(level / 5 - 1), so
 * level 11 gives ceil(1.2) = 2 and 37, and level 16 gives 3 and 45.
 */
using UnityEngine;

public class BossLife : MonoBehaviour
{
    public int BossLifeVal;
    public static BossLife Instance
    {
        get;
        private set;
    }
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        if (PlayerPrefs.GetInt("PlayerLevel") <= 3)
        {
            BossLifeVal = 18;
        }
        else if (PlayerPrefs.GetInt("PlayerLevel") <= 6)
        {
            BossLifeVal = 24;
        }
        else if (PlayerPrefs.GetInt("PlayerLevel") <= 10)
        {
            BossLifeVal = 29;
        }
        else
        {
            float totalBossDiffinLevel = float.MaxValue;
			totalBossDiffinLevel = Mathf.Ceil((float)PlayerPrefs.GetInt("PlayerLevel") / 5-1);
            print ( Mathf.Ceil(totalBossDiffinLevel) +"...."+(int)totalBossDiffinLevel+ "No....."+ (16 + 8 * (int)totalBossDiffinLevel));
            BossLifeVal = 16+8*(int)totalBossDiffinLevel+5;
        }
    }
}
