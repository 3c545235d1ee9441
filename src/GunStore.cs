/*
 * Keeps a bought flag for each gun id; BuyButton sets one.
 */
using UnityEngine;

public class GunStore : MonoBehaviour
{
    [System.Serializable]
    public class Gun
    {
        public bool Bought;
    }
    public Gun[] GunList;
    public void BuyButton(int id)
    {
        GunList[id].Bought = true;
    }
}
