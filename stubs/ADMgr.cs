// Stand-in for the ad and analytics service: ads are always ready and always watched to the end; events are logged.
using System.Collections;
using UnityEngine;

/// <summary>Ad and analytics service.</summary>
public class ADMgr : MonoBehaviour
{
    public static ADMgr Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Whether a rewarded ad can be shown; always true.</summary>
    public bool IsReawardReadly()
    {
        return true;
    }

    /// <summary>Whether an interstitial ad can be shown; always true.</summary>
    public bool IsInterReadly()
    {
        return true;
    }

    /// <summary>Shows a rewarded ad; onRewarded runs next frame, when the ad has been watched.</summary>
    public void ShowRewardAD(System.Action onRewarded)
    {
        StartCoroutine(Reward(onRewarded));
    }

    /// <summary>Runs onRewarded one frame later.</summary>
    private IEnumerator Reward(System.Action onRewarded)
    {
        yield return null;
        onRewarded();
    }

    /// <summary>Shows an interstitial ad.</summary>
    public void ShowInterstitialAD()
    {
        Debug.Log("ADMgr.ShowInterstitialAD()");
    }

    /// <summary>Opens a mail to support.</summary>
    public void SendEmail()
    {
        Application.OpenURL("mailto:support@example.com");
    }

    /// <summary>Logs that a rewarded ad was watched at placement.</summary>
    public void SendGameEven_Active_Rewardvideo(string placement)
    {
        Debug.Log("ADMgr.SendGameEven_Active_Rewardvideo(" + placement + ")");
    }

    /// <summary>Logs that an interstitial ad was shown at placement.</summary>
    public void SendGameEven_Active_Interstitial(string placement)
    {
        Debug.Log("ADMgr.SendGameEven_Active_Interstitial(" + placement + ")");
    }

    /// <summary>Logs a tutorial step.</summary>
    public void SendGameEven_User_Guide(string step)
    {
        Debug.Log("ADMgr.SendGameEven_User_Guide(" + step + ")");
    }

    /// <summary>Logs a collection category being opened.</summary>
    public void SendGameEven_Category_Check(string category)
    {
        Debug.Log("ADMgr.SendGameEven_Category_Check(" + category + ")");
    }

    /// <summary>Logs a car unlock.</summary>
    public void SendGameEven_Car_Unlock(int carId)
    {
        Debug.Log("ADMgr.SendGameEven_Car_Unlock(" + carId + ")");
    }

    /// <summary>Logs the player's food level.</summary>
    public void SendGameEven_Food_Level(int level)
    {
        Debug.Log("ADMgr.SendGameEven_Food_Level(" + level + ")");
    }

    /// <summary>Logs a gold car collect (kind 1) or double (kind 2).</summary>
    public void SendGameEven_Goldcar_Active(int kind, bool adReady)
    {
        Debug.Log("ADMgr.SendGameEven_Goldcar_Active(" + kind + ", " + adReady + ")");
    }

    /// <summary>Logs a level-up collect.</summary>
    public void SendGameEven_Level_Collect(int money, bool rewardReady, bool interReady, int kind)
    {
        Debug.Log("ADMgr.SendGameEven_Level_Collect(" + money + ", " + rewardReady + ", " + interReady + ", " + kind + ")");
    }

    /// <summary>Logs an offline earnings collect.</summary>
    public void SendGameEven_Offline_Collect(int money, bool adReady, int kind)
    {
        Debug.Log("ADMgr.SendGameEven_Offline_Collect(" + money + ", " + adReady + ", " + kind + ")");
    }

    /// <summary>Logs a lucky wheel spin with the diamonds held.</summary>
    public void SendGameEven_Play_Wheel(int diamonds)
    {
        Debug.Log("ADMgr.SendGameEven_Play_Wheel(" + diamonds + ")");
    }

    /// <summary>Logs a device start.</summary>
    public void SendGameEven_New_Device()
    {
        Debug.Log("ADMgr.SendGameEven_New_Device()");
    }
}
