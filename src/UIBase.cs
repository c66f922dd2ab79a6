using UnityEngine;

/// <summary>
/// Base of every panel. UiPanelManager creates a panel once, calls OnInit, and then OnShow and
/// OnHide each time it shows or hides it.
/// </summary>
public class UIBase : MonoBehaviour
{
    /// <summary>
    /// The panel's id, set by UiPanelManager when it creates the panel.
    /// </summary>
    [HideInInspector]
    public UiId id;

    /// <summary>
    /// Runs once, after the panel is created and before its first OnShow.
    /// </summary>
    public virtual void OnInit()
    {
    }

    /// <summary>
    /// Runs on every show, also when the panel is already showing.
    /// </summary>
    public virtual void OnShow(string value = null)
    {
    }

    /// <summary>
    /// Runs on every hide, before the panel is deactivated.
    /// </summary>
    public virtual void OnHide()
    {
    }
}
