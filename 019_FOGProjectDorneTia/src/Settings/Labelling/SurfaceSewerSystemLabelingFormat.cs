/*
 * Label format for surface sewer systems, with explicit colours for combined and storm sewers
 * (magenta and dark blue by default). For a given sewer type it takes the text colour from the
 * layer renderer when InheritTypeLabelingColorsFromLayer is on, and otherwise from the explicit
 * colours. It then builds a text symbol with an optional background. With a unique-value renderer
 * it looks for the class whose value matches the sewer type code. ThreeSewerSystemLabelingFormat
 * extends the explicit choice with a sanitary colour.
 */
using System;


using System.Drawing;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using FOG.Common;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class SurfaceSewerSystemLabelingFormat : LabelingFormat, ISurfaceSewerSystemLabelingFormat
    {
        private Color m_combinedColor;

        public SurfaceSewerSystemLabelingFormat()
        {
            CombinedColor = Color.Magenta;
            StormColor = Color.DarkBlue;
            SetUnmodified();
        }

        #region ISurfaceSewerSystemLabelingFormat Members

        [UserSettingDescriptionProperty]
        public Color CombinedColor
        {
            get
            {
                return m_combinedColor;
            }
            set
            {
                if (m_combinedColor != value)
                {
                    m_combinedColor = value;
                    IsModified = true;
                }
            }
        }

        private Color m_stormColor;

        [UserSettingDescriptionProperty]
        public Color StormColor
        {
            get
            {
                return m_stormColor;
            }
            set
            {
                if (m_stormColor != value)
                {
                    m_stormColor = value;
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Same steps as SingleColorLabelingFormat.CreateTextSymbol, except that the colour depends
        /// on the sewer type.
        /// </summary>
        public virtual ESRI.ArcGIS.Display.ITextSymbol CreateTextSymbolForSubtype(ISewerSystemTypeDescription sewerType, IFogElement targetElement)
        {

            Color textColor = CreateTextColorForSubtype(sewerType, targetElement);
            ITextSymbol textSymbol = GraphicalUtils.CreateTextSymbol(Font, textColor.ToArgb(), HorizontalAlignment, VerticalAlignment);
            if (ShowBackground)
            {
                AddTextBackground(textSymbol);
            }
            return textSymbol;
        }

        /// <summary>
        /// Falls back to the explicit colours when inheritance is off, when the element or its
        /// layer is null, or when the renderer is not unique-value, class-breaks or simple.
        /// </summary>
        public Color CreateTextColorForSubtype(ISewerSystemTypeDescription sewerType, IFogElement targetElement)
        {
            if (InheritTypeLabelingColorsFromLayer &&
                targetElement != null &&
                targetElement.ESRIFeatureLayer != null)
            {
                IGeoFeatureLayer gfl = (IGeoFeatureLayer)targetElement.ESRIFeatureLayer;
                IFeatureRenderer renderer = gfl.Renderer;
                if (CanDeriveColorInformationFromRenderer(renderer))
                {   
                    return DeriveColorInformationFromRenderer(renderer, sewerType);
                }
            }

            return CreateTextColorForSubtypeByExplicitSettings(sewerType);
        }

        protected bool CanDeriveColorInformationFromRenderer(IFeatureRenderer renderer)
        {
            return renderer != null && (renderer is IUniqueValueRenderer || renderer is IClassBreaksRenderer || renderer is ISimpleRenderer);
        }

        private Color DeriveColorInformationFromRenderer(IFeatureRenderer renderer, ISewerSystemTypeDescription sewerType)
        {
            return DeriveColorInformationFromSymbol(DeriveSymbolFromRenderer(renderer, sewerType));
        }

        /// <summary>
        /// For a unique-value renderer, walks the values in order. It returns the symbol of the
        /// first value whose leading part parses as an integer equal to sewerType.SewerTypeCode.
        /// With several fields, the value is split on the renderer's delimiter and only the first
        /// non-empty part is kept; for example, delimiter "," and value "2,7" give "2", which
        /// matches code 2. Other renderers, or no match, fall back to the renderer's default
        /// symbol.
        /// </summary>
        protected ISymbol DeriveSymbolFromRenderer(IFeatureRenderer renderer, ISewerSystemTypeDescription sewerType)
        {
            if (renderer is IUniqueValueRenderer)
            {
                IUniqueValueRenderer uvRenderer = (IUniqueValueRenderer)renderer;
                string delim = uvRenderer.FieldDelimiter;

                for (int valueIndex = 0; valueIndex < uvRenderer.ValueCount; valueIndex++)
                {
                    string val = uvRenderer.get_Value(valueIndex);
                    ISymbol sym = uvRenderer.get_Symbol(val);

                    if (uvRenderer.FieldCount > 1)
                    {
                        val = val.Split(new string[] { delim }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }

                    int sewerCode;

                    if (int.TryParse(val, out sewerCode) && sewerType.SewerTypeCode == sewerCode)
                    {
                        return sym;
                    }
                }
            }

            return GraphicalUtils.GetDefaultSymbol(renderer);
        }

        /// <summary>
        /// Combined maps to CombinedColor and Storm maps to StormColor; any other type throws. The
        /// three-system subclass handles Sanitary before reaching this method.
        /// </summary>
        protected virtual Color CreateTextColorForSubtypeByExplicitSettings(ISewerSystemTypeDescription sewerType)
        {
            if (sewerType.SewerType == ThreeSewerSystemType.Combined)
            {
                return CombinedColor;
            }
            else if (sewerType.SewerType == ThreeSewerSystemType.Storm)
            {
                return StormColor;
            }
            else
            {
                throw new Exception(@"Invalid pipe type");
            }
        }
        #endregion

        #region IFogClone Members

        /// <summary>
        /// The source must implement ISurfaceSewerSystemLabelingFormat and must also be a
        /// LabelingFormat for the base call.
        /// </summary>
        public override void Assign(IFogClone originalObject)
        {
            ISurfaceSewerSystemLabelingFormat sscl = (ISurfaceSewerSystemLabelingFormat)originalObject;
            m_combinedColor = sscl.CombinedColor;
            m_stormColor = sscl.StormColor;
            base.Assign(originalObject);
        }

        public override IFogClone Clone()
        {
            SurfaceSewerSystemLabelingFormat newInstance = new SurfaceSewerSystemLabelingFormat();
            newInstance.Assign(this);
            return newInstance;
        }
        #endregion
    }
}
