/*
 * Defines the manhole labelling settings node and its parts. The abstract node creates a content
 * sub-setting itself, and a derived class supplies a format sub-setting through FormatSettings.
 * Apply rebuilds labels only when the label expression or the labelling format reports a change,
 * and then clears both flags. The content and format parts each hand their editor control a clone
 * of their value, so edits stay off the live object until they are applied. The content part also
 * fills a default expression of manhole id, top level and bottom level, and the control lists the
 * entries a user may add.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class HeManholeLabellingSettings : Fog.Application.Settings.FogSettings
    {
        /// <summary>
        /// Created in the constructor, so it is never null. Its LabelExpression is what Apply
        /// checks and passes to the generator.
        /// </summary>
        private FOGHystemExtranManholeLabellingSettingsContent m_contentSettings;
        private HeManholeLabellingSettingsFormat m_formatSettings;

        /// <summary>
        /// Apply calls this just before it uses LabelingGenerator, so an implementation must leave
        /// that property non-null.
        /// </summary>
        protected abstract void InitializeLayerVariables();

        protected HeManholeLabellingSettings(ICalveNia project)
            : base(project.ConfigurationManager.Extension)
        {
            Name = "Manholes";
            m_contentSettings = new FOGHystemExtranManholeLabellingSettingsContent(project);
            AddSubSettings(m_contentSettings);
        }

        /// <summary>
        /// Set by derived classes. Apply reads CanGenerateLegend from it, then initializes it and
        /// builds annotations through it.
        /// </summary>
        protected ILayerLabelingGenerator LabelingGenerator
        {
            get;
            set;
        }

        /// <summary>
        /// Must be assigned before Apply runs, because Apply dereferences
        /// FormatSettings.LabelingFormat. Each assignment also registers the value as a
        /// sub-setting.
        /// </summary>
        protected HeManholeLabellingSettingsFormat FormatSettings
        {
            get
            {
                return m_formatSettings;
            }
            set
            {
                m_formatSettings = value;
                AddSubSettings(m_formatSettings);
            }
        }

        public override string DisplayName
        {
            get { return DorneTia.Properties.Resources.SETTINGS_MANHOLES; }
        }

        /// <summary>
        /// The node shows no editor of its own; the content and format sub-settings create the
        /// controls.
        /// </summary>
        protected override System.Windows.Forms.Control CreateControl()
        {
            return null;
        }

        /// <summary>
        /// Runs base.Apply first, then rebuilds labels in guarded steps. Example: if only the font
        /// changed, LabelingFormat.IsModified is true, so the layer variables are initialized. If
        /// the generator can generate a legend, it receives the current expression and format and
        /// constructs annotations. The flags are then cleared, so a second Apply with no edits
        /// returns at the modification check.
        /// </summary>
        public override void Apply()
        {
            base.Apply();

            if (!AreSettingsModified())
            {
                return;
            }

            InitializeLayerVariables();

            // When the generator reports it cannot generate, the method returns before
            // SetParametersUnmodified. Both flags then stay set, and the next Apply tries again.
            if (!LabelingGenerator.CanGenerateLegend)
            {
                return;
            }

            LabelingGenerator.InitializeLabelingSettings(m_contentSettings.LabelExpression, FormatSettings.LabelingFormat);
            LabelingGenerator.ConstructAnnotations();

            SetParametersUnmodified();
        }

        private void SetParametersUnmodified()
        {
            m_contentSettings.LabelExpression.SetUnmodified();
            FormatSettings.LabelingFormat.SetUnmodified();
        }

        /// <summary>
        /// True if either part changed; this is the only gate before annotations are regenerated.
        /// </summary>
        private bool AreSettingsModified()
        {
            return m_contentSettings.LabelExpression.IsModified || FormatSettings.LabelingFormat.IsModified;
        }
    }

    /// <summary>
    /// Content part for the manhole element, keyed by StructureConstants.Manholes.ELEMENT_NAME.
    /// </summary>
    sealed internal class FOGHystemExtranManholeLabellingSettingsContent : SingleLayerLabelingContentSetting
    {
        public FOGHystemExtranManholeLabellingSettingsContent(ICalveNia project)
            : base(project, StructureConstants.Manholes.ELEMENT_NAME)
        {

        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            // The control edits a clone, so changes land on m_dirtyLabelExpression and leave
            // LabelExpression untouched.
            m_dirtyLabelExpression = (ILabelExpression)LabelExpression.Clone();
            // The `as` cast yields null when the target layer does not implement ILayerFields.
            return new FOGHystemExtranManholeLabellingSettingsControl(m_targetGeoFeatureLayer as ESRI.ArcGIS.Carto.ILayerFields, m_dirtyLabelExpression);
        }

        /// <summary>
        /// Rebuilds the default from scratch: manhole id, a line break, top level in metres with 2
        /// decimals, a line break, then bottom level in the same form. The final SetUnmodified
        /// keeps this default from counting as a change, so the owning settings' Apply does not
        /// regenerate labels just because defaults were filled.
        /// </summary>
        protected override void FillDefaultLabelExpression()
        {
            LabelExpression.ClearAll();
            LabelExpression.AppendExpression(new InternalFieldLabelExpression(StructureConstants.Manholes.MANHOLE_ID, DorneTia.Properties.Resources.LABEL_FIELD_MANHOLE_NAME_ALIAS));
            LabelExpression.AppendExpression(new LineBreakLabelExpression());
            // The PreparatoryVariableName values here match the CustomVariableName used by the
            // control's top-level and bottom-level generators.
            LabelExpression.AppendExpression(new InternalNumericFieldWithUnitsExpression(StructureConstants.Manholes.TOP_LEVEL, DorneTia.Properties.Resources.LABEL_FIELD_MANHOLE_TOP_LEVEL_ALIAS)
            {
                Precision = 2,
                Units = FOG.Common.Properties.Resources.UNIT_M,
                PreparatoryVariableName = "dTopLevel"
            });
            LabelExpression.AppendExpression(new LineBreakLabelExpression());
            LabelExpression.AppendExpression(new InternalNumericFieldWithUnitsExpression(StructureConstants.Manholes.BOTTOM_LEVEL, DorneTia.Properties.Resources.LABEL_FIELD_MANHOLE_BOTTOM_LEVEL_ALIAS)
            {
                Precision = 2,
                Units = FOG.Common.Properties.Resources.UNIT_M,
                PreparatoryVariableName = "dBottomLevel"
            });
            ((IModifiableSetting)LabelExpression).SetUnmodified();
        }
    }

    class FOGHystemExtranManholeLabellingSettingsControl : LabelExpressionConstructorControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// LabelingExpression is assigned before InitializeBaseControls, so the expression is in
        /// place when the base controls are set up with the layer fields.
        /// </summary>
        public FOGHystemExtranManholeLabellingSettingsControl(ESRI.ArcGIS.Carto.ILayerFields manholeLayerFields, ILabelExpression labelExpression)
        {
            InitializeComponent();

            LabelingExpression = labelExpression;
            InitializeBaseControls(manholeLayerFields);
        }

        /// <summary>
        /// Returns a new list on each call. The free-text and attribute generators get this control
        /// as owner. The two level entries use the same variable names as the default expression
        /// and also set IncludeLeadingDigit.
        /// </summary>
        protected override IList<ILabellingEntryGenerator> CollectGenerators()
        {
            return new List<ILabellingEntryGenerator>()
            {
                // 0
                new PresetFieldEntryGenerator(DorneTia.Properties.Resources.LABEL_FIELD_MANHOLE_NAME_ALIAS, StructureConstants.Manholes.MANHOLE_ID),
                // 1
                new FormattedNumericFieldEntryGenerator(DorneTia.Properties.Resources.LABEL_FIELD_MANHOLE_TOP_LEVEL_ALIAS, StructureConstants.Manholes.TOP_LEVEL)
                {
                    Precision = 2,
                    Units = FOG.Common.Properties.Resources.UNIT_M,
                    CustomVariableName = "dTopLevel",
                    IncludeLeadingDigit = true
                },
                // 2
                new FormattedNumericFieldEntryGenerator(DorneTia.Properties.Resources.LABEL_FIELD_MANHOLE_BOTTOM_LEVEL_ALIAS, StructureConstants.Manholes.BOTTOM_LEVEL)
                {
                    Precision = 2,
                    Units = FOG.Common.Properties.Resources.UNIT_M,
                    CustomVariableName = "dBottomLevel",
                    IncludeLeadingDigit = true
                },
                // 3
                new PresetFieldEntryGenerator(DorneTia.Properties.Resources.LABEL_FIELD_MANHOLE_DIAMETER_ALIAS, StructureConstants.Manholes.DIAMETER),
                // 4
                new FreeTextEntryGenerator(DorneTia.Properties.Resources.LABEL_FREE_TEXT, this),
                // 5
                new AttributeFieldEntryGenerator(DorneTia.Properties.Resources.LABEL_MANHOLE_ATTRIBUTE, this)
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGHystemExtranManholeLabellingSettingsControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FOGHystemExtranManholeLabellingSettingsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Format part for the manhole element. Derived classes set LabelingFormat and supply the
    /// editor through InstantiateControl.
    /// </summary>
    public abstract class HeManholeLabellingSettingsFormat : SingleLayerLabelingFormatSetting
    {
        /// <summary>
        /// Clone handed to the editor control; null when no control has been created since the last
        /// Apply.
        /// </summary>
        private IManholeLabelingFormat m_dirtyLabelingFormat;

        protected HeManholeLabellingSettingsFormat(ICalveNia project)
            : base(project, StructureConstants.Manholes.ELEMENT_NAME)
        {
        }

        public IManholeLabelingFormat LabelingFormat
        {
            get;
            protected set;
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            m_dirtyLabelingFormat = (IManholeLabelingFormat)LabelingFormat.Clone();
            return InstantiateControl(m_dirtyLabelingFormat);
        }

        protected abstract System.Windows.Forms.Control InstantiateControl(IManholeLabelingFormat dirtyLabelingFormat);

        /// <summary>
        /// Both persistence calls operate on LabelingFormat, so a derived class must set it before
        /// they run.
        /// </summary>
        public override void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            FillProperty(LabelingFormat, arrayProperty);
        }

        public override void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            InitializeObjectFromProperties(LabelingFormat, arrayProperty);
        }

        /// <summary>
        /// Copies the edited clone into LabelingFormat only if the clone was changed. Because
        /// Assign also copies IsModified, LabelingFormat then reports modified, and the owning
        /// settings regenerate labels. The clone is dropped either way, so the next CreateControl
        /// starts from the current format.
        /// </summary>
        public override void Apply()
        {
            if (m_dirtyLabelingFormat != null)
            {
                if (m_dirtyLabelingFormat.IsModified)
                {
                    LabelingFormat.Assign(m_dirtyLabelingFormat);
                }
                m_dirtyLabelingFormat = null;
            }
            base.Apply();
        }
    }
}
