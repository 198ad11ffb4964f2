/*
 * Registers the model generator parameters as a single-dataset parameter set in the model
 * generation category. The set stores its data in a He7ModelGeneratorDataset built over the set's
 * Structure, and the user edits it through a He7ModelGeneratorControl.
 */
using FOG.Interfaces;
using FOG.Project.SpecificObjects.Parameters;
using FOG.Project.HystemExtran7.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.Parameters.ModelGeneration
{
  /// <summary>
  /// <see cref="He7ModelGeneratorDataset"/> group box container.
  /// </summary>
  internal sealed class He7ModelGeneratorParameterSet : FogSingleDatasetParameterSet<IHe7ModelGeneratorParameters>, IHe7ModelGeneratorParameterSet
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="He7ModelGeneratorParameterSet"/> class.
    /// </summary>
    public He7ModelGeneratorParameterSet()
    {
      ElementName = Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEMENT_NAME;
      Category = Resources.PARAMETERS_CATEGORY_MODELGENERATION;
      DisplayName = Resources.PARAMETERS_MODEL_GENERATOR;
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// The base setup runs first, then Dataset is assigned. The explicit interface property below
    /// exposes that same object.
    /// </summary>
    protected override void CreateEssentialComponents()
    {
      base.CreateEssentialComponents();

      Dataset = new He7ModelGeneratorDataset(Structure);
    }

    public override IFogParameterControl CreateControl()
    {
      return new He7ModelGeneratorControl();
    }

    #endregion

    #region IHe7ModelGeneratorParameterSet Members

    /// <summary>
    /// Explicit implementation, so callers holding IHe7ModelGeneratorParameterSet reach the dataset
    /// as a unique-ID row provider.
    /// </summary>
    IFogUniqueIdRowProviderDataset<IHe7ModelGeneratorParameters> IHe7ModelGeneratorParameterSet.Dataset
    {
      get { return Dataset; }
    }

    #endregion
  }
}
