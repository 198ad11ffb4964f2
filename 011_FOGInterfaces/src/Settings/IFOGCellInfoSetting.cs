namespace FOG.Interfaces.Settings
{
	/// <summary>
	/// Describes one table row: name, caption, unit, engine (kept as an int setting, not as
	/// ProjectTypes), visibility, both alignments, a length limit and a precision. As a setting
	/// container, it can also hold further child settings by name.
	/// </summary>
	public interface IFOGCellInfoSetting : IBaseSetting, ISettingContainer
    {
        IFOGStringSetting Name { get; set; }
        IFOGStringSetting Caption { get; set; }
        IFOGStringSetting Unit { get; set; }
        IFOGIntSetting Engine { get; set; }
        IFOGBoolSetting IsVisible { get; set; }
        IFOGIntSetting VerticalAlignment { get; set; }
        IFOGIntSetting HorizontalAlignment { get; set; }

        IFOGIntSetting RestrictLength { get; set; }
        IFOGIntSetting Precision { get; set; }

       
	}
}
