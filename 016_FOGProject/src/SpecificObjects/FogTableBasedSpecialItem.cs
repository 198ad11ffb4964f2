namespace FOG.Project.SpecificObjects
{
    /// <summary>
    /// Base of the table-based special items of a dataset: the table values edited in memory are
    /// written to the item's row by ApplyTableChanges before the dataset is saved.
    /// </summary>
    public abstract class FogTableBasedSpecialItem
    {
        public abstract void ApplyTableChanges();
    }
}
