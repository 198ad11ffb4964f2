/*
 * Abstract feature renderer that wraps a base renderer and lets it do filter preparation, draw
 * phases, legends and symbol lookup. It swaps each line symbol for a directed symbol whose
 * orientation comes from a direction field, optionally flipped by an inversion field.
 * PrepareFilter must run before Draw: it records the feature class and filter, adds the needed
 * fields, and resolves field indices. Draw renders the cursor's features, then, when data
 * exclusion shows the excluded class, queries the complement of the filter and draws those
 * features with exclusion symbols. Load and Save persist the state in one fixed order.
 */
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Common {
  public abstract class FogDirectionLineRenderer : IFeatureRenderer, IFOGDirectionLineRenderer, ILegendInfo, IPersistVariant {
    /// <summary>
    /// Numeric direction values whose magnitude is below this count as no direction: 0.004 becomes
    /// 0, while -0.01 stays -0.01.
    /// </summary>
    private const double MIN_VALUE_SIGNIFICANT = 0.005;

    private IFeatureClass m_featureClass;
    private IQueryFilter m_queryFilter;
    private IFeatureRenderer m_mainRenderer;


    protected string m_directionField = string.Empty;
    protected string m_inversionField = string.Empty;
    /// <summary>
    /// An index of -1 means the field is not configured or not found in the feature class; the
    /// numeric flags below are only updated when their index is found.
    /// </summary>
    private int m_directionFieldIndex = -1;
    private int m_inversionFieldIndex = -1;
    private bool m_isDirectionNumeric = true;
    private bool m_isInversionNumeric = true;


    /// <summary>
    /// Round-tripped through Load and Save.
    /// </summary>
    private esriGeometryType m_shapeType;
    /// <summary>
    /// Derived in the BaseRenderer setter, either from the base renderer itself or from a bivariate
    /// renderer's variation renderer.
    /// </summary>
    private IDataExclusion m_dataExclusion;

    protected FogDirectionLineRenderer() {
    }

    #region IFeatureRenderer Members

    /// <summary>
    /// Rendering needs a base renderer that accepts the class, and a class of polylines or
    /// polygons; point classes are refused.
    /// </summary>
    bool IFeatureRenderer.CanRender(IFeatureClass featClass, ESRI.ArcGIS.Display.IDisplay Display) {
      if ((m_mainRenderer != null) && m_mainRenderer.CanRender(featClass, Display)) {
        if ((featClass.ShapeType == esriGeometryType.esriGeometryPolyline) ||
          (featClass.ShapeType == esriGeometryType.esriGeometryPolygon)) {
          return true;
        }
      }
      return false;
    }

    ~FogDirectionLineRenderer() {
      m_featureClass = null;
      m_queryFilter = null;
      m_mainRenderer = null;
    }

    void IFeatureRenderer.Draw(IFeatureCursor cursor, esriDrawPhase DrawPhase, IDisplay Display, ITrackCancel TrackCancel)
    {
      // Without a base renderer or a display the call returns without drawing anything.
      if (m_mainRenderer == null) return;
      if (Display == null) return;
      bool continueDrawing = true;

      IFeature feature = null;

      // NextFeature is called before the cancel flag is tested, so after a cancel one more feature
      // is fetched but not drawn.
      while (((feature = cursor.NextFeature()) != null) && (continueDrawing != false))
      {
        IFeatureDraw rDrawer = (IFeatureDraw)feature;
        ISymbol symbol = GetFeatureSymbol(feature);
        Display.SetSymbol(symbol);
        rDrawer.Draw(DrawPhase, Display, symbol, true, null, esriDrawStyle.esriDSRenderer);
        if (TrackCancel != null) continueDrawing = TrackCancel.Continue();
      }

      // The excluded pass needs the exclusion class to be shown, a feature class recorded by
      // PrepareFilter, and a where clause whose complement can be queried.
      if ((m_dataExclusion != null) && (m_dataExclusion.ShowExclusionClass) && (m_featureClass != null) &&
        !string.IsNullOrEmpty(m_queryFilter.WhereClause))
      {
        // The complement keeps the same subfields: a clause "TYPE = 1" becomes "NOT(TYPE = 1)",
        // which selects the features the main pass left out.
        IQueryFilter clonedFilter = GdbUtils.CreateQueryFilter(m_queryFilter.SubFields, string.Format("NOT({0})", m_queryFilter.WhereClause));

        using (FOGCursor fogCursor = FOGCursor.MakeSearchCursor(m_featureClass, clonedFilter, true))
        {
          IFeatureDraw rDrawer;
          ISymbol symbol;
          foreach (IFeature nonHidingFeature in fogCursor.Features)
          {
            rDrawer = (IFeatureDraw)nonHidingFeature;
            symbol = GetExcludedFeatureSymbol(nonHidingFeature);
            Display.SetSymbol(symbol);
            rDrawer.Draw(DrawPhase, Display, symbol, true, null, esriDrawStyle.esriDSRenderer);
            if (TrackCancel != null)
            {
              if (!(continueDrawing = TrackCancel.Continue()))
              {
                break;
              }
            }
          }
        }
        // The cloned filter is released after the cursor that used it has been disposed.
        CommonUtils.ReleaseComObject(clonedFilter);
      }
    }

    IFeatureIDSet IFeatureRenderer.ExclusionSet {
      set {
        if (m_mainRenderer != null) {
          // With no base renderer the exclusion set is dropped.
          m_mainRenderer.ExclusionSet = value;
        }
      }
    }

    void IFeatureRenderer.PrepareFilter(IFeatureClass fc, IQueryFilter queryFilter) {
      if (m_mainRenderer != null) {
        // The base renderer prepares the filter first, so its own fields are already in SubFields
        // when the checks below run.
        m_mainRenderer.PrepareFilter(fc, queryFilter);
        string subfields = (queryFilter != null) ? queryFilter.SubFields : string.Empty;
        if (!string.IsNullOrEmpty(subfields)) {
          // The checks use substring containment, so a field "DIR" counts as present when "DIR2"
          // is listed.
          if (!subfields.Contains(fc.OIDFieldName)) {
            queryFilter.AddField(fc.OIDFieldName);
            // SubFields is re-read after each AddField so the later checks see the added name.
            subfields = queryFilter.SubFields;
          }

          if (!string.IsNullOrEmpty(m_directionField) && !subfields.Contains(m_directionField)) {
            queryFilter.AddField(m_directionField);
            subfields = queryFilter.SubFields;
          }

          if (!string.IsNullOrEmpty(m_inversionField) && !subfields.Contains(m_inversionField)) {
            queryFilter.AddField(m_inversionField);
            subfields = queryFilter.SubFields;
          }
        }
        m_featureClass = fc;
        m_queryFilter = queryFilter;

        // Indices are re-resolved against the newly recorded class; without a base renderer none
        // of this runs and the old class stays.
        UpdateFieldIndices();
      }
    }

    bool IFeatureRenderer.get_RenderPhase(esriDrawPhase DrawPhase) {
      if (m_mainRenderer != null) {
        return m_mainRenderer.get_RenderPhase(DrawPhase);
      }
      // With no base renderer only the geography phase is drawn.
      return (DrawPhase == esriDrawPhase.esriDPGeography);
    }

    ISymbol IFeatureRenderer.get_SymbolByFeature(IFeature Feature) {
      return GetFeatureSymbol(Feature);
    }
    #endregion

    #region ILegendInfo Members
    public int LegendGroupCount {
      get {
        // Each legend member forwards to the base renderer when it implements ILegendInfo, and
        // otherwise gives 0, null or false, or ignores the set.
        if ((m_mainRenderer != null) && (m_mainRenderer is ILegendInfo)) {
          return ((ILegendInfo)m_mainRenderer).LegendGroupCount;
        }
        return 0;
      }
    }

    public ILegendItem LegendItem {
      get {
        if ((m_mainRenderer != null) && (m_mainRenderer is ILegendInfo)) {
          return ((ILegendInfo)m_mainRenderer).LegendItem;
        }
        return null;
      }
    }

    public bool SymbolsAreGraduated {
      get {
        if ((m_mainRenderer != null) && (m_mainRenderer is ILegendInfo)) {
          return ((ILegendInfo)m_mainRenderer).SymbolsAreGraduated;
        }
        return false;
      }
      set {
        if ((m_mainRenderer != null) && (m_mainRenderer is ILegendInfo)) {
          ((ILegendInfo)m_mainRenderer).SymbolsAreGraduated = value;
        }
      }
    }

    public ILegendGroup get_LegendGroup(int Index) {
      if ((m_mainRenderer != null) && (m_mainRenderer is ILegendInfo)) {
        return ((ILegendInfo)m_mainRenderer).get_LegendGroup(Index);
      }
      return null;
    }
    #endregion

    #region IPersistVariant Members

    public virtual UID ID {
      get {
        UID uid = new UIDClass();
        // The GUID of the runtime type in braced "B" format, so each subclass persists under its
        // own class id.
        uid.Value = GetType().GUID.ToString("B");
        return uid;
      }
    }

    public virtual void Load(IVariantStream stream) {
      try {
        FOGLogger.Log("Start loading as FOGDirectionLineRenderer", ActiveLoggerFlags.ESRIEvents);

        // Reads must follow the order of Save. Setting through the properties re-derives the
        // exclusion source and field indices.
        m_queryFilter = (IQueryFilter)stream.Read();
        BaseRenderer = (IFeatureRenderer)stream.Read();
        m_shapeType = (esriGeometryType)stream.Read();
        DirectionField = (string)stream.Read();
        InversionField = (string)stream.Read();

        FOGLogger.Log("Stop loading as FOGDirectionLineRenderer", ActiveLoggerFlags.ESRIEvents);
      }
      catch {
      }
    }

    public virtual void Save(IVariantStream stream) {
      stream.Write(m_queryFilter);
      stream.Write(BaseRenderer);
      stream.Write(m_shapeType);
      stream.Write(DirectionField);
      stream.Write(InversionField);

    }
    #endregion

    /// <summary>
    /// Looks up the base symbol, with a failed lookup giving null. Only a line symbol with a
    /// non-zero direction is wrapped: a value of -1 sets FromToDirection false, 2 sets it true.
    /// DirectedSymbol is one shared instance set per call, so the returned symbol changes on the
    /// next call; Draw uses it at once.
    /// </summary>
    protected virtual ISymbol GetFeatureSymbol(IFeature feature) {
      ISymbol fSymbol;
      try {
        fSymbol = m_mainRenderer.get_SymbolByFeature(feature);
      }
      catch {
        fSymbol = null;
      }

      if ((fSymbol != null) && (fSymbol is ILineSymbol)) {
        double direction = IsFinalDirectionFromTo(feature);
        if (direction != 0) {
          DirectedSymbol.BaseSymbol = (ILineSymbol)fSymbol;
          DirectedSymbol.FromToDirection = (direction > 0);
          return (ISymbol)DirectedSymbol;
        }
      }
      return fSymbol;
    }

    protected virtual ISymbol GetExcludedFeatureSymbol(IFeature feature) {
      ISymbol eSymbol;

      try {
        // For a bivariate renderer the main renderer's symbol is kept, and only its width or its
        // color is taken from the exclusion symbol, depending on whether the variation symbols are
        // graduated.
        if (m_mainRenderer is IBivariateRenderer) {
          IBivariateRenderer bivRenderer = (IBivariateRenderer)m_mainRenderer;
          eSymbol = bivRenderer.MainRenderer.get_SymbolByFeature(feature);
          if ((eSymbol is ISimpleLineSymbol) && (m_dataExclusion.ExclusionSymbol is ISimpleLineSymbol)) {
            if (((ILegendInfo)bivRenderer.VariationRenderer).SymbolsAreGraduated) {
              // when design renderer is colored by variance, then we cannot use the variance color here
              // we will use the variance width instead
              ((ISimpleLineSymbol)eSymbol).Width = ((ISimpleLineSymbol)m_dataExclusion.ExclusionSymbol).Width;
            }
            else // otherwise we can substitute exclusion color from the variance renderer symbol
            {
              ((ISimpleLineSymbol)eSymbol).Color = ((ISimpleLineSymbol)m_dataExclusion.ExclusionSymbol).Color;
            }
          }
        }
        else
        {
          // In every other case the exclusion symbol itself is used.
          eSymbol = m_dataExclusion.ExclusionSymbol;
        }
      }
      catch {
        // Any exception, including a failed cast, yields null, which is returned without being
        // wrapped.
        eSymbol = null;
      }
      if ((eSymbol != null) && (eSymbol is ILineSymbol)) {
        double direction = IsFinalDirectionFromTo(feature);
        if (direction != 0) {
          DirectedSymbol.BaseSymbol = (ILineSymbol)eSymbol;
          DirectedSymbol.FromToDirection = (direction > 0);
          return (ISymbol)DirectedSymbol;
        }
      }
      return eSymbol;
    }

    #region IFOGDirectionLineRenderer Members

    public string DirectionField {
      get { return m_directionField; }
      set {
        m_directionField = value;
        // Before PrepareFilter has recorded a feature class this only stores the name; indices are
        // resolved later.
        UpdateFieldIndices();
      }
    }

    public IFeatureRenderer BaseRenderer {
      get {
        return m_mainRenderer;
      }
      set {
        m_mainRenderer = value;
        // The exclusion source is the base renderer itself when it implements IDataExclusion.
        // Otherwise a bivariate renderer's variation renderer is cast to it, and any other base
        // renderer gives null.
        if (m_mainRenderer is IDataExclusion) {
          m_dataExclusion = (IDataExclusion)m_mainRenderer;
        }
        else if (m_mainRenderer is IBivariateRenderer) {
          m_dataExclusion = (IDataExclusion)((IBivariateRenderer)m_mainRenderer).VariationRenderer;
        }
        else {
          m_dataExclusion = null;
        }
      }
    }

    public string InversionField {
      get { return m_inversionField; }
      set {
        m_inversionField = value;
        UpdateFieldIndices();
      }
    }

    public IFOGDirectedLineSymbol DirectedSymbol {get; set;}

    #endregion

    /// <summary>
    /// Returns a signed value: 0 means no arrow, positive means from-to, and negative means the
    /// opposite. A numeric direction keeps its magnitude after the threshold. Text "false" in any
    /// case gives -1, and any other text gives 1. Null values leave the result unchanged.
    /// </summary>
    protected double IsFinalDirectionFromTo(IFeature feature) {
      double result = 0;
      if (m_directionFieldIndex >= 0) {
        object fromtoVal = feature.get_Value(m_directionFieldIndex);
        if (!CommonUtils.IsNull(fromtoVal)) {
          if (m_isDirectionNumeric) {
            result = Convert.ToDouble(fromtoVal);
            if (Math.Abs(result) < MIN_VALUE_SIGNIFICANT) result = 0;
          }
          else {
            result = (fromtoVal.ToString().ToLower() == "false") ? -1 : 1;
          }
        }
      }

      // Inversion only applies to a non-zero result. A numeric value multiplies it, with no
      // threshold applied: 1 times -1 gives -1, 1 times 0 gives 0, and 1 times 0.001 still counts
      // as from-to. Text "false" negates the result, and other text leaves it.
      if ((m_inversionFieldIndex >= 0) && (result != 0)) {
        object invertVal = feature.get_Value(m_inversionFieldIndex);
        if (!CommonUtils.IsNull(invertVal)) {
          if (m_isInversionNumeric) {
            result *= Convert.ToDouble(invertVal);
          }
          else if (invertVal.ToString().ToLower() == "false") {
            result = -result;
          }
        }
      }
      return result;
    }

    #region private methods

    private void UpdateFieldIndices() {
      // Nothing is resolved until a feature class is known; FindField gives -1 for a missing name.
      if (m_featureClass != null) {

        if (!string.IsNullOrEmpty(m_directionField)) {
          m_directionFieldIndex = m_featureClass.FindField(m_directionField);
        }
        else {
          m_directionFieldIndex = -1;
        }

        if (!string.IsNullOrEmpty(m_inversionField)) {
          m_inversionFieldIndex = m_featureClass.FindField(m_inversionField);
        }
        else {
          m_inversionFieldIndex = -1;
        }

        if (m_directionFieldIndex >= 0) {
          m_isDirectionNumeric = IsNumericField(m_featureClass.Fields.get_Field(m_directionFieldIndex));
        }

        if (m_inversionFieldIndex >= 0) {
          m_isInversionNumeric = IsNumericField(m_featureClass.Fields.get_Field(m_inversionFieldIndex));
        }
      }
    }

    /// <summary>
    /// Double, integer, small integer and single fields are numeric; any other type is compared as
    /// text against "false".
    /// </summary>
    private bool IsNumericField(IField field) {
      return (field.Type == esriFieldType.esriFieldTypeDouble) ||
        (field.Type == esriFieldType.esriFieldTypeInteger) ||
        (field.Type == esriFieldType.esriFieldTypeSmallInteger) ||
        (field.Type == esriFieldType.esriFieldTypeSingle);
    }

    #endregion
  }
}
