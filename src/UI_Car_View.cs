/*
 * Shows a popup for a car identified by an ID, loading its sprite from Resources under "Car/" and
 * its name and text from the car data. When the show value carries more than one part, the popup
 * is marked as a new car and, on close, the car icon is flown to the main view while the popup
 * animates out.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UI_Car_View : UIBase
{
    Image BG_Image;
    Color RecoedViewColor;
    Transform BG_Trans;
    public GameObject NewGo;
    public Image CarImage;
    public Text NameText;
    public Text DecText;
    public Text NewText;
    private Sprite _sprite;
    bool IsNeedClone;
    bool IsClick;
    public override void OnInit()
    {
        Color tempColor = gameObject.GetComponent<Image>().color;
        RecoedViewColor = new Color(tempColor.r, tempColor.g, tempColor.b, 0);

    }

    public override void OnShow(string value = null)
    {


        // The value is split on '_' and empty pieces are dropped. The first piece must parse as an
        // int car ID. A value such as "7" shows an existing car, while "7_1" or any other value
        // with a second piece takes the new-car branch.
        string[] parts = value.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        int carID = int.Parse(parts[0]);

        if (parts.Length == 1)
        {
            NewGo.SetActive(false);
            NewText.text = "CAR";
            IsNeedClone = false;
        }
        else
        {
            NewGo.SetActive(true);
            NewText.text = "GET NEW CAR";
            IsNeedClone = true;
        }


        if (BG_Trans == null)
            BG_Trans = transform.GetChild(0);
        if (BG_Image == null)
            BG_Image = GetComponent<Image>();


        IsClick = false;
        // HideView ends with the panel at zero scale, so it is reset to full size on each show.
        BG_Trans.localScale = Vector3.one;

        _sprite = Resources.Load<Sprite>("Car/" + carID);
        CarImage.overrideSprite = _sprite;
        CarData carData = GameManager._DataMgr.GetCarDataByID(carID);
        NameText.text = carData.name;
        // The description and the addgold value are joined directly, with no separator between
        // them.
        DecText.text = string.Format("{0}{1}", carData.desc, carData.addgold);
    }

    public void OnCloseClick()
    {
        if (IsClick)
            return;
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn", 1.0f, null);
        StartCoroutine(HideView());
        // The icon flight runs as a coroutine on UI_MainView, so it continues after this popup is
        // hidden and its own coroutines end.
        if (IsNeedClone)
            UI_MainView.Instance.StartCoroutine(UI_MainView.Instance.NewCarOrFood_Icon_DoMove(CarImage.transform, _sprite));
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.2f);
        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(this.id);

    }
}
