/*
 * Instance is the last awoken manager; AddMoney adds to saved Money, which starts at 0.
 */
using UnityEngine;

public class MoneyManager : MonoBehaviour
{
    public static MoneyManager Instance
    {
        get;
        private set;
    }
    private void Awake()
    {
        Instance = this;
    }
    public void AddMoney(int money)
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + money);
    }
}
