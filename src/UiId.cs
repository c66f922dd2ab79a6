/// <summary>
/// The panels UiPanelManager shows; each name is also the panel's object and view name.
/// </summary>
public enum UiId
{
    NetWarning_Dialog,
    UI_AnimaView,
    Gold_car_Dialog,
    Car_View,
    Player_Level_up_View,
    CheerView,
    house_Level_up_Dialog,
    BuffDrop_View,
    Food_Level_View,
    Super_star_Dialog,
    AchMent_View,
    Arrow_View,
    Food_View,
    HouseProfit_View,
    LeftBtsNotice_View,
    Loading_View,
    LucklyRound_View,
    OffLineEx_View,
    Offline_Dialog,
    Setting_Dialog,
    Share_Dialog,
}
