/*
 * Shows a short notice whose text and background shade come from a code string passed to OnShow.
 * It closes itself through the panel manager three seconds later, unless the button or an earlier
 * hide closes it first. The countdown runs as a named coroutine that OnShow restarts and OnHide
 * stops.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_NetWarning : UIBase
{
    public Text WaringText;
    Color orgColor,deepDarkColor;
    Image bgImage;
    public override void OnInit()
    {
		bgImage = transform.GetComponent<Image>();
		orgColor = bgImage.color;
		// Same colour as the prefab background but with alpha 0.948. The codes starting with
		// "Offline" use it, and the others keep the original colour.
		deepDarkColor = new Color(orgColor.r, orgColor.g, orgColor.b,0.948f);
	}
    public override void OnShow(string value = null)
    {
        if (string.IsNullOrEmpty(value)==true)
        {
			bgImage.color = orgColor;
			WaringText.text = "Ad Is Loading";
        }
        else
        {
            // A code that matches none of these branches keeps the text and colour from the
            // previous show.
            if (value=="NoDemond")
            {
				bgImage.color=orgColor;
				WaringText.text = "No Diamonds";
            }
            else if (value=="Offline")
            {
				bgImage.color = deepDarkColor;
				WaringText.text = "Offline business hours have been the maximum!";
            }
			else if (value == "Offline_NoDemond")
            {
				bgImage.color = deepDarkColor;
				WaringText.text = "No Diamonds";
			}
			else if (value == "Offline_Dark")
			{
				bgImage.color = deepDarkColor;
				WaringText.text = "Ad Is Loading";
			}
		}
		// Started by name so OnHide's StopAllCoroutines cancels it when the popup is closed early;
		// the countdown of an earlier show is stopped, so each show gets its 3 s.
		base.StopCoroutine("HideDialig");
		base.StartCoroutine("HideDialig");
    }
    IEnumerator HideDialig()
    {
        yield return new WaitForSeconds(3f);
        GameManager._UiPanelManager.HideUI(this.id);
    }
    public override void OnHide()
    {
        base.StopAllCoroutines();
    }

    public void OnHideClick()
    {
		GameManager._UiPanelManager.HideUI(this.id);
	}
}
