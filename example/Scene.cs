// The scene that the engine would load, built in code: the game's objects, their fields and
// their wiring. Objects are filled while inactive, then activated, so Awake finds its fields.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public readonly BlackListManager blackList;
    public readonly BlackListReward reward;
    public readonly GunStore gunStore;

    public Scene(string[] claims)
    {
        gunStore = Add<GunStore>("GunStore");
        gunStore.GunList = Enumerable.Range(0, 36).Select(id => new GunStore.Gun()).ToArray();

        blackList = Add<BlackListManager>("BlackListManager");
        blackList._pm = Add<PlayerLevelManager>("PlayerLevelManager");
        // Group 0 holds the bosses of levels 1-3, group 1 levels 4-6, group 2 levels 7-10, and
        // each later group g levels 5g-4 to 5g.
        blackList.Bosses = Enumerable.Range(0, 21).Select(g => new BlackListManager.Boss
        {
            LevelBosses = Enumerable.Range(g < 3 ? 1 + 3 * g : 5 * g - 4, g < 2 ? 3 : g == 2 ? 4 : 5)
                .Select(level => new BlackListManager.blackListBoss { BossObject = new Sprite("Boss " + level), Name = "Boss " + level, levelNo = level })
                .ToArray()
        }).ToArray();
        blackList.blackListBossPanel = Enumerable.Range(1, 5).Select(i =>
        {
            GameObject panel = new GameObject("Boss panel " + i);
            Child(panel, "Picture").AddComponent<Image>();
            Child(panel, "Name").AddComponent<Text>();
            Child(panel, "Defeated");
            return panel;
        }).ToArray();
        blackList.blackListPopup = new GameObject("Popup");
        blackList.blackListPopup.SetActive(false);
        blackList.closeBtnObject = new GameObject("Close");
        blackList.claimBtn = new GameObject("Claim");
        blackList.unClaimBtn = new GameObject("Unclaim");

        // The roulette stays inactive until the claim button is pressed.
        reward = Add<BlackListReward>("BlackListReward");
        reward.gunStore = gunStore;
        GameObject slots = new GameObject("Claim slots");
        reward.blackListClaimObject = Enumerable.Range(1, 4).Select(i =>
        {
            GameObject slot = Child(slots, "Slot " + i);
            Child(slot, "Loading");
            return slot;
        }).ToArray();
        int[] gunIds = Enumerable.Range(9, 9).Concat(Enumerable.Range(27, 9)).ToArray();
        reward.blackListGunImg = gunIds.Select(id => new Sprite("Gun " + id)).ToArray();
        reward.gunName = gunIds.Select(id => "Gun " + id).ToArray();
        reward.blackListGunRewardImg = new GameObject("Reward picture").AddComponent<Image>();
        reward.blackListGunRewardText = new GameObject("Reward name").AddComponent<Text>();
        reward.claimValue = claims;

        Component[] active = { gunStore, blackList._pm, Add<MoneyManager>("MoneyManager"), Add<BossLife>("BossLife"), Add<FPS_Controller>("FPS"), blackList };
        foreach (Component component in active)
            component.gameObject.SetActive(true);
    }

    // What the claim button does in the scene.
    public void PressClaim()
    {
        reward.gameObject.SetActive(true);
    }

    // The claim slot whose highlight is on: where the roulette stopped.
    public int HighlightedSlot() =>
        System.Array.FindIndex(reward.blackListClaimObject, claim => claim.transform.Find("Loading").gameObject.activeSelf);

    public int[] BoughtGuns() =>
        Enumerable.Range(0, gunStore.GunList.Length).Where(id => gunStore.GunList[id].Bought).ToArray();

    static T Add<T>(string name) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
