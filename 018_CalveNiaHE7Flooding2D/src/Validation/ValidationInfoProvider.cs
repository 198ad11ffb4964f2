/*
 * Supplies the validation rules of this plugin as one group, titled by a resource string. The
 * group holds three definitions that wrap the no-coupling-manhole, manhole 2D and inlet
 * validators. All three are built on the project of the shared 2D structure context. Each
 * definition is then made non-configurable, with error-layer construction switched off.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Validation;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Validation.Inlet;
using CalveNia.HE7Flooding2D.Validation.Manhole;
using HeSObjectConstants = FOG.Project.HystemExtran7.He7StructureConstants;
using FOGObjectConstants = FOG.Interfaces.StructureConstants;

namespace CalveNia.HE7Flooding2D.Validation
{
  /// <summary>
  /// Provides custom validation rules
  /// </summary>
  class ValidationInfoProvider : IValidationInfoProvider, IPluginMethodProvider
  {

    /// <summary>
    /// Identifies this provider's method type as Validation.
    /// </summary>
    public PluginMethodType MethodType
    {
      get { return PluginMethodType.Validation; }
    }

    #region IValidationInfoProvider Member

    /// <summary>
    /// Builds a new list and new validators on each call; the result always holds exactly one group
    /// of three definitions.
    /// </summary>
    public List<KeyValuePair<string, List<IFogValidationDefinition>>> GetValidationInfos()
    {
      var validations = new List<KeyValuePair<string, List<IFogValidationDefinition>>>();

      var project = Fog2DStructureContext.Instance.Structure.Project;

      var checkingGroup =
        new List<IFogValidationDefinition>
            {
              new FogValidationDefinition( "NoCouplingManhole", Resources.VALIDATOR_NO_COUPING_MANHOLE, null,
                          new ManholeDoesNotExistOrIsNotCouplingValidator(project)),
              new FogValidationDefinition( "PressureTightAndCoupling2D", Resources.VALIDATOR_MANHOLE_PRESSURE_TIGHT_AND_COUPLING, null,
                          new Manhole2DValidator(project)),
              new FogValidationDefinition( "InletSurfaceAreaCheck", Resources.VALIDATOR_INFLOW_CAPACITY_SURFACE_AREA, null,
                          new InletValidator(project))
            };

      // The cast holds because all three entries are created as FogValidationDefinition above; an
      // entry of another type added to the list would make it throw.
      checkingGroup.ForEach( x =>
      {
        var validationDefinition = (FogValidationDefinition)x;
        validationDefinition.IsConfigurable = false;
        validationDefinition.IsErrorLayerConstructionConfigurable = false;
        validationDefinition.IsErrorLayerConstructionOn = false;
      } );
      
      // The key is the group title from the resources; the value is the definition list built
      // above.
      var idt = new KeyValuePair<string, List<IFogValidationDefinition>>( Resources.ERROR_CHECKING_GROUP_2D_OBJECTS, checkingGroup );
      validations.Add( idt );

      return validations;
    }

    #endregion
  }

}
