namespace FOG.Interfaces
{
    /// <summary>
    /// Tells how a project may be used under a demo license.
    /// </summary>
    public interface IDemoModeCondition
    {
        DemoModeUsage Check();
    }
}
