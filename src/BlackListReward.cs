/*
 * Runs the blacklist reward roulette each time the object is enabled. OnEnable drops guns the
 * store marks bought, picks one remaining gun to show as the prize, shuffles the claim slots
 * together with their values, and draws the stopping slot and the lap count. Update then moves a
 * highlight across the slots until both are reached and grants either the gun through gunStore or
 * money. After one second a coroutine closes the popup through BlackListManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlackListReward : MonoBehaviour
{
    private int[] decklist = new int[] { 0, 1, 2, 3 };
    public GunStore gunStore;
    int tempGO;
    public GameObject[] blackListClaimObject;
    public Sprite[] blackListGunImg;
    public string[] gunName;
    public Image blackListGunRewardImg;
    public Text blackListGunRewardText;
    public string[] claimValue;
    int blackListGunId;
    int getRewardNo;
    /// <summary>
    /// Gun ids offered as prizes; the static array keeps the listed order for lookups while the
    /// list copy below loses bought ids.
    /// </summary>
    static readonly int[] blackListGunIds = { 9, 10, 11, 12, 13, 14, 15, 16, 17, 27, 28, 29, 30, 31, 32, 33, 34, 35 };
    List<int> blackListGunIdArray = new List<int>(blackListGunIds);

    private bool isClaimBtnClick;
    private int lapsToStop;
    int lapCount;
    int generateRange;
    bool lapCounted;
    int tempint;

    int index;
    void Start()
    {

    }


    private void OnEnable()
    {
        // i is stepped back after a removal so the element shifted into slot i is checked too.
        for (int i = 0; i < blackListGunIdArray.Count; i++)
        {
            if (gunStore.GunList[blackListGunIdArray[i]].Bought)
            {
                blackListGunIdArray.RemoveAt(i);
                i--;
            }
        }
        // When every gun is bought, no prize is picked and the image and text keep what they
        // showed before.
        if (blackListGunIdArray.Count > 0)
        {
            generateRange = UnityEngine.Random.Range(0, blackListGunIdArray.Count);
            blackListGunId = blackListGunIdArray[generateRange];
            // The image and name arrays line up with the gun ids as first listed.
            int shownGun = System.Array.IndexOf(blackListGunIds, blackListGunId);
            blackListGunRewardImg.sprite = blackListGunImg[shownGun];
            blackListGunRewardText.text = gunName[shownGun];
        }
        Shuffle();
        ShuffleObject(blackListClaimObject, claimValue);
        // Slot where the highlight stops, and how many passes over the last slot come first: 1 to
        // 3, since the int upper bound is exclusive.
        getRewardNo = UnityEngine.Random.Range(0, decklist.Length);
        lapsToStop = UnityEngine.Random.Range(1, 4);
        lapCount = 0;
        tempGO = 0;
        isClaimBtnClick = true;
        lapCounted = false;
        tempint = 0;
        index = 0;
    }
    void Update()
    {
        if (isClaimBtnClick)
        {
            tempint = index;
            // The highlight moves five slots a second: at 2.5 s since level load, index is 12 % 4
            // = 0.
            index = (int)(Time.timeSinceLevelLoad * 5);
            index = index % decklist.Length;
            for (int i = 0; i < decklist.Length; i++)
            {
                blackListClaimObject[i].transform.Find("Loading").gameObject.SetActive(i == index);
            }

            if ((decklist.Length - 1) != index)
            {
                lapCounted = false;
            }
            // lapCounted lets each stay on the last slot count as one lap, however many frames
            // it lasts.
            if (index == decklist.Length - 1 && !lapCounted)
            {
                lapCount++;
                lapCounted = true;
            }
            // Example: with lapsToStop 2 and getRewardNo 1, the roulette stops on slot 1 just
            // after the highlight passes slot 3 for the second time.
            if (lapCount == lapsToStop && index == getRewardNo)
            {
                // Cleared first so later frames skip the roulette and the reward is granted once.
                isClaimBtnClick = false;

                if (claimValue[getRewardNo] == "Gun")
                {
                    if (blackListGunIdArray.Count > 0)
                        gunStore.BuyButton(blackListGunId);
                }
                else
                {
                    int tempVal;
                    // A value that is not a number gives 0 money.
                    int.TryParse(claimValue[getRewardNo], out tempVal);
                    MoneyManager.Instance.AddMoney(tempVal);
                }
                StartCoroutine(waiting());

                return;
            }

        }
    }
    IEnumerator waiting()
    {
        yield return new WaitForSeconds(1f);
        BlackListManager.Instance.disablePopupWithNext();
        gameObject.SetActive(false);
    }
    public void Shuffle()
    {
        for (int i = 0; i < decklist.Length; i++)
        {
            int r = Random.Range(0, decklist.Length);
            tempGO = decklist[r];
            decklist[r] = decklist[i];
            decklist[i] = tempGO;
        }
    }
    /// <summary>
    /// Shuffles slots and their values with the same swaps so each value stays with its slot; k
    /// runs from 0 to j - 1, and SetSiblingIndex reorders the objects on screen to match.
    /// </summary>
    void ShuffleObject(GameObject[] blackListClaimObject, string[] val)
    {
        for (int j = blackListClaimObject.Length - 1; j > 0; j--)
        {
            int k = UnityEngine.Random.Range(0, j);
            GameObject obj = blackListClaimObject[j];
            string tobj = val[j];
            blackListClaimObject[j] = blackListClaimObject[k];
            blackListClaimObject[k] = obj;
            val[j] = val[k];
            val[k] = tobj;
            blackListClaimObject[j].transform.SetSiblingIndex(j);

        }
    }
}
