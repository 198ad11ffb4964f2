using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Represents settings of FOG user
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot("USER_SETTINGS", IsNullable = false)]
	public sealed class FOGUserSettings : IFogUserSettings
	{
		/// <summary>
		/// Collection of tasks
		/// </summary>
		private FOGTasks m_tasks;

		/// <summary>
		/// Collection of tasks
		/// </summary>
		[XmlIgnore]
		public IFOGTasks Tasks
		{
			// Tasks is what code uses. Tasks_2 exists only so XmlSerializer can read and write the
			// same field as the TASKS element.
			get { return m_tasks; }
		}

		/// <summary>
		/// Collection of tasks
		/// </summary>
		[XmlElement("TASKS", typeof (FOGTasks))]
		public FOGTasks Tasks_2
		{
			get { return m_tasks; }
			set { m_tasks = value; }
		}
	}
}
