using FOG.Interfaces;
using FOG.Project.SpecificObjects.Parameters;
using FOG.Project.HystemExtran7.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.Parameters.Segmentclass2D
{
  /// <summary>
  /// <see cref="He7Segmentclass2DDataset"/> group box container.
  /// </summary>
  internal sealed class He7Segmentclass2DParameterSet : FogSingleDatasetParameterSet<IHe7Segmentclass2D>, IHe7Segmentclass2DParameterSet
  {

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="He7Segmentclass2DParameterSet"/> class.
    /// </summary>
    public He7Segmentclass2DParameterSet()
    {
      // The element name matches He7Segmentclass2DDataset so both address one element.
      ElementName = Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME; 
      Category = Resources.PARAMETERS_CATEGORY_MODELGENERATION;
      DisplayName = Resources.PARAMETERS_SEGMENTCLASS;
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Creates four elements that will eventually form the essence of this <see cref="FogSingleDatasetParameterSet{TFogItemInterface}"/>.
    /// </summary>
    protected override void CreateEssentialComponents()
    {
      base.CreateEssentialComponents();

      // Built after the base components so Structure is set.
      Dataset = new He7Segmentclass2DDataset(Structure);
    }

    public override IFogParameterControl CreateControl()
    {
      return new He7Segmentclass2DControl();
    }

    #endregion

    #region IHe7Segmentclass2DParameterSet Members

    /// <summary>
    /// Exposes the dataset to He7Segmentclass2DControl, which reads it through this interface.
    /// </summary>
    IFogUniqueIdRowProviderDataset<IHe7Segmentclass2D> IHe7Segmentclass2DParameterSet.Dataset
    {
      get { return Dataset; }
    }

    #endregion
  }
}
