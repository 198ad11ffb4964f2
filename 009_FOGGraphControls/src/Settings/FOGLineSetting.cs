/*
 * Holds a line's color, width and dash style as three named child settings in a container and
 * exposes them as typed properties, each with a current and a default value. LoadContent registers
 * the children, and InitailizeOwnDefaults gives them black, width 1 and solid. Every property then
 * reads or writes through GetSetting by name. GetRandomLineSetting builds a new line setting with
 * a random color and a chosen width.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
	internal class FOGLineSetting : FOGSettingContainer, IFOGLineSetting
	{
		private const string COLOR_SETTING_NAME = "Color";
		private const string WIDTH_SETTING_NAME = "Width";
		private const string DASH_STYLE_SETTING_NAME = "DashStyle";
		/// <summary>
		/// Shared by all instances and created lazily on the first call to GetRandomColor.
		/// </summary>
		private static Random m_randomObject;

		public FOGLineSetting(string settingName)
			: base(settingName)
		{
		}
		private static Color GetRandomColor()
		{
			if (m_randomObject == null)
			{
				m_randomObject = new Random();
			}
			// Next(255) yields 0 to 254 for each channel, and FromArgb with three values sets
			// alpha to 255, so the color is always opaque.
			int red = m_randomObject.Next(255);
			int blue = m_randomObject.Next(255);
			int green = m_randomObject.Next(255);
			return Color.FromArgb(red,blue, green);
		}
		public static IFOGLineSetting GetRandomLineSetting()
		{
			// Uses width 1, which matches the default set in InitailizeOwnDefaults.
			return GetRandomLineSetting(1);
		}
		public static IFOGLineSetting GetRandomLineSetting(int width)
		{
			IFOGLineSetting returnSymbol = null;
			// If any step throws, the exception is swallowed and the caller gets null or a partly
			// filled setting, so callers must handle null.
			try
			{
				returnSymbol = new FOGLineSetting("");
				Color randomColor = GetRandomColor();
				// Default and current values are both set, so the new setting starts with its
				// value equal to its default.
				returnSymbol.DefaultColor = randomColor;
				returnSymbol.Color = randomColor;
				returnSymbol.DefaultWidth = width;
				returnSymbol.Width = width;
				returnSymbol.DefaultDashStyle = DashStyle.Solid;
				returnSymbol.DashStyle = DashStyle.Solid;
			}
			catch (Exception)
			{
			}
			return returnSymbol;
		}
		/// <summary>
		/// These accessors cast whatever GetSetting returns under the names registered in
		/// LoadContent, so they depend on those children having been added.
		/// </summary>
		protected IFOGColorSetting ColorSetting
		{
			get { return (IFOGColorSetting)GetSetting(COLOR_SETTING_NAME); }
		}
		protected IFOGIntSetting WidthSetting
		{
			get { return (IFOGIntSetting)GetSetting(WIDTH_SETTING_NAME); }
		}
		protected IFOGIntSetting DashStyleSetting
		{
			get { return (IFOGIntSetting)GetSetting(DASH_STYLE_SETTING_NAME); }
		}
		#region IFOGLineSetting Members
		public int DefaultWidth
		{
			get { return WidthSetting.DefaultValue; }
			set { WidthSetting.DefaultValue = value; }
		}
		public Color DefaultColor
		{
			get { return  ColorSetting.DefaultColor; }
			set { ColorSetting.DefaultColor = value; }
		}
		public DashStyle DefaultDashStyle
		{
			// The dash style is stored in an int setting and cast back to the DashStyle enum here
			// and in DashStyle.
			get { return (DashStyle)DashStyleSetting.DefaultValue; }
			set { DashStyleSetting.DefaultValue = (int)value; }
		}
		public int Width
		{
			get { return WidthSetting.Value; }
			set { WidthSetting.Value = value; }
		}
		public Color Color
		{
			get { return ColorSetting.Color; }
			set { ColorSetting.Color = value; }
		}
		public DashStyle DashStyle
		{
			get { return (DashStyle)DashStyleSetting.Value ; }
			set { DashStyleSetting.Value = (int)value; }
		}
		/// <summary>
		/// Kept in an automatic property rather than a child setting, so GetSetting does not reach
		/// it.
		/// </summary>
		public bool AddArrowToEnd
		{
			set;
			get;
		}
		#endregion

		/// <summary>
		/// The names must match the ones the accessors look up, or the accessors no longer find
		/// these children.
		/// </summary>
		public override void LoadContent()
		{
			AddSetting(new FOGColorSetting(COLOR_SETTING_NAME));
			AddSetting(new FOGIntSetting(WIDTH_SETTING_NAME));
			AddSetting(new FOGIntSetting(DASH_STYLE_SETTING_NAME));
		}
		protected override void InitailizeOwnDefaults()
		{
			ColorSetting.DefaultColor = Color.Black;
			WidthSetting.DefaultValue = 1;//using System.Drawing.Pen most useful number
			DashStyleSetting.DefaultValue = (int)System.Drawing.Drawing2D.DashStyle.Solid;
		}
		/// <summary>
		/// Returns a new, unfilled instance of this type with the same setting name.
		/// </summary>
		protected override IBaseSetting GetTemplate()
		{
			return new FOGLineSetting(this.SettingName);
		}
	}
}
