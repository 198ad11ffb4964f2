/*
 * Models a sewer pipe object whose geometry follows the from/to manholes it references. Before
 * storing an existing pipe, Store checks whether the manhole IDs still match what was stored. If
 * they don't, it rebuilds the line from the two manhole locations. The class also widens geometric
 * linking to pipes that share a manhole with this one. It makes invert levels and their statuses
 * trigger validation of each other, validates levels as if measured, and offers a lenient integer
 * conversion for cross-section type values.
 */
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.GraphControls;

namespace FOG.Project.DorneTia
{
  public abstract class HeCorePipeObject : FogObject
  {
    protected HeCorePipeObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
           : base(parentGroup, feature, objectGroup, project)
    {
      // nothing to do.
    }

    /// <summary>
    /// For the pipe group, adds to the base result every other pipe attached to any manhole this
    /// pipe is associated with; this pipe itself is dropped from each manhole's list and duplicates
    /// are skipped, so each neighbour appears once.
    /// </summary>
    public override IList<IFogObject> GetGeometricallyLinkedObjects(string sGroupName)
    {
      IList<IFogObject> linkedObjectsList = base.GetGeometricallyLinkedObjects(sGroupName);

      if (sGroupName == StructureConstants.Pipes.ELEMENT_NAME)
      {
        IList<IFogObject> manholeGroup = base.GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);
        foreach (IFogObject manhole in manholeGroup)
        {
          IList<IFogObject> links = manhole.GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);
          if (links.Contains(this))
            links.Remove(this);

          foreach (IFogObject fogObject in links)
          {
            if (!linkedObjectsList.Contains(fogObject))
              linkedObjectsList.Add(fogObject);
          }
        }
      }
      return linkedObjectsList;
    }

    protected override Dictionary<string, IList<string>> GetParameterDependenciesForValidation()
    {
      // Built once and cached in m_parameterDependencies; later calls return the same dictionary.
      if (m_parameterDependencies == null)
      {
        m_parameterDependencies = base.GetParameterDependenciesForValidation();

        // pipe invert levels and pipe status should be validated if another one is entered
        AddDependencyForValidation(m_parameterDependencies, StructureConstants.Pipes.FROM_LEVEL, StructureConstants.Pipes.FROM_STATUS);
        // The four calls make the links two-way: editing a level revalidates its status and
        // editing a status revalidates its level.
        AddDependencyForValidation(m_parameterDependencies, StructureConstants.Pipes.TO_LEVEL, StructureConstants.Pipes.TO_STATUS);
        AddDependencyForValidation(m_parameterDependencies, StructureConstants.Pipes.FROM_STATUS, StructureConstants.Pipes.FROM_LEVEL);
        AddDependencyForValidation(m_parameterDependencies, StructureConstants.Pipes.TO_STATUS, StructureConstants.Pipes.TO_LEVEL);
      }
      return m_parameterDependencies;
    }

    public override IFogValidationResult ValidateValue(string sName, object value, IFOGValuesDictionary additionalValues)
    {
      // Invert levels are validated against a temporary value set that marks the matching end's
      // status as measured. For example, validating FROM_LEVEL sets FROM_STATUS to
      // VALUE_TYPE_MEASURED, so the level is checked as a measured value whatever its current
      // status.
      if (sName == StructureConstants.Pipes.FROM_LEVEL || sName == StructureConstants.Pipes.TO_LEVEL)
      {
        // create additional values
        IFOGValuesDictionary avalues = new FOGValuesDictionary();
        avalues[
          sName == StructureConstants.Pipes.FROM_LEVEL
          ? StructureConstants.Pipes.FROM_STATUS
          : StructureConstants.Pipes.TO_STATUS
          ] = (short)fogMeasurementTypes.VALUE_TYPE_MEASURED;

        return Structure.Validators.ValidateForLiveWarning(this, sName, value, avalues);
      }

      return Structure.Validators.ValidateForLiveWarning(this, sName, value);
    }

    /// <summary>
    /// Returns false when a manhole reference differs from the stored value and the change is not
    /// just a rename. A rename is recognised when the previously referenced manhole, found among
    /// already requested objects, now carries the new ID in its key field. A warning is added only
    /// when a result collector is passed; Store passes null and uses only the return value.
    /// </summary>
    private bool ValidateGeometry(FOGObjectValidationResult objectValidationResult)
    {
      IFogObjectGroup manholeElement = Structure.ObjectGroupFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);

      string fromId = (string)GetStoredValue(StructureConstants.Pipes.FROM_MANHOLE_ID);
      string toId = (string)GetStoredValue(StructureConstants.Pipes.TO_MANHOLE_ID);
      object obj;

      // determine that stored and actual values of manholes ID are the same
      if ((!string.Equals((string)GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID), fromId)
          && ((obj = manholeElement.FindObjectAmongAlreadyRequested(fromId)) == null
             || !string.Equals((string)((IFOGDynamicObject)obj).GetValue(manholeElement.KeyField), (string)GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID))))
          || (!string.Equals((string)GetValue(StructureConstants.Pipes.TO_MANHOLE_ID), toId)
          && ((obj = manholeElement.FindObjectAmongAlreadyRequested(toId)) == null
            || !string.Equals((string)((IFOGDynamicObject)obj).GetValue(manholeElement.KeyField), (string)GetValue(StructureConstants.Pipes.TO_MANHOLE_ID)))))
      {
        if (objectValidationResult != null)
        {
          objectValidationResult.AddValidationResult(new FOGValidationResult(string.Format(DorneTia.Properties.Resources.WARNING_PIPE_HAS_CHANGED_FROM_TO_COORDINATES_TEMPLATE, ID), false, FogValidationResultTypes.Warning, StructureConstants.Pipes.FROM_MANHOLE_ID, null, this));
        }

        return false;
      }

      return true;
    }

    private void RepairGeometry()
    {
      // Runs only for objects already in the database. It leaves Geometry unchanged when either
      // manhole ID is null, when both IDs are equal, or when either manhole point is missing or
      // empty.
      if (IsAlreadyExistingObject)
      {
        IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

        string fromId = (string)GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID);
        string toId = (string)GetValue(StructureConstants.Pipes.TO_MANHOLE_ID);

        if (fromId == null || toId == null || string.Equals(fromId, toId))
          return;

        IPoint fromPoint = null;
        IPoint toPoint = null;

        IFogField IDField = manholeElement.Fields.IDField;
        // One query fetches both manholes; single quotes in IDs are doubled so they stay inside
        // the SQL string literals.
        IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholeElement, true, true, IDField.InternalName), string.Format("{0}='{1}' OR {0}='{2}'", IDField.ESRIName, fromId.Replace("'", "''"), toId.Replace("'", "''")));

        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manholeElement.ESRIFeatureClass, queryFilter, true))
        {
          foreach (IFeature feature in cursor.Features)
          {
            string manholeId = (string)GdbUtils.GetRowValue(feature, IDField.ESRIIndex);
            if (string.Equals(fromId, manholeId))
            {
              fromPoint = (IPoint)feature.ShapeCopy;
            }
            else if (string.Equals(toId, manholeId))
            {
              toPoint = (IPoint)feature.ShapeCopy;
            }

            // Stops reading the cursor as soon as both end points are found.
            if (fromPoint != null && toPoint != null)
              break;
          }
        }

        CommonUtils.ReleaseComObject(queryFilter);

        if (GeometryUtils.IsNullOrEmpty(fromPoint) || GeometryUtils.IsNullOrEmpty(toPoint))
          return;

        IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

        // Manhole points are projected into the pipe layer's spatial reference before the line is
        // built, so the vertices use the pipe's coordinate system.
        GeometryUtils.Project(fromPoint, pipeElement.ESRISpatialReference);
        GeometryUtils.Project(toPoint, pipeElement.ESRISpatialReference);

        // The new geometry is a two-vertex polyline that always runs from the from-manhole to the
        // to-manhole.
        Geometry = GeometryUtils.CreatePolyline(new IPoint[] { fromPoint, toPoint });
        CommonUtils.ReleaseComObjects(fromPoint, toPoint);
      }
    }

    public override bool Store()
    {
      // Only existing objects whose manhole references no longer match get their line rebuilt, and
      // this happens before the base class saves.
      if (Status == FogObjectStatus.FOG_STATUS_EXISTING && !ValidateGeometry(null))
      {
        RepairGeometry();
      }
      return base.Store();
    }

    /// <summary>
    /// Converts a cross-section type to a nullable int. Null gives true with a null result; an
    /// empty or non-numeric string gives false. A numeric string is parsed ("12" gives 12), and
    /// other values go through Convert.ToInt32, so 2.7 becomes 3. Any conversion exception (invalid
    /// cast, overflow) is caught and returns false.
    /// </summary>
    public static bool TryConvertToCrossSectionType(object crossSectionType, out Nullable<int> convertedCrossSectionType)
    {
      convertedCrossSectionType = null;
      if (crossSectionType == null)
      {
        return true;
      }

      try
      {
        if (crossSectionType is string)
        {
          string stringValue = (string)crossSectionType;
          if (stringValue.Length == 0)
          {
            return false;
          }

          int intValue;
          if (int.TryParse(stringValue, out intValue))
          {
            convertedCrossSectionType = intValue;
            return true;
          }
          return false;
        }
        convertedCrossSectionType = Convert.ToInt32(crossSectionType);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

  }
}
