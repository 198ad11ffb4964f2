/*
 * Five button kinds numbered 0 to 4, plus alias names mapped onto them. Comparisons see only the
 * number, so an alias is equal to its target and adds no kind of its own.
 */
namespace FOG.Interfaces
{
    public enum FogButtonTypes : int
    {
        Simple = 0,
        Radio = 1,
        Toolbar = 2,
        Form = 3,
        SimpleAlwaysEnabled = 4,
        // other spellings the callers use
        Command = Simple,
        /// <summary>
        /// Casting or parsing any alias in this block gives Simple (0).
        /// </summary>
        Button = Simple,
        NORMAL_BUTTON = Simple,
        RadioGroup = Radio,
        RadioButton = Radio,
        Group = Radio,
        GroupMember = Toolbar,
        AttachedToolbarButton = Toolbar,
        Combobox = Toolbar,
        CheckButton = Toolbar,
        CollapsedToolbar = Toolbar,
        CHECKED_BUTTON = Toolbar,
        Checked = Toolbar,
        ftDockableToolbar = Toolbar,
        ButtonWithPopUp = Toolbar,
        GROUPBOXSTART = Toolbar,
        ButtonWithMenu = Toolbar,
        ToggleForm = Form,
        DockedWindowButton = Form,
        FogTool = Form,
        /// <summary>
        /// ToolbarComboBox and NativeToolbarButton resolve to SimpleAlwaysEnabled (4), not to
        /// Toolbar (2).
        /// </summary>
        ToolbarComboBox = SimpleAlwaysEnabled,
        NativeToolbarButton = SimpleAlwaysEnabled,
    }
}
