/*
 * Shows a popup for one food, with its sprite, description, name and base price. On close it plays
 * the scale-and-fade exit and flies the food icon to the main view.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UI_Food_View : UIBase
{
    Image BG_Image;
    Color RecoedViewColor;
    Transform BG_Trans;
    int FoodID;
    public Image FoodIcon;
    public Text DecText;
    public Text NameText;
    public Text IncreaseMoneyText;
    private Sprite _sprite;
    FoodData foodData;
    bool IsClick;
    public override void OnInit()
    {
        Color tempColor = gameObject.GetComponent<Image>().color;
        RecoedViewColor = new Color(tempColor.r, tempColor.g, tempColor.b, 0);

    }

    public override void OnShow(string value = null)
    {
        this.FoodID = int.Parse(value);

        if (BG_Trans == null)
            BG_Trans = transform.GetChild(0);
        if (BG_Image == null)
            BG_Image = GetComponent<Image>();

        IsClick = false;
        BG_Trans.localScale = Vector3.one;
        _sprite = GameManager._DataMgr.GetFoodSprite(FoodID);
        foodData = GameManager._DataMgr.GetFoodDataByID(FoodID);
        FoodIcon.overrideSprite = _sprite;

        DecText.text = foodData.desc;

        // This popup shows the food's base price from the data, not the level-adjusted earnings
        // that the level view displays.
        IncreaseMoneyText.text = string.Format("{0}$", foodData.price);
        NameText.text = foodData.name;
    }

    public void OnCloseClick()
    {
        if (IsClick)
            return;
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn", 1.0f, null);
        StartCoroutine(HideView());
        // Unlike the car popup, the icon flight always runs here. It is started on UI_MainView so
        // it survives this popup being hidden.
        UI_MainView.Instance.StartCoroutine(UI_MainView.Instance.NewCarOrFood_Icon_DoMove(FoodIcon.transform, _sprite));
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.21f);
        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(this.id);

    }
}
