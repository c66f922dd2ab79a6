/*
 * Holds a recipe item's food ID and passes clicks, together with the item's GameObject, to
 * UI_AchMent_View.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 菜谱图鉴食物ID
/// </summary>
public class FoodID : MonoBehaviour  {
    [HideInInspector]
    public int CurFoodID;
    [HideInInspector]
    public int OpenLevel;
    [HideInInspector]
    public string Des;

    public void OnClick()
    {
        UI_AchMent_View.Instance.OnFoodItemClick(CurFoodID, gameObject);
    }
}
