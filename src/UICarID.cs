using UnityEngine;

/// <summary>
/// 图鉴汽车ID: the car of a collection-book item, passed to the book when the item is clicked.
/// </summary>
public class UICarID : MonoBehaviour
{
    [HideInInspector]
    public int CarID;
    [HideInInspector]
    public int OpenLevel;
    [HideInInspector]
    public float Rate;
    [HideInInspector]
    public string Name;

    public void OnClick()
    {
        UI_AchMent_View.Instance.OnCarItemClick(CarID, gameObject);
    }
}
