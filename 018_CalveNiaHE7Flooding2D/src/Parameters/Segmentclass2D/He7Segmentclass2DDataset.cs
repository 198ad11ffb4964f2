using FOG.Interfaces;
using FOG.Project.HystemExtran7.SpecificObjects;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.Parameters.Segmentclass2D
{
  /// <summary>
  /// Dataset of <see cref="He7Segmentclass2DDataset" />.
  /// </summary>
  internal sealed class He7Segmentclass2DDataset : He7IndependentSpecificObjectDataset<IHe7Segmentclass2D>
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="He7Segmentclass2DDataset" /> class.
    /// </summary>
    public He7Segmentclass2DDataset(IFogStructure structure)
      : base(structure)
    { }

    #endregion Constructors

    #region Protected properties

    /// <summary>
    /// Gets the name of the element.
    /// </summary>
    protected override string ElementName
    {
      // Must match the element name set in He7Segmentclass2DParameterSet.
      get { return Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME; }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Called when this instance is saving.
    /// </summary>
    protected override void OnSaving()
    {
    }

    /// <summary>
    /// Called when this instance has been saved.
    /// </summary>
    protected override void OnSaved()
    {
    }

    /// <summary>
    /// Creates the new item.
    /// </summary>
    /// <returns>Created item.</returns>
    protected override IHe7Segmentclass2D CreateNewItem(IFogRow newItemFogRow)
    {
      // Items wrap the row supplied by the base class, so edits go straight into that row.
      return new He7Segmentclass2D(newItemFogRow);
    }

    #endregion
  }
}
