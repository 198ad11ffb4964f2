namespace FOG.Interfaces
{
    /// <summary>
    /// Legend area of the profile curves.
    /// </summary>
    public interface IProfileCurveLegendArea : IResizableArea
    {
        System.Drawing.Size GetRequiredSize(ISimpleDrawer simpleDrawer);
    }
}
