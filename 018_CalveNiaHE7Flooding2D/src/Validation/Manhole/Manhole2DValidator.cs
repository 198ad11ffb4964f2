/*
 * Checks manhole fields that matter for 2D coupling and returns a result for the first rule a
 * change breaks, or null. Validate branches on the changed property name. Enabling coupling
 * rechecks every coupling rule against the manhole's stored pressure-tight flag, outlet table
 * entry, planning state, surface area, inflow capacity and ID. A change to one of those fields is
 * checked only against the coupling flag. IsOutlet serves the coupling check by searching the
 * project's outlets layer for the manhole ID. Rules run in a fixed order, so that order decides
 * which message appears.
 */
using System;
using System.Linq;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Validation;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using CalveNia.HE7Flooding2D.Properties;
using HeSObjectConstants = FOG.Project.HystemExtran7.He7StructureConstants;
using FOGObjectConstants = FOG.Interfaces.StructureConstants;

namespace CalveNia.HE7Flooding2D.Validation.Manhole
{
  internal class Manhole2DValidator : FogObjectValidator
  {
    /// <summary>
    /// Validate branches on exactly these seven names and returns null for any other. A field added
    /// here therefore also needs a branch there, or its changes always pass.
    /// </summary>
    public Manhole2DValidator(ICalveNia project) : base( project )
    {
      DeclareCanValidate(
        FOGObjectConstants.Manholes.ELEMENT_NAME,
        new[]
        {
          HeSObjectConstants.Manholes.COUPLING_ENABLED,
          FOG.Project.DorneTia.HeStructureConstants.Manholes.PRESSURE_TIGHT,
          FOG.Project.DorneTia.HeStructureConstants.Manholes.OUTLET,
          HeSObjectConstants.Manholes.PLANNING_STATE, 

          HeSObjectConstants.Manholes.Q_MAX_TO_SEWER, 
          HeSObjectConstants.Manholes.SURFACE_AREA,

          FOGObjectConstants.Manholes.MANHOLE_ID

        } );

      Init();
    }

