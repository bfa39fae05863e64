/// <summary>
/// The shop an upgrade panel belongs to.
/// </summary>
public enum UpgradePanelType
{
    ArcaneUniversity,
    Hottdoggo,
    KitKat,
}
