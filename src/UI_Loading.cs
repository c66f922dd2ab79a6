/*
 * Shows a loading panel that hides itself by its id two seconds after each show.
 */
using System.Collections;

public class UI_Loading : UIBase
{
    public override void OnShow(string value = null)
    {
        StartCoroutine("LateClose");
    }

    IEnumerator LateClose()
    {
        yield return new UnityEngine.WaitForSeconds(2f);
        GameManager._UiPanelManager.HideUI(id, null);
    }
}
