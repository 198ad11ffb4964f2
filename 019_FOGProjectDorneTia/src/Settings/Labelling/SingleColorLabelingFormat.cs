/*
 * Label format with one explicit text colour, black by default, or a colour taken from the layer's
 * renderer when inheritance is on. CreateTextSymbol resolves the colour, builds the text symbol
 * from the font and alignments, and adds the background when ShowBackground is set.
 */
using System.Drawing;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using FOG.Common;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class SingleColorLabelingFormat : LabelingFormat, ISingleColorLabelingFormat
    {
        private Color m_customColor;

        public SingleColorLabelingFormat()
        {
            CustomColor = Color.Black;
            SetUnmodified();
        }

        #region ISingleColorLabelingFormat Members

        [UserSettingDescriptionProperty]
        public Color CustomColor
        {
            get
            {
                return m_customColor;
            }
            set
            {
                if (m_customColor != value)
                {
                    m_customColor = value;
                    IsModified = true;
                }
            }
        }

        #endregion

        #region ILabelingFormat Members

        public ITextSymbol CreateTextSymbol(IFogElement targetElement)
        {
            Color textColor = CreateTextColor(targetElement);
            ITextSymbol textSymbol = GraphicalUtils.CreateTextSymbol(Font, textColor.ToArgb(), HorizontalAlignment, VerticalAlignment);
            if (ShowBackground)
            {
                AddTextBackground(textSymbol);
            }
            return textSymbol;
        }

        #endregion

        /// <summary>
        /// Uses the renderer only when inheritance is on, the element and its layer exist, and the
        /// renderer is unique-value, class-breaks or simple. The layer must be castable to
        /// IGeoFeatureLayer. Every other case returns CustomColor; for example, inheritance on with
        /// no renderer gives CustomColor.
        /// </summary>
        public Color CreateTextColor(IFogElement targetElement)
        {
            if (InheritTypeLabelingColorsFromLayer &&
                targetElement != null &&
                targetElement.ESRIFeatureLayer != null)
            {
                IGeoFeatureLayer gfl = (IGeoFeatureLayer)targetElement.ESRIFeatureLayer;
                IFeatureRenderer renderer = gfl.Renderer;
                if (CanDeriveColorInformationFromRenderer(renderer))
                {   
                    return DeriveColorInformationFromRenderer(renderer);
                }
            }

            return CustomColor;
        }

        #region IFogClone Members

        protected bool CanDeriveColorInformationFromRenderer(IFeatureRenderer renderer)
        {
            return renderer != null && (renderer is IUniqueValueRenderer || renderer is IClassBreaksRenderer || renderer is ISimpleRenderer);
        }

        /// <summary>
        /// Sets the colour field directly, then lets the base copy the rest, including IsModified.
        /// The source must also be a LabelingFormat for the base cast to succeed.
        /// </summary>
        public override void Assign(IFogClone originalObject)
        {
            ISingleColorLabelingFormat scl = (ISingleColorLabelingFormat)originalObject;
            m_customColor = scl.CustomColor;
            base.Assign(originalObject);
        }

        public override IFogClone Clone()
        {
            SingleColorLabelingFormat newInstance = new SingleColorLabelingFormat();
            newInstance.Assign(this);
            return newInstance;
        }
        #endregion
    }
}
