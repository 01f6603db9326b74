/// <summary>
/// Names the five panels used as keys for panel paths and cached instances.
/// </summary>
public enum UIPanelType
{
    Main,
    Setting,
    Dialogue,
    Remember,
    Note,
}
