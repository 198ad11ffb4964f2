/*
 * Holds the reference scale and the annotation scale range for the current project's feature
 * layers, and applies them to the map. Initialize seeds the range from the annotation classes of
 * valid feature layers, leaving it empty when those classes disagree. CreateControl gives the
 * editing control a clone, so edits stay in m_dirtyScales until Apply copies them back. Apply then
 * sets the focus map's reference scale and, when the range changed, writes it into every
 * annotation class. WriteToProperties and InitializeFromProperties persist m_scales; each load or
 * apply ends with SetUnmodified, so IsModified tracks only edits made since then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Wrapper around control for individual group
    /// </summary>
    internal sealed class FOGHystemExtranGeneralLabellingScaleSettings : FogSettings
    {
        /// <summary>Settings</summary>
        private readonly Scales m_scales = new Scales();
        /// <summary>Settings in edit process</summary>
        private Scales m_dirtyScales = null;

        /// <summary>
        /// Creates new instance of the class
        /// </summary>
        /// <param name="project">object which implements <see cref="ICalveNia"/> interface</param>
        /// <exception cref="ArgumentNullException"><paramref name="project"/> is null a reference</exception>
        public FOGHystemExtranGeneralLabellingScaleSettings(ICalveNia project)
            : base(project.ConfigurationManager.Extension)
        {
            this.Name = "Scales";
            // The flag is set before InitializeScales, whose SetUnmodified clears the modification
            // this setter records, so the default does not count as a user change.
            m_scales.InheritLabelingRangeFromFeatureLayer = true;
            this.InitializeScales();
        }

        /// <summary>Name of settings to be displayed in GUI</summary>
        public override string DisplayName
        {
            get { return Properties.Resources.SETTINGS_SCALES; }
        }

        /// <summary>Initializes scales with initial values</summary>
        private void InitializeScales()
        {
            // The reference scale comes from the application's default map context, not from the
            // active view.
            m_scales.ReferenceScale = ApplicationContext.Current.DefaultMapContext.ReferenceScale;
            // Both bounds start as null so that the first annotation class Initialize reads can
            // seed them.
            m_scales.MaxScale = m_scales.MinScale = null;
            m_scales.SetUnmodified();
        }

        /// <summary>Initialize settings</summary>
        public override void Initialize()
        {
            this.InitializeScales();
            // Keeps only elements flagged as feature layers whose ESRI layer is a valid
            // IGeoFeatureLayer, and pairs each layer's name with its annotation class collection.
            var annotationSettings =
                    from element in this.Extension.ProjectRepository.CurrentProject.Structure.Elements
                    select new { element = element, geoFeatureLayer = ((IFogDataLayerSet)element).ESRIFeatureLayer as IGeoFeatureLayer }
                into e
                        where ((IFogDataLayerSet)e.element).IsFeatureLayer && e.geoFeatureLayer != null && e.geoFeatureLayer.Valid
                        select new 
                        {
                            FeatureLayerName = e.geoFeatureLayer.Name, 
                            AnnotationProperties = e.geoFeatureLayer.AnnotationProperties as IAnnotateLayerPropertiesCollection2 
                        };
            // The inner loop's break leaves only the class loop, so this flag also stops the outer
            // loop over layers.
            bool mixedRanges = false;
            foreach (var o in annotationSettings)
            {
                if (mixedRanges)
                    break;
                IAnnotateLayerPropertiesCollection2 annotationColl = o.AnnotationProperties;
                for (int i = 0; i < annotationColl.Count; i++)
                {
                    IAnnotateLayerProperties annoLayerProperty; int id;
                    annotationColl.QueryItem(i, out annoLayerProperty, out id);
                    double maximumScale = annoLayerProperty.AnnotationMaximumScale;
                    double minimumScale = annoLayerProperty.AnnotationMinimumScale;
                    // The first class seen seeds both bounds. For example, classes at max 1000/min
                    // 50000 and max 1000/min 50000 keep that range, while a third class at min
                    // 25000 clears both. A layer with no classes seeds nothing.
                    if (m_scales.MinScale == null || m_scales.MaxScale == null)
                    {
                        m_scales.MaxScale = maximumScale;
                        m_scales.MinScale = minimumScale;
                    }
                    else if (m_scales.MinScale.Value != minimumScale || m_scales.MaxScale.Value != maximumScale)
                    {
                        // A class with a different range clears both values, so the control shows
                        // empty fields. Reading stops there, so no later layer can seed a range
                        // again.
                        m_scales.MaxScale = m_scales.MinScale = null;
                        mixedRanges = true;
                        break;
                    }
                }
            }
            // Values read from the layers are the baseline, not edits, so Apply must not treat
            // them as modified.
            m_scales.SetUnmodified();
        }

        /// <summary>Creates control for visualising setting</summary>
        protected override Control CreateControl()
        {
            // The control binds to this copy, so its edits reach m_scales only through Apply.
            m_dirtyScales = (Scales)m_scales.Clone();
            return new FOGHystemExtranGeneralLabellingScaleSettingsControl(m_dirtyScales);
        }

        /// <summary>Save settings</summary>
        public override void Apply()
        {
            if (m_dirtyScales != null)
            {
                // Assign also copies IsModified, so m_scales becomes modified exactly when the
                // copy was.
                if (m_dirtyScales.IsModified)
                    m_scales.Assign(m_dirtyScales);
                // Dropping the copy means a second Apply without a new CreateControl does not
                // assign stale edits again.
                m_dirtyScales = null;
            }
            ApplicationContext context = ApplicationContext.Current;
            // Graphics are refreshed before and after the change, so the drawing at the old
            // reference scale and at the new one are both invalidated. The reference scale is
            // pushed on every Apply, modified or not.
            context.ActiveView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGraphics, null, null);
            context.ActiveView.FocusMap.ReferenceScale = m_scales.ReferenceScale;
            context.ActiveView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGraphics, null, null);
            // Annotation ranges are only rewritten when something changed since the last load,
            // initialize or apply.
            if (m_scales.IsModified)
            {
                // A custom range is written only when both bounds are set. For example, inherit
                // false with max 1000 and min null writes nothing and leaves the layers' classes
                // as they were.
                if (m_scales.InheritLabelingRangeFromFeatureLayer || 
                    m_scales.InheritLabelingRangeFromFeatureLayer == false && m_scales.MaxScale.HasValue && m_scales.MinScale.HasValue)
                {
                    IEnumerable<IGeoFeatureLayer> featureLayers =
                            from element in this.Extension.ProjectRepository.CurrentProject.Structure.Elements
                            select new { element = element, geoFeatureLayer = ((IFogDataLayerSet)element).ESRIFeatureLayer as IGeoFeatureLayer }
                        into e
                                where ((IFogDataLayerSet)e.element).IsFeatureLayer && e.geoFeatureLayer != null && e.geoFeatureLayer.Valid
                                select e.geoFeatureLayer as IGeoFeatureLayer;
                    foreach (IGeoFeatureLayer featureLayer in featureLayers)
                    {
                        double maximumScale, minimumScale;
                        if (m_scales.InheritLabelingRangeFromFeatureLayer)
                        {
                            // When inheriting, each layer's own visibility range is copied to its
                            // annotation classes, so layers can end up with different ranges.
                            maximumScale = featureLayer.MaximumScale;
                            minimumScale = featureLayer.MinimumScale;
                        }
                        else
                        {
                            // The condition above guarantees both values exist, so the default
                            // here is never used.
                            maximumScale = m_scales.MaxScale.GetValueOrDefault();
                            minimumScale = m_scales.MinScale.GetValueOrDefault();
                        }
                        IAnnotateLayerPropertiesCollection2 annotationColl = (IAnnotateLayerPropertiesCollection2) featureLayer.AnnotationProperties;
                        for (int i = 0; i < annotationColl.Count; i++)
                        {
                            IAnnotateLayerProperties annoLayerProperty; int id;
                            annotationColl.QueryItem(i, out annoLayerProperty, out id);
                            annoLayerProperty.AnnotationMaximumScale = maximumScale;
                            annoLayerProperty.AnnotationMinimumScale = minimumScale;
                        }
                    }
                }
            }
            // Resets the baseline, so the next Apply writes ranges only after further edits.
            m_scales.SetUnmodified();
        }

        /// <summary>Writes settings to Properties where they can be stored.</summary>
        /// <param name="arrayProperty">Property array for storing settings</param>
        public override void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            // Persists m_scales, the applied values, not any pending edits in the dirty copy.
            this.FillProperty(m_scales, arrayProperty);
        }

        /// <summary>Initializes settings from properties.</summary>
        /// <param name="arrayProperty">Property array for storing settings</param>
        public override void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            this.InitializeObjectFromProperties(m_scales, arrayProperty);
            // Values loaded from storage are the baseline, not edits.
            m_scales.SetUnmodified();
        }

        /// <summary>Settings class to be encapsulated within main settings class</summary>
        internal sealed class Scales : FogSettingsSetData, IModifiableSetting, IFogClone
        {
            /// <summary>Reference scale</summary>
            private double m_referenceScale;
            /// <summary>Maximum scale</summary>
            private double? m_maxScale;
            /// <summary>Minimum scale</summary>
            private double? m_minScale;
            /// <summary>Flag if labeling scales range from feature layer is used</summary>
            private bool m_inheritLabelingRangeFromFeatureLayer;

            /// <summary>Reference scale</summary>
            [UserSettingDescriptionProperty]
            public double ReferenceScale
            {
                get { return m_referenceScale; }
                // IsModified is raised only when the value really changes, so assigning the
                // current value keeps the settings unmodified.
                set { if (m_referenceScale != value) { m_referenceScale = value; this.IsModified = true; } }
            }
            /// <summary>Maximum scale</summary>
            [UserSettingDescriptionProperty]
            public double? MaxScale
            {
                get { return m_maxScale; }
                // Lifted nullable comparison treats null and null as equal, so clearing an already
                // empty bound does not mark a change.
                set { if (m_maxScale != value) { m_maxScale = value; this.IsModified = true; } }
            }
            /// <summary>Minimum scale</summary>
            [UserSettingDescriptionProperty]
            public double? MinScale
            {
                get { return m_minScale; }
                // Same rule as MaxScale: only an actual change between values or null marks the
                // settings modified.
                set { if (m_minScale != value) { m_minScale = value; this.IsModified = true; } }
            }
            /// <summary>If scale range is inherited from feature layer</summary>
            [UserSettingDescriptionProperty]
            public bool InheritLabelingRangeFromFeatureLayer
            {
                get { return m_inheritLabelingRangeFromFeatureLayer; }
                // The editing control binds its radio button to this property, so toggling it
                // marks the copy modified.
                set { if (m_inheritLabelingRangeFromFeatureLayer != value) { m_inheritLabelingRangeFromFeatureLayer = value; this.IsModified = true; } }
            }

            /// <summary>Has setting changed?</summary>
            public bool IsModified { get; private set; }
            /// <summary>Resets setting to unmodified</summary>
            public void SetUnmodified()
            {
                // Clears only the flag; the values stay as they are.
                this.IsModified = false;
            }

            /// <summary>Copy values from original object to current</summary>
            /// <param name="originalObject">original object</param>
            public void Assign(IFogClone originalObject)
            {
                // Any object that is not a Scales leaves this instance unchanged.
                Scales scales = originalObject as Scales;
                if (scales != null)
                {
                    // Fields are written directly so the setters do not raise IsModified; the flag
                    // is copied from the source instead.
                    m_referenceScale = scales.m_referenceScale;
                    m_maxScale = scales.m_maxScale;
                    m_minScale = scales.m_minScale;
                    m_inheritLabelingRangeFromFeatureLayer = scales.m_inheritLabelingRangeFromFeatureLayer;
                    this.IsModified = scales.IsModified;
                }
            }

            /// <summary>Clones setting</summary>
            /// <returns>Clone of setting</returns>
            public IFogClone Clone()
            {
                // Cloning goes through Assign, so the clone also inherits the source's IsModified
                // state.
                Scales scales = new Scales();
                scales.Assign(this);
                return scales;
            }                
        }
    }
}
