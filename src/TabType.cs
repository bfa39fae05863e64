/// <summary>
/// Upgrade panel tabs; each value is the index of its tab in TabsViewController.tabs.
/// </summary>
public enum TabType
{
    Helmet,
    Armor,
    Weapon,
    Spell,
}
