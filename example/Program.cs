// The host's part: saves the command line's values, loads the scene, runs frames at the real time
// they take and prints what each job did.
// Usage: dotnet run --project example -- LEVEL [DEFEATED] [BOUGHT] [CLAIMS]
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// Numbers splits argument arg on commas into ints, so "7,8" gives {7, 8}; a missing or empty
// argument gives an empty array, and int.Parse throws on any entry that is not a number.
if (args.Length == 0)
{
    Console.WriteLine("Usage: dotnet run --project example -- LEVEL [DEFEATED] [BOUGHT] [CLAIMS]");
    return 1;
}
int[] Numbers(int arg) => args.Length > arg && args[arg] != "" ? args[arg].Split(',').Select(int.Parse).ToArray() : new int[0];

// Saved values are written before the scene is built, because building it activates the objects
// and so runs their Awake and OnEnable.
PlayerPrefs.SetInt("PlayerLevel", int.Parse(args[0]));
foreach (int level in Numbers(1))
    PlayerPrefs.SetInt("BlackList_" + level, 1);
Scene scene = new Scene(args.Length > 3 ? args[3].Split(',') : new[] { "Gun", "100", "250", "500" });
// The ids index GunList, which Scene fills with 36 guns, so only ids 0 to 35 are valid.
foreach (int id in Numbers(2))
    scene.gunStore.GunList[id].Bought = true;

Stopwatch clock = Stopwatch.StartNew();
// Frame waits until 1/targetFrameRate seconds have passed since the last frame, then hands the
// measured time to Engine.Frame. At the default of -1 the limit is negative and there is no wait;
// at 600 the wait is about 1.67 ms.
void Frame()
{
    while (clock.Elapsed.TotalSeconds < 1.0 / Application.targetFrameRate)
        Thread.Yield();
    float seconds = (float)clock.Elapsed.TotalSeconds;
    clock.Restart();
    Engine.Frame(seconds);
}

// This first frame runs each active behaviour's Start and Update before the boss life and panels
// are read.
Frame();
BlackListManager blackList = scene.blackList;
Console.WriteLine("Boss life: " + BossLife.Instance.BossLifeVal);
foreach (GameObject panel in blackList.blackListBossPanel.Where(panel => panel.activeSelf))
    Console.WriteLine(panel.transform.GetChild(1).GetComponent<Text>().text + (panel.transform.GetChild(2).gameObject.activeSelf ? ": defeated" : ""));
Console.WriteLine((blackList.claimBtn.activeSelf ? "Claim" : "Unclaim") + " shown; close " + (blackList.closeBtnObject.activeSelf ? "shown" : "hidden") + "; popup " + (blackList.blackListPopup.activeSelf ? "open" : "closed"));
Console.WriteLine("Next boss: " + blackList.bossName());
if (blackList.claimBtn.activeSelf)
{
    BlackListReward reward = scene.reward;
    scene.PressClaim();
    Console.WriteLine("Gun on offer: " + reward.blackListGunRewardText.text);
    // The roulette deactivates its own object when it stops.
    while (reward.gameObject.activeSelf)
        Frame();
    int slot = scene.HighlightedSlot();
    Console.WriteLine("Stopped on slot " + (slot + 1) + ": " + reward.claimValue[slot]);
}
Console.WriteLine("Coins: " + PlayerPrefs.GetInt("Money") + "; bought guns: " + string.Join(",", scene.BoughtGuns()));
Console.WriteLine("PlayerLevel: " + PlayerPrefs.GetInt("PlayerLevel"));
// Frames keep running until one second of level time has passed, so the FPS indicator has drawn
// its label.
while (Time.timeSinceLevelLoad < 1)
    Frame();
Console.WriteLine("FPS: " + GUI.LastLabel);
return 0;
