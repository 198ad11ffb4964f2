using FOG.Interfaces.Settings;
using FOG.Interfaces;
using System.Drawing;
namespace FOG.GraphControls.Settings
{
	/// <summary>
	/// Implements Text settings
	/// </summary>
	internal class FOGTextSetting : FOGSettingContainer, IFOGTextSetting
	{
        #region constructor
		/// <summary>
		/// Creates a new instance of TextSetting
		/// </summary>
		public FOGTextSetting(string settingName):base(settingName)
		{
			
		}		
		#endregion
		#region setting accessors
		/// <summary>
		/// Access to font
		/// </summary>
		public IFOGFontSetting Font
		{
			get
			{
				// Returns the child registered under this name by LoadContent.
				return (IFOGFontSetting)GetSetting(FONT_SETTING_NAME);
			}
        }

        /// <summary>
        /// Access to color
        /// </summary>
        public IFOGColorSetting Color
        {
            get
            {
                return (IFOGColorSetting)GetSetting(COLOR_SETTING_NAME);
            }
        }

        /// <summary>
        /// Access to rotate angle
        /// </summary>
        public IFOGFloatSetting RotateAngle
        {
            get
            {
                return (IFOGFloatSetting)GetSetting(ROTATE_ANGLE_SETTING_NAME);
            }
        }        
		#endregion

		#region Overridens
		/// <summary>
		/// Inits the item
		/// </summary>
		public override void LoadContent()
		{
			// These names must match the ones the accessors look up, or the accessors will not
			// find the children.
			AddSetting(new FOGFontSetting(FONT_SETTING_NAME));
			AddSetting(new FOGColorSetting(COLOR_SETTING_NAME));
			AddSetting(new FOGFloatSetting(ROTATE_ANGLE_SETTING_NAME));
		}

		/// <summary>
		/// Assigns default values of settings
		/// </summary>
		protected override void InitailizeOwnDefaults()
		{            
			// A child the accessor does not return is skipped, so no default is set for it.
			if (Font != null)
			{
				Font.DefaultName = "Tahoma";
				Font.DefaultSize = 10.0F;
			}
			if (Color != null)
			{
				Color.DefaultColor = System.Drawing.Color.Black;
			}
            if (RotateAngle != null)
            {
                // Zero means no rotation, and it lies within the 0 to 360 range of the editor.
                RotateAngle.DefaultValue = 0.0F;
            }
		}
		/// <summary>
		/// A new instance under the same setting name.
		/// </summary>
		protected override IBaseSetting GetTemplate()
		{
			return new FOGTextSetting(SettingName);
		}
		#endregion

        /// <summary>
        /// These are the lookup keys shared by LoadContent and the accessors. Changing one changes
        /// where that child is found.
        /// </summary>
        private const string FONT_SETTING_NAME = "Font";
        private const string COLOR_SETTING_NAME = "Color";
        private const string ROTATE_ANGLE_SETTING_NAME = "RotateAngle";
	}
}
