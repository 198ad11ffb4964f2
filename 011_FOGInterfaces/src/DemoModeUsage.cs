/*
 * Three demo-mode levels, Forbidden, Decreasive and Full as 0, 1 and 2, with alias names mapped
 * onto them.
 */
namespace FOG.Interfaces
{
    public enum DemoModeUsage : int
    {
        Forbidden,
        Decreasive,
        Full,
        // other spellings the callers use
        AvailableLimitedActionCount = Decreasive,
        /// <summary>
        /// Aliases are duplicate constants, so Enum.ToString may print any name sharing a value,
        /// and a switch may list only one name per value.
        /// </summary>
        ViewOnly = Decreasive,
        Available = Decreasive,
        NotNeeds = Decreasive,
        OpenProject = Decreasive,
        Info = Decreasive,
        ReadOnly = Decreasive,
        READ = Decreasive,
        OnlyEditActions = Decreasive,
        DataAndActions = Decreasive,
        None = Decreasive,
        GoesWithout = Decreasive,
        DEMO_SELECTION = Decreasive,
        Violation = Decreasive,
        Never = Forbidden,
        AllProhibitsed = Forbidden,
        Allowed = Full,
    }
}
