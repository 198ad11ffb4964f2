using FOG.Interfaces;
using FOG.Project.HystemExtran7.SpecificObjects;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Parameters.ModelGeneration
{
  /// <summary>
  /// Dataset of <see cref="He7ModelGeneratorDataset"/>.
  /// </summary>
  internal sealed class He7ModelGeneratorDataset : He7IndependentSpecificObjectDataset<IHe7ModelGeneratorParameters>
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="He7ModelGeneratorDataset"/> class.
    /// </summary>
    public He7ModelGeneratorDataset(IFogStructure structure)
      : base(structure)
    { }

    #endregion Constructors

    #region Protected properties

    /// <summary>
    /// Gets the name of the element.
    /// </summary>
    protected override string ElementName
    {
      // The element name is shared with He7ModelGeneratorParameterSet, so both address the same
      // stored element; change them together.
      get { return Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEMENT_NAME; }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Creates the new item.
    /// </summary>
    /// <returns>Created item.</returns>
    protected override IHe7ModelGeneratorParameters CreateNewItem(IFogRow newItemFogRow)
    {
      // Every item this dataset creates wraps the row handed in by the base class, so item values
      // live in that row rather than in separate fields.
      return new He7ModelGeneratorParameters(newItemFogRow);
    }

    /// <summary>
    /// Called when this instance is saving.
    /// </summary>
    protected override void OnSaving()
    { }

    /// <summary>
    /// Called when this instance has been saved.
    /// </summary>
    protected override void OnSaved()
    { }

    #endregion
  }
}
