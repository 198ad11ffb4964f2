/*
 * Supplies this plugin's parameter sets to a host parameter-set list. Each call builds four new
 * sets (model generator, 2D ground class, 2D segment class and 2D simulation) and gives each the
 * target list as its Parent. It returns them in that order for the caller to add to the existing
 * sets. No set instance is reused between calls, and MethodType reports the provider as a
 * parameter-type plugin method.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Parameters.Groundclass2D;
using CalveNia.HE7Flooding2D.Parameters.ModelGeneration;
using CalveNia.HE7Flooding2D.Parameters.Segmentclass2D;
using CalveNia.HE7Flooding2D.Parameters.Simulation2D;

namespace CalveNia.HE7Flooding2D.Parameters
{
  /// <summary>
  /// Parametersets provider.
  /// </summary>
  internal class ParameterSetsProvider : IParameterSetsProvider
  {
    #region IParameterSetsProvider Member

    /// <summary>
    /// Gets the list fog parameter sets.
    /// </summary>
    /// <param name="targetParentParametersetList">The target parent parameterset list.</param>
    /// <returns>List of parameter sets to add to the existing.</returns>
    public List<IFogParameterSet> GetListFogParameterSets(IFogParameterSets targetParentParametersetList)
    {
      // The list order is the insertion order below. Parent is set in each object initializer, so
      // every set is linked to the target list before it is returned.
      var result = new List<IFogParameterSet>();
      IHe7ModelGeneratorParameterSet hEGenParameterSet = new He7ModelGeneratorParameterSet() { Parent = targetParentParametersetList };
      result.Add(hEGenParameterSet);

      IHe7Groundclass2DParameterSet groundclass2DParameterSet = new He7Groundclass2DParameterSet() { Parent = targetParentParametersetList };
      result.Add(groundclass2DParameterSet);

      IHe7Segmentclass2DParameterSet he7Segmentclass2DParameterSet = new He7Segmentclass2DParameterSet() { Parent = targetParentParametersetList };
      result.Add(he7Segmentclass2DParameterSet);

      IHe7Simulation2DParameterSet he7Simulation2DParameterSet = new He7Simulation2DParameterSet() { Parent = targetParentParametersetList };
      result.Add(he7Simulation2DParameterSet);

      return result;
    }

    #endregion

    #region IPluginMethodProvider Members

    /// <summary>
    /// Type of method
    /// </summary>
    public PluginMethodType MethodType
    {
      // This value classifies the provider as a source of parameter sets.
      get { return PluginMethodType.Parameter; }
    }

    #endregion
  }
}
