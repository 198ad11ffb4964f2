/*
 * Holds the settings that tell a row parser how to render profile table cells: the cell style, the
 * cell content options, the row's data representation mode and a fixed invariant culture for
 * number text. Its read-only properties turn optional (nullable) content settings into plain
 * values, using -1 for "no limit" and false for "hidden".
 */
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System.Globalization;

namespace FOG.GraphControls.Drawers
{
    public class ProfileTableRowsDrawingSettings : IProfileTableRowsDrawingSettings
    {
        public ProfileTableRowsDrawingSettings()
        {
            ConversionCulture = CultureInfo.InvariantCulture;
        }
        /// <summary>
        /// Chains to the parameterless constructor so that ConversionCulture is set before the
        /// row-specific values are copied.
        /// </summary>
        public ProfileTableRowsDrawingSettings(IFOGCellSetting cellSetting, IFOGCellInfoSetting cellContentSetting, IProfileTableRowSettings rowSettings):this()
        {
            CellSetting = cellSetting;
            CellContentSetting = cellContentSetting;
            DataRepresentation = rowSettings.DataRepresentation;
        }


        #region ITableDrawingSettings Members

        public IFOGCellSetting CellSetting
        {
            get;
            set;
        }

        public IFOGCellInfoSetting CellContentSetting
        {
            get;
            set;
        }

        public RowDataRepresentationMode DataRepresentation
        {
            get;
            set;
        }

        /// <summary>
        /// Only the constructor sets this, so numbers are always formatted with the invariant
        /// culture, for example 1.5 as "1.5" whatever the machine's locale.
        /// </summary>
        public CultureInfo ConversionCulture
        {
            get;
            private set;
        }

        public int PrecisionForFloat
        {
            // Returns -1 when no precision is set or it is zero or less, so a precision of 0 means
            // no rounding rather than rounding to whole numbers.
            get 
            {
                if ((CellContentSetting.Precision == null) || (CellContentSetting.Precision.Value <= 0))
                {
                    return -1;
                }
                return CellContentSetting.Precision.Value; 
            }
        }
        
        public IFOGTextSetting TextSettingsForContent
        {
            get
            {
                if(CellSetting == null)
                {
                    return null;
                }
                return CellSetting.Text; 
            }
        }
        public bool CanShowCell
        {
            get
            {
                if ((CellContentSetting == null) || (CellContentSetting.IsVisible == null))
                {
                    return false;
                }
                return (CellContentSetting.IsVisible.Value); 
            }
        }

        public int MaxCellTextLength
        {
            // Returns -1 when no length limit is set; the stored value, even zero or negative, is
            // otherwise passed through unchanged.
            get
            {
                if ((CellContentSetting == null) || (CellContentSetting.RestrictLength == null))
                {
                    return -1;
                }
                return CellContentSetting.RestrictLength.Value;
            }
        }

        #endregion
    }
}
