using System.Collections.Generic;
using System.Xml.Serialization;

namespace FOG.Project.DataTransfer
{
	/// <summary>
	/// Indicates one dataset mapping information
	/// </summary>
	public class DatasetMappingInfo
	{
		/// <summary>
		/// Starts with an empty field list so a Dataset element without Field children yields an
		/// empty list, not null.
		/// </summary>
		public DatasetMappingInfo()
		{
			FieldMappingList = new List<FieldMappingInfo>();
		}

		/// <summary>
		/// Target dataset name
		/// </summary>
		[XmlAttribute("target")]
		public string Name { get; set; }

		/// <summary>
		///  External(source) dataset name [Table/FeatureClass/ProxyTable name]
		/// </summary>
		[XmlAttribute("source")]
		public string ExternalName { get; set; }

		/// <summary>
		/// Field to field mappings
		/// </summary>
		[XmlElement("Field")]
		public List<FieldMappingInfo> FieldMappingList { get; set; }
	}
}
