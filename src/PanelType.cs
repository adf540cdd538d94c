/// <summary>
/// Views a panel can open on; GamePanel's back button passes Level to ChoosePanel.
/// </summary>
public enum PanelType
{
    Home,
    GameModel,
    Level,
}
