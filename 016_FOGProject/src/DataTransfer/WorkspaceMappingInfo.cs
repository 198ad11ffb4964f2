using System.Collections.Generic;
using System.Xml.Serialization;
using FOG.Common;

namespace FOG.Project.DataTransfer
{
	/// <summary>
	/// A top mapping item related to one workspace of users
	/// </summary>
	[XmlRoot("Mapping")]
	public class WorkspaceMappingInfo
	{
		/// <summary>
		/// The list starts empty so deserialized mappings without a Datasets element never hold
		/// null.
		/// </summary>
		public WorkspaceMappingInfo()
		{
			DatasetMappingInfoList = new List<DatasetMappingInfo>();
		}

		/// <summary>
		/// Mapping target
		/// </summary>
		[XmlAttribute("target")]
		public MappingTarget Target { get; set; }

		/// <summary>
		/// List of dataset mappings
		/// </summary>
		[XmlArray("Datasets")]
		[XmlArrayItem("Dataset")]
		public List<DatasetMappingInfo> DatasetMappingInfoList { get; set; }
	}
}
