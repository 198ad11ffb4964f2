using System.Xml.Serialization;

namespace FOG.Project.DataTransfer
{
	/// <summary>
	/// Field mapping description
	/// </summary>
	public class FieldMappingInfo
	{
		/// <summary>
		/// Target field name
		/// </summary>
		[XmlAttribute("target")]
		public string Field { get; set; }

		/// <summary>
		/// External(source) field name
		/// </summary>
		[XmlAttribute("source")]
		public string ExternalField { get; set; }

		/// <summary>
		/// Value to apply to target field
		/// </summary>
		[XmlAttribute("value")]
		public string Value { get; set; }

		/// <summary>
		/// Mapping type indicator
		/// </summary>
		[XmlAttribute("type")]
		public FieldMappingType MapType { get; set; }
	}
}