    /// <summary>
    /// Returns null when the sender is null, when the change breaks no rule, or when the property
    /// is not handled. Otherwise it returns one result built from a resource message, the result
    /// type, the property name, the checked value and the sender. Only propertyName is judged by
    /// value; all other fields are read from sender.
    /// </summary>
    public override IFogValidationResult Validate( IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues )
    {
      if (sender == null)
        return null;
      else
        if( propertyName == HeSObjectConstants.Manholes.COUPLING_ENABLED )
        {
          // Only switching coupling on triggers the checks below; switching it off falls through
          // to null, since no rule here forbids an uncoupled manhole.
          bool isCoupling = FogValuesConverter.ToBoolean( value );

          if( isCoupling )
          {
            // +++ Coupled manholes may not be pressure tight
            bool isPressureTight = FogValuesConverter.ToBoolean( sender.GetValue(FOG.Project.DorneTia.HeStructureConstants.Manholes.PRESSURE_TIGHT) );
            if (isPressureTight)
            {
              return new FOGValidationResult(
                Resources.ERROR_PRESSURE_TIGHT_MANHOLE_MAY_NOT_BE_COUPLING_ENABLED,
                false,
                FogValidationResultTypes.Error,
                propertyName,
                value,
                sender); 
            }

            // This rule asks the outlets layer whether an outlet has this manhole's ID, whereas
            // the OUTLET branch below reads the manhole's own outlet flag.
            bool isOutlet =  IsOutlet((sender as FOG.Project.HystemExtran7.He7ManholeObject).ID);
            if (isOutlet)
            {
              return new FOGValidationResult(
                Resources.VALDIATOR_OUTLET_MAY_NOT_BE_COUPLING_ENABLED,
                false,
                FogValidationResultTypes.Error,
                propertyName,
                value,
                sender); 
            }
            
            // +++ Fictitous, fulled, or out of service manholes may not be couplig enabled
            int planningState = FogValuesConverter.ToInteger( sender.GetValue(HeSObjectConstants.Manholes.PLANNING_STATE), 0 );
            // Closed, OutOfService and Filled reject coupling; every other planning state passes.
            // The PLANNING_STATE branch tests the same three states, so both lists must change
            // together.
            if (planningState == (int)eStructurePlanningState.Closed || planningState == (int)eStructurePlanningState.OutOfService || planningState == (int)eStructurePlanningState.Filled )
            {
              return new FOGValidationResult(
                Resources.ERROR_FICTICIOUS_OUTOFSERVICE_OR_FILLED_MANHOLE_MAY_NOT_BE_USED_FOR_2D_COUPLING,
                false,
                FogValidationResultTypes.Error,
                propertyName,
                value,
                sender); 
            }

            // +++ The maximum inflow capacity may not be negative
            double qMax = FogValuesConverter.ToDouble( sender.GetValue(HeSObjectConstants.Manholes.Q_MAX_TO_SEWER), 0.0d );
            // Both values are read first, but surface area is tested before inflow capacity. A
            // manhole with area 0 and capacity -1 therefore reports only the area error. The
            // fallbacks 0.0 and 1.0 both satisfy their rules, being not negative and positive.
            double gr = FogValuesConverter.ToDouble(sender.GetValue(HeSObjectConstants.Manholes.SURFACE_AREA), 1.0d);

            if (gr <= 0)
            {
              return new FOGValidationResult(
                Resources.SURFACE_AREA_MUST_BE_POSITIVE,
                false,
                FogValidationResultTypes.Error,
                propertyName,
                value,
                sender); 
            }

            // Zero is allowed: a capacity of 0 passes, -0.1 fails.
            if (qMax < 0.0d) 
            {
              return new FOGValidationResult( 
                Resources.INFLOW_CAPACITY_MUST_BE_POSITIVE_OR_ZERO,
                false,
                FogValidationResultTypes.Error,
                propertyName,
                value,
                sender);
            }

            // +++ 2D coupling element id may not contain blanks
            string id = ((IFOGDynamicObject)sender).GetValue<string>(FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID);
            // A null manhole ID contains no blanks and passes this rule.
            if (id != null && id.Contains(" "))
            {
              return new FOGValidationResult(
                Resources.ERROR_NAME_OF_2D_COUPLING_ELEMENT_MUST_NOT_CONTAIN_SPACES,
                false,
                FogValidationResultTypes.Error,
                propertyName,
                value,
                sender);
            }
          }
        }
        else
          if (propertyName == FOG.Project.DorneTia.HeStructureConstants.Manholes.PRESSURE_TIGHT)
          {
            // Setting pressure tight fails only on a manhole that is already coupled; clearing the
            // flag always passes.
            var isPressureTight = FogValuesConverter.ToBoolean(value);

            if (isPressureTight)
            {
              // +++ Coupled manholes may not be pressure tight
              bool isCoupling = FogValuesConverter.ToBoolean((sender.GetValue(HeSObjectConstants.Manholes.COUPLING_ENABLED)));
              if (isCoupling)
              {
                return new FOGValidationResult(
                  Resources.ERROR_COUPLING_MANHOLE_MAY_NOT_BE_PRESSURE_TIGHT,
                  false,
                  FogValidationResultTypes.Error,
                  propertyName,
                  value,
                  sender); 
              }
            }

          }
          else
            if (propertyName == FOG.Project.DorneTia.HeStructureConstants.Manholes.OUTLET)
            {
              var isOutlet = FogValuesConverter.ToBoolean(value);

              if (isOutlet)
              {
                // +++ Coupling manholes may not be outlet
                var isCoupling = FogValuesConverter.ToBoolean((sender.GetValue(FOG.Project.HystemExtran7.He7StructureConstants.Manholes.COUPLING_ENABLED)));
                if (isCoupling)
                {
                  // This conflict is returned with the Warning type, while every other result in
                  // this validator uses Error.
                  return new FOGValidationResult(
                    Resources.VALDIATOR_COUPLING_MAY_NOT_BE_OUTLET,
                    false,
                    FogValidationResultTypes.Warning,
                    propertyName,
                    value,
                    sender);
                }
              }
            }
            else
              if (propertyName == HeSObjectConstants.Manholes.PLANNING_STATE)
              {
                // The new state is tested against the same three states as the coupling branch and
                // fails only if coupling is already enabled.
                var planningState = FogValuesConverter.ToInteger(value, 0);

                if ( planningState == (int)eStructurePlanningState.Closed || planningState == (int)eStructurePlanningState.OutOfService || planningState == (int)eStructurePlanningState.Filled )
                {
                  // +++ Coupling manholes may not be fictitious
                  var isCoupling = FogValuesConverter.ToBoolean((sender.GetValue(FOG.Project.HystemExtran7.He7StructureConstants.Manholes.COUPLING_ENABLED)));
                  if (isCoupling)
                  {
                    return new FOGValidationResult(
                      Resources.ERROR_COUPLING_MANHOLES_MAY_NOT_BE_FICTICOUS_OUTOFSERVICE_OR_FILLED,
                      false,
                      FogValidationResultTypes.Error,
                      propertyName,
                      value,
                      sender);
                  }
                }
              }
              else
                if (propertyName == HeSObjectConstants.Manholes.Q_MAX_TO_SEWER)
                {
                  // +++ Q maximum may not be negative
                  var isCoupling = FogValuesConverter.ToBoolean((sender.GetValue(FOG.Project.HystemExtran7.He7StructureConstants.Manholes.COUPLING_ENABLED)));
                  // Capacity matters only for coupled manholes; an uncoupled manhole may hold a
                  // negative value without any result.
                  if (isCoupling)
                  {
                    var qMax = FogValuesConverter.ToDouble(value, 0.0d);

                    if (qMax < 0)
                    {
                      return new FOGValidationResult(
                        Resources.INFLOW_CAPACITY_MUST_BE_POSITIVE_OR_ZERO,
                        false,
                        FogValidationResultTypes.Error,
                        propertyName,
                        value,
                        sender);
                    }
                  }
                }
                else
                  if (propertyName == HeSObjectConstants.Manholes.SURFACE_AREA)
                  {
                    // +++ Surface area may not be negative

                    bool isCoupling = FogValuesConverter.ToBoolean((sender.GetValue(FOG.Project.HystemExtran7.He7StructureConstants.Manholes.COUPLING_ENABLED)));
                    if (isCoupling)
                    {
                      // Example: with coupling on, an area of 0 or -2 fails and 0.5 passes; the
                      // fallback 1.0 passes.
                      var gr = FogValuesConverter.ToDouble(value, 1.0d);

                      if (gr <= 0)
                      {
                        return new FOGValidationResult(
                          Resources.SURFACE_AREA_MUST_BE_POSITIVE,
                          false,
                          FogValidationResultTypes.Error,
                          propertyName,
                          value,
                          sender);
                      }
                    }
                  }
                  else
                    //+++ 2D coupling id must not contain spaces
                    if (propertyName == FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID)
                    {
                      bool isCoupling = FogValuesConverter.ToBoolean((sender.GetValue(FOG.Project.HystemExtran7.He7StructureConstants.Manholes.COUPLING_ENABLED)));
                      if (isCoupling)
                      {
                        // The direct cast throws if the value is not a string; a null value passes.
                        string text = (string)value;
                        // Only the space character is tested: an ID of S 12 fails while S_12
                        // passes, and a tab is not caught.
                        if (text != null && text.Contains(" "))
                        {
                          return new FOGValidationResult(
                            Resources.ERROR_NAME_OF_2D_COUPLING_ELEMENT_MUST_NOT_CONTAIN_SPACES,
                            false,
                            FogValidationResultTypes.Error,
                            propertyName,
                            value,
                            sender);
                        }
                      }

                    }

      // Reached when no branch returned a result, which covers unhandled properties and every
      // passing rule.
      return null;
    }

    /// <summary>
    /// Returns true when the outlets layer has at least one row whose outlet ID equals name.
    /// Reading one row from the cursor is enough, so the search stops there. The using block
    /// disposes the cursor on both return paths, including the early true return.
    /// </summary>
    public bool IsOutlet( string name )
    {
      var outletsLayer = m_project.Structure[FOG.Project.DorneTia.HeStructureConstants.Outlets.ELEMENT_NAME];
      string query = outletsLayer.FieldEquals( FOG.Project.DorneTia.HeStructureConstants.Outlets.OUTLET_ID, name );
      string columns = outletsLayer.MakeFieldsList( false, true, FOG.Project.DorneTia.HeStructureConstants.Outlets.OUTLET_ID );
      var filter = GdbUtils.CreateQueryFilter( columns, query );
      using( var cursor = outletsLayer.MakeSearchCursor( filter, true ) )
        if (cursor.GetNext() )
          return true;

      return false;
    }
  }
  
}
