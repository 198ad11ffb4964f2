/*
 * Holds how a point symbol is drawn: its shape as an int child setting cast to TypeSymbol, an area
 * setting for fill and border colors, and an int radius. LoadContent registers the three children
 * by name. InitailizeOwnDefaults gives them a transparent fill, a black border, the Pawn shape and
 * radius 6, and the properties read and write them through GetSetting.
 */
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using ESRI.ArcGIS.Geometry;

namespace FOG.GraphControls.Settings
{
	internal class FOGSymbolSetting : FOGSettingContainer,IFOGSymbolSetting
	{
		private const string SYMBOL_SETTING_NAME = "Symbol";
		private const string AREA_SETTING_NAME = "Area";
		private const string RADIUS_SYMBOL_SETTING_NAME = "RadiusSymbol";
		public FOGSymbolSetting(string settingName)
			: base(settingName)
		{
		}
		#region IFOGSymbolSetting Members

		public override void LoadContent()
		{
			this.AddSetting(new FOGIntSetting(SYMBOL_SETTING_NAME));
			this.AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
			this.AddSetting(new FOGIntSetting(RADIUS_SYMBOL_SETTING_NAME));
		}
		protected override void InitailizeOwnDefaults()
		{
			// Area and RadiusSymbol are null-checked, but the symbol child is used directly, so
			// LoadContent must have added it first.
			if(this.Area != null)
			{
				this.Area.BackColor.DefaultColor = Color.Transparent;
				this.Area.Border.DefaultColor = Color.Black;
			}
			this.DefaultSymbol = TypeSymbol.Pawn;
			if (this.RadiusSymbol != null)
			{
				this.RadiusSymbol.DefaultValue = 6;
			}
		}
		

		public TypeSymbol DefaultSymbol
		{
			get
			{
				// The shape is stored as an int, so any integer comes back cast to TypeSymbol,
				// even one with no matching member.
				IFOGIntSetting intSetting = (IFOGIntSetting)this.GetSetting(FOGSymbolSetting.SYMBOL_SETTING_NAME);
				return (TypeSymbol)intSetting.DefaultValue;
			}
			set
			{
				IFOGIntSetting intSetting = (IFOGIntSetting)this.GetSetting(FOGSymbolSetting.SYMBOL_SETTING_NAME);
				intSetting.DefaultValue = (int)value;
			}
		}

		public TypeSymbol Symbol
		{
			get
			{
				IFOGIntSetting intSetting = (IFOGIntSetting)this.GetSetting(FOGSymbolSetting.SYMBOL_SETTING_NAME);
				return (TypeSymbol)intSetting.Value;
			}
			set
			{
				IFOGIntSetting intSetting = (IFOGIntSetting)this.GetSetting(FOGSymbolSetting.SYMBOL_SETTING_NAME);
				intSetting.Value = (int)value;
			}
		}

		public IFOGAreaSetting Area
		{
			get
			{
				return (IFOGAreaSetting)this.GetSetting(FOGSymbolSetting.AREA_SETTING_NAME);
			}
			set
			{
				// Passes the given object to AddSetting instead of copying its values into the
				// existing child.
				this.AddSetting(value);

			}
		}
		#endregion

		public IFOGIntSetting RadiusSymbol
		{
			get
			{
				return  (IFOGIntSetting)this.GetSetting(FOGSymbolSetting.RADIUS_SYMBOL_SETTING_NAME);
			}
			set
			{
				this.AddSetting(value);
			}
		}
		protected override IBaseSetting GetTemplate()
		{
			return new FOGSymbolSetting(this.SettingName);
		}
	}
}
