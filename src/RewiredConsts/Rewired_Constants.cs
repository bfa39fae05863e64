/*
 * Integer ids for Rewired input actions, action categories and players, so gameplay and UI code
 * can pass these constants to Rewired instead of names. Each action and player constant carries a
 * Rewired.Dev attribute recording its category and friendly name as metadata. The numbers are only
 * ids: they follow no order and have gaps.
 */
namespace RewiredConsts
{
    /// <summary>
    /// Action ids are grouped by category name: World for gameplay, UI for menus, System for Pause.
    /// Ids are not sequential (Spell1 is 19 but Spell2 is 30), so one spell's id can never be
    /// derived from another's by adding an offset.
    /// </summary>
    public static class Action {

        [Rewired.Dev.ActionIdFieldInfo(categoryName = "System", friendlyName = "Pause")]
        public const int Pause = 29;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Move Horizontal")]
        public const int Move_Horizontal = 0;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Move Vertical")]
        public const int Move_Vertical = 1;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Attack")]
        public const int Attack = 6;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Roll")]
        public const int Roll = 7;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Interact")]
        public const int Interact = 16;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Swap Character")]
        public const int Swap_Character = 18;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Spell1")]
        public const int Spell1 = 19;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Spell2")]
        public const int Spell2 = 30;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Spell3")]
        public const int Spell3 = 31;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "Spell4")]
        public const int Spell4 = 32;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "World", friendlyName = "ToggleInventory")]
        public const int ToggleInventory = 40;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UISubmit")]
        public const int UISubmit = 14;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UICancel")]
        public const int UICancel = 15;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UIHorizontal")]
        public const int UIHorizontal = 26;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UIVertical")]
        public const int UIVertical = 27;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UITopLeft")]
        public const int UITopLeft = 33;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UITopRight")]
        public const int UITopRight = 34;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UIBottomLeft")]
        public const int UIBottomLeft = 35;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UIBottomRight")]
        public const int UIBottomRight = 36;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UISwap")]
        public const int UISwap = 37;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UISort")]
        public const int UISort = 41;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UIExit")]
        public const int UIExit = 43;
        /// <summary>
        /// The UI spell ids also skip a value (47 then 49), so code mapping spell slots 1 to 4 onto
        /// actions needs an explicit table rather than a base id plus index.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UISpell1")]
        public const int UISpell1 = 46;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UISpell2")]
        public const int UISpell2 = 47;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UISpell3")]
        public const int UISpell3 = 49;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "UI", friendlyName = "UISpell4")]
        public const int UISpell4 = 50;
    }

    /// <summary>
    /// Category ids pair with the categoryName strings in the Action attributes; declaration order
    /// differs from numeric order, e.g. System is 3 while World is 1.
    /// </summary>
    public static class Category {

        /// <summary>
        /// No action in this file is tagged with the Default category.
        /// </summary>
        public const int Default = 0;
        public const int System = 3;
        public const int World = 1;
        public const int UI = 2;
    }

    /// <summary>
    /// Player ids are zero-based for human players, so "Player 1" has id 0 and "Player 2" has id 1.
    /// </summary>
    public static class Player {

        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "System")]
        public const int System = 9999999;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player 1")]
        public const int Player_1 = 0;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player 2")]
        public const int Player_2 = 1;
    }
}
