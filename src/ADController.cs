/*
 * Runs the reward-ad flow for the super-star offer. Each public entry hides the offer and
 * network-warning dialogs, then hands a private callback to ADMgr.ShowRewardAD, and that callback
 * applies the reward. The single path reopens the super-star panel, while the double path pays
 * twice the stored amount and shows the reward animation. Start publishes the component through
 * the static Instance.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ADController : MonoBehaviour {
    public static ADController Instance;
    private int _Money;

    public void Start()
    {
        Instance = this;
    }

    public void SuperStart_State_01_Collect()
    {
        GameManager._UiPanelManager.HideUI(UiId.Super_star_Dialog);
        GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog);

        ADMgr.Instance.ShowRewardAD(()=> { SuperStart_State_01_CallBack(); });
    }
    private void SuperStart_State_01_CallBack()
    {
        // Raises the counter by one only while it is below 1, so repeated rewards leave it at 1.
        if (UI_MainView.Instance.Ad_InterCount < 1) 
        {
            UI_MainView.Instance.Ad_InterCount++;
        }
        UI_MainView.Instance.CancleShowSuperStarBtn();
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("bonus");

        UI_MainView.Instance.ReOpenSuperStatPanel();
    }

    public void SuperStart_State_02_Double_Collect(int Money,Text goldText)
    {        
        // Kept in a field because the reward callback takes no arguments and runs later; a second
        // call before that overwrites the amount.
        _Money = Money;
        GameManager._UiPanelManager.HideUI(UiId.Super_star_Dialog);
        GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog);

        ADMgr.Instance.ShowRewardAD(() => { SuperStart_State_02_DoubleCallBack(); });
    }

    private void SuperStart_State_02_DoubleCallBack()
    {
        if (UI_MainView.Instance.Ad_InterCount < 1)
        {
            UI_MainView.Instance.Ad_InterCount++;
        }
        UI_MainView.Instance.CancleShowSuperStarBtn();
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("bonus");

        // For example, Money 300 adds 600 to gold, and the animation view receives "600|AD".
        UI_MainView.Instance.UpdateGlodeText(_Money*2);
        UI_MainView.Instance.ShowSuperStarCar();
        UI_MainView.Instance.CheckBottomBtnStaTe();
        UI_MainView.Instance.InvokSuperStar(true);
        //UI Anima
        GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, $"{_Money * 2}|AD");
    }
}
