/*
 * Base for labelling formats. It holds the font, both alignments, a colour-inheritance flag and a
 * background flag, and tracks changes through IsModified. It also offers helpers that add a white
 * rectangular background and derive a text colour from a layer renderer's default symbol. Each
 * setter raises IsModified only when the value actually changes, and the constructor clears the
 * flag after setting defaults, so a fresh format counts as unmodified. Derived formats add their
 * own colours, call Assign for the shared fields, and implement Clone so that a copy has the right
 * type.
 */
using System;

using System.Text;
using System.Drawing;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using FOG.Common;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class LabelingFormat : ILabelingFormat
    {
        private Font m_font;

        public abstract IFogClone Clone();

        /// <summary>
        /// Defaults are the system default font, with text centred horizontally and aligned on the
        /// baseline.
        /// </summary>
        protected LabelingFormat()
        {
            Font = SystemFonts.DefaultFont;
            HorizontalAlignment = ESRI.ArcGIS.Display.esriTextHorizontalAlignment.esriTHACenter;
            VerticalAlignment = ESRI.ArcGIS.Display.esriTextVerticalAlignment.esriTVABaseline;
            // Needed because the setters above raised IsModified.
            SetUnmodified();
        }

        [UserSettingDescriptionProperty]
        public Font Font
        {
            get { return m_font; }
            set 
            {
                if (m_font != value)
                {
                    m_font = value;
                    IsModified = true;
                }

            }
        }

        private esriTextHorizontalAlignment m_horizontalAlignment;
        
        public esriTextHorizontalAlignment HorizontalAlignment
        {
            get { return m_horizontalAlignment; }
            set 
            {
                if (m_horizontalAlignment != value)
                {
                    m_horizontalAlignment = value;
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Integer view of HorizontalAlignment for the settings attribute. The cast does not check
        /// the value, so any int is stored as given.
        /// </summary>
        [UserSettingDescriptionProperty]
        public int TextHorizontalAlignment
        {
            get { return (int)HorizontalAlignment; }
            set { HorizontalAlignment = (esriTextHorizontalAlignment)value; }
        }

        private esriTextVerticalAlignment m_verticalAlignment;

        public esriTextVerticalAlignment VerticalAlignment
        {
            get { return m_verticalAlignment; }
            set 
            { 
                if (m_verticalAlignment != value)
                {
                    m_verticalAlignment = value;
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Integer view of VerticalAlignment; it is cast without checks, like the horizontal one.
        /// </summary>
        [UserSettingDescriptionProperty]
        public int TextVerticalAlignment
        {
            get { return (int)VerticalAlignment; }
            set { VerticalAlignment = (esriTextVerticalAlignment)value; }
        }

        /// <summary>
        /// When true, derived formats take the text colour from the layer renderer instead of their
        /// explicit colours.
        /// </summary>
        private bool m_inheritTypeLabelingColorsFromLayer;

        [UserSettingDescriptionProperty]
        public bool InheritTypeLabelingColorsFromLayer
        {
            get
            {
                return m_inheritTypeLabelingColorsFromLayer;
            }
            set
            {
                if (m_inheritTypeLabelingColorsFromLayer != value)
                {
                    m_inheritTypeLabelingColorsFromLayer = value;
                    IsModified = true;
                }
            }
        }

        private bool m_showBackground;

        [UserSettingDescriptionProperty]
        public bool ShowBackground
        {
            get
            {
                return m_showBackground;
            }
            set
            {
                if (m_showBackground != value)
                {
                    m_showBackground = value;
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the symbol is an IFormattedTextSymbol. Otherwise it builds a solid
        /// white fill with a solid outline of width 2.0. It wraps that fill in a rectangular
        /// balloon callout and sets the callout as the symbol's background.
        /// </summary>
        protected virtual void AddTextBackground(ITextSymbol symbol)
        {
            if (!(symbol is IFormattedTextSymbol))
            {
                return;
            }

            IFormattedTextSymbol formattedSymbol = (IFormattedTextSymbol)symbol;

            ISimpleFillSymbol backgroundFillSymbol = (ISimpleFillSymbol)GraphicalUtils.CreateSimpleFillSymbol(
                esriSimpleFillStyle.esriSFSSolid,
                GraphicalUtils.Convert(Color.White),
                GraphicalUtils.CreateSimpleLineSymbol(
                    esriSimpleLineStyle.esriSLSSolid, 2.0, 0));
            IBalloonCallout txtBack = new BalloonCalloutClass();
            txtBack.Style = esriBalloonCalloutStyle.esriBCSRectangle;
            txtBack.Symbol = backgroundFillSymbol;

            formattedSymbol.Background = (ITextBackground)txtBack;
        }

        /// <summary>
        /// Virtual default: returns the renderer's default symbol from GraphicalUtils.
        /// </summary>
        protected virtual ISymbol DeriveSymbolFromRenderer(IFeatureRenderer renderer)
        {
            return GraphicalUtils.GetDefaultSymbol(renderer);
        }

        protected Color DeriveColorInformationFromRenderer(IFeatureRenderer renderer)
        {
             return DeriveColorInformationFromSymbol(DeriveSymbolFromRenderer(renderer));
        }

        /// <summary>
        /// Checks for a marker symbol, then a line symbol, then a fill symbol, and converts that
        /// symbol's colour. A null symbol or any other kind gives Color.Black. Callers return that
        /// black as the text colour; they do not fall back to an explicit colour.
        /// </summary>
        protected Color DeriveColorInformationFromSymbol(ISymbol symbol)
        {
            if (symbol != null)
            {
                if (symbol is IMarkerSymbol)
                {
                    return GraphicalUtils.Convert(((IMarkerSymbol)symbol).Color);
                }
                else if (symbol is ILineSymbol)
                {
                    return GraphicalUtils.Convert(((ILineSymbol)symbol).Color);
                }
                else if (symbol is IFillSymbol)
                {
                    return GraphicalUtils.Convert(((IFillSymbol)symbol).Color);
                }
            }

            return Color.Black;
        }

        #region IModifiableSetting Members

        /// <summary>
        /// The setter is protected, so only this class hierarchy raises the flag; SetUnmodified
        /// clears it.
        /// </summary>
        public bool IsModified { get; protected set; }

        public void SetUnmodified()
        {
            IsModified = false;
        }

        #endregion

        #region IFogClone Members

        /// <summary>
        /// Writes the fields directly, bypassing the setters so that copying raises no change of
        /// its own, and then takes the source's flag. The font is cloned so the two formats do not
        /// share one Font object. The source must be a LabelingFormat.
        /// </summary>
        public virtual void Assign(IFogClone originalObject)
        {
            LabelingFormat lf = (LabelingFormat)originalObject;
            m_font = (Font)lf.m_font.Clone();

            m_horizontalAlignment = lf.m_horizontalAlignment;
            m_verticalAlignment = lf.m_verticalAlignment;
            m_inheritTypeLabelingColorsFromLayer = lf.m_inheritTypeLabelingColorsFromLayer;
            m_showBackground = lf.m_showBackground;

            IsModified = lf.IsModified;
        }

        #endregion
    }
}
