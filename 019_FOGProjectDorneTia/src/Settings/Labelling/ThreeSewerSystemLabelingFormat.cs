/*
 * Adds a third explicit colour, red by default, for sanitary sewers to the surface sewer format.
 * All renderer-based colouring stays in the base class.
 */
using System.Drawing;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using FOG.Common;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class ThreeSewerSystemLabelingFormat : SurfaceSewerSystemLabelingFormat, IThreeSewerSystemLabelingFormat
    {
        private Color m_separateColor;

        public ThreeSewerSystemLabelingFormat()
        {
            SeparateColor = Color.Red;
            // Clears the flag raised by setting SeparateColor; the base constructors have already
            // cleared their own.
            SetUnmodified();
        }

        #region ISeparateSewerSystemLabelingFormat Members

        [UserSettingDescriptionProperty]
        public Color SeparateColor
        {
            get
            {
                return m_separateColor;
            }
            set
            {
                if (m_separateColor != value)
                {
                    m_separateColor = value;
                    IsModified = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Sanitary takes SeparateColor. Combined and Storm go to the base, and other types still
        /// throw there.
        /// </summary>
        protected override Color CreateTextColorForSubtypeByExplicitSettings(ISewerSystemTypeDescription sewerType)
        {
            if (sewerType.SewerType == ThreeSewerSystemType.Sanitary)
            {
                return SeparateColor;
            }
            else
            {
                return base.CreateTextColorForSubtypeByExplicitSettings(sewerType);
            }
        }

        #region IFogClone Members

        /// <summary>
        /// Copies SeparateColor; the base chain then copies the combined and storm colours and the
        /// common fields.
        /// </summary>
        public override void Assign(IFogClone originalObject)
        {
            IThreeSewerSystemLabelingFormat sl = (IThreeSewerSystemLabelingFormat)originalObject;
            m_separateColor = sl.SeparateColor;
            base.Assign(originalObject);
        }

        public override IFogClone Clone()
        {
            ThreeSewerSystemLabelingFormat newInstance = new ThreeSewerSystemLabelingFormat();
            newInstance.Assign(this);
            return newInstance;
        }
        #endregion
    }
}
