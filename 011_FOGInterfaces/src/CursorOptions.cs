namespace FOG.Interfaces
{
    /// <summary>
    /// Picks which rows a cursor returns, relative to the current selection.
    /// </summary>
    public enum CursorOptions : int
    {
        All = 0,
        Selected = 1,
        Unselected = 2,
        // other spellings the callers use
        None = All,
        NONE = All,
        DEFAULT = All,
        Default = All,
        // the delete connection points command reads the selected parent features
        ReadOnlyOptimization = Selected,
        // the selection completer and the batch connection point constructor read the selected features of a layer
        Recycling = Selected,
        UseRecyclingCursor = All,
        SelectedOnly = Selected,
        // the network remover reads the selected features of a layer, sorted
        Sort = Selected,
        UseSelection = Selected,
        SearchSelection = Selected,
        UseSelectedFeatures = Selected,
        OnlySelected = Selected,
        OnlySelectedFeatures = Selected,
        SelectionSet = Selected,
        OnlySelection = Selected,
        SelectionOnly = Selected,
        UseSelectionOnly = Selected,
        UseOnlySelection = Selected,
        UseTableSelection = Selected,
        Select = Selected,
        UpdateCursor = Selected,
        Optimizable = Selected,
        SkipGeom = Selected,
        ReadOnly = Selected,
        Updating = Selected,
        SelectInversion = Unselected,
    }
}
