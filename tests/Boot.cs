using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does (scene "Main" on a save folder) and drives it as a player would:
/// simulated touches, the view's own buttons, the panels' handlers.
/// </summary>
public static class Boot
{
    /// <summary>A new game on a fresh save folder, run until the houses are set up; returns the folder.</summary>
    public static string NewGame()
    {
        string save = Folder();
        Start(save);
        return save;
    }

    /// <summary>A fresh save folder, with PlayerPrefs pointing at it (to write a save before the game starts).</summary>
    public static string Folder()
    {
        string save = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = save;
        Engine.Reset();
        return save;
    }

    /// <summary>A save past the tutorial at the given house level, with gold, started.</summary>
    public static string Game(int houseLevel, ulong gold)
    {
        string save = Folder();
        PlayerPrefs.SetInt("SBVersion", 301);
        PlayerPrefs.SetInt("GuidState", 6);
        PlayerPrefs.SetInt("HouseLevel", houseLevel);
        PlayerPrefs.SetString("PlayerGolde", gold.ToString());
        PlayerPrefs.Save();
        Start(save);
        return save;
    }

    /// <summary>Starts the game on the save folder as a new launch does. The engine keeps static fields between
    /// scenes, as Unity does, so the game's own static state is cleared first, as GMTools.ResetPlayerData does.</summary>
    public static void Start(string save)
    {
        DataMgr.PlayerHaveFoodList.Clear();
        DataMgr.PlayerClickFoodList.Clear();
        DataMgr.PlayerHaveCarList.Clear();
        DataMgr.PlayerClickCarList.Clear();
        DataMgr.BuffList.Clear();
        DataMgr.FoodSpriteDic.Clear();
        DataMgr.NewFoodSpriteDic.Clear();
        SpawnMgr.AllCarList.Clear();
        SpawnMgr.AllSpecCarList.Clear();
        SpawnMgr.GoldCarList.Clear();
        SpawnMgr.IsAllowGenCar = true;
        SpawnMgr.IsZeroGenCar = false;
        SpawnMgr.IsGoldCarClick = false;
        SpawnMgr.GoldCarContinusTimes = 0;
        Application.persistentDataPath = save;
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Program.RegisterMain();
        SceneManager.LoadScene("Main");
        RunUntil(() => GameManager._HouseMgr.IsSetUpHouseFinish, 5);
        Engine.Run(0.5f);
    }

    /// <summary>Closes the game as the host does on exit (it saves), then launches again on the same folder.</summary>
    public static void Restart(string save)
    {
        Engine.Background();
        PlayerPrefs.Save();
        Start(save);
    }

    public static PlayerData Player { get { return GameManager._DataMgr._PlayerData; } }

    public static void RunUntil(Func<bool> done, float maxSeconds)
    {
        for (float t = 0; t < maxSeconds && !done(); t += Engine.DeltaTime) Engine.Step();
        Assert.True(done(), "condition not reached in " + maxSeconds + " s");
    }

    /// <summary>A one-finger tap: Began on one frame, Ended on the next.</summary>
    public static void Tap(Vector2 screen)
    {
        Input.SetTouches(new Touch { fingerId = 0, position = screen, phase = TouchPhase.Began, deltaTime = Engine.DeltaTime });
        Engine.Step();
        Input.SetTouches(new Touch { fingerId = 0, position = screen, phase = TouchPhase.Ended, deltaTime = Engine.DeltaTime });
        Engine.Step();
        Input.SetTouches();
    }

    public static void TapWorld(Vector3 world)
    {
        Tap(GameManager._CarmerMgr.MainCamera.WorldToScreenPoint(world));
    }

    /// <summary>A tap on the top of the house in view.</summary>
    public static void TapHouse(int house)
    {
        TapWorld(GameManager._HouseMgr.HouseTrans[house].transform.position + new Vector3(0, 2.5f, 1));
    }

    /// <summary>Presses a button the player can see and use.</summary>
    public static void Click(Button button)
    {
        Assert.True(button.gameObject.activeInHierarchy, button.name + " is not shown");
        Assert.True(button.interactable, button.name + " is not interactable");
        button.onClick.Invoke();
    }

    /// <summary>The panel of that id if it was ever shown.</summary>
    public static T Panel<T>(UiId id) where T : UIBase
    {
        Transform t = GameObject.FindGameObjectWithTag("UIRoot").transform.Find(id.ToString());
        return t == null ? null : t.GetComponent<T>();
    }

    public static bool Showing(UiId id)
    {
        Transform t = GameObject.FindGameObjectWithTag("UIRoot").transform.Find(id.ToString());
        return t != null && t.gameObject.activeSelf;
    }

    /// <summary>A button under the object by name path.</summary>
    public static Button Button(Component root, string path)
    {
        Transform t = root.transform.Find(path);
        Assert.True(t != null, "no " + path);
        return t.GetComponent<Button>();
    }

    public static IEnumerable<Transform> Children(Transform t)
    {
        for (int i = 0; i < t.childCount; i++) yield return t.GetChild(i);
    }

    public static void NoErrors()
    {
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }
}
