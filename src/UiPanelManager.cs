using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the panels under the UI root. Each panel is created on its first show and then
/// kept and reused.
/// </summary>
public class UiPanelManager : MonoBehaviour
{
    private Dictionary<UiId, UIBase> _PanelDic = new Dictionary<UiId, UIBase>();

    /// <summary>
    /// Shows the panel in front of the others and passes it the value; a panel already showing
    /// gets OnShow again.
    /// </summary>
    public void ShowUI(UiId id, string value = null)
    {
        UIBase panel;
        if (!_PanelDic.TryGetValue(id, out panel))
        {
            panel = CreatePanel(id);
        }
        panel.gameObject.SetActive(true);
        panel.transform.SetAsLastSibling();
        panel.OnShow(value);
    }

    /// <summary>
    /// Whether the panel exists and is showing.
    /// </summary>
    public bool IsShowUI(UiId id)
    {
        UIBase panel;
        return _PanelDic.TryGetValue(id, out panel) && panel.gameObject.activeSelf;
    }

    /// <summary>
    /// Hides the panel if it exists and is showing; otherwise does nothing.
    /// </summary>
    public void HideUI(UiId id, string value = null)
    {
        if (IsShowUI(id))
        {
            UIBase panel = _PanelDic[id];
            panel.OnHide();
            panel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the panel named after the id under the UI root, or instantiates its view there, then
    /// activates it and runs its OnInit.
    /// </summary>
    private UIBase CreatePanel(UiId id)
    {
        Transform root = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Transform panelTrans = root.Find(id.ToString());
        if (panelTrans == null)
        {
            GameObject clone = Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + id));
            UIUtil.addChildToParent(root, clone.transform);
            clone.name = id.ToString();
            panelTrans = clone.transform;
        }
        panelTrans.gameObject.SetActive(true);
        UIBase panel = panelTrans.GetComponent<UIBase>();
        panel.id = id;
        panel.OnInit();
        _PanelDic.Add(id, panel);
        return panel;
    }
}
