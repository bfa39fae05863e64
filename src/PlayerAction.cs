/// <summary>
/// Rewired action ids of the player maps; each value equals the id of its action in
/// RewiredConsts.Action, since the code casts these to int for Rewired.
/// </summary>
public enum PlayerAction
{
    MoveHorizontal = RewiredConsts.Action.Move_Horizontal,
    MoveVertical = RewiredConsts.Action.Move_Vertical,
    Attack = RewiredConsts.Action.Attack,
    Roll = RewiredConsts.Action.Roll,
    Submit = RewiredConsts.Action.Interact,
    Action = RewiredConsts.Action.Swap_Character,
    Spell1 = RewiredConsts.Action.Spell1,
    Spell2 = RewiredConsts.Action.Spell2,
    Spell3 = RewiredConsts.Action.Spell3,
    Spell4 = RewiredConsts.Action.Spell4,
    Map = RewiredConsts.Action.ToggleInventory,
    Options = RewiredConsts.Action.Pause,
    Select = RewiredConsts.Action.UISubmit,
    Back = RewiredConsts.Action.UICancel,
    Right = RewiredConsts.Action.UIHorizontal,
    Up = RewiredConsts.Action.UIVertical,
    DialogueStart = RewiredConsts.Action.UITopLeft,
    DialogueStartAlt = RewiredConsts.Action.UITopRight,
    DialogueDown = RewiredConsts.Action.UIBottomLeft,
    DialogueDownAlt = RewiredConsts.Action.UIBottomRight,
    EquipSwap = RewiredConsts.Action.UISwap,
    Subset = RewiredConsts.Action.UISort,
    Chime = RewiredConsts.Action.UIExit,
    Equip1 = RewiredConsts.Action.UISpell1,
    Equip2 = RewiredConsts.Action.UISpell2,
    Equip3 = RewiredConsts.Action.UISpell3,
    Equip4 = RewiredConsts.Action.UISpell4,
}
