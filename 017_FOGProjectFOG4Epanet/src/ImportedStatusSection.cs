/*
 * Parses the status section into a link id and a setting per line. A setting other than active,
 * open or closed, compared without case, is converted to a double. GetValues gathers each link's
 * settings, in parse order, into an ArrayList keyed by link id. The section sets no FOG element
 * name, does not override ImportSection and reports no progress steps.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Common.Exceptions;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class ImportedStatusSection : EpanetInpImportSection
	{
		public ImportedStatusSection(ICalveNia project)
			: base(project,
				new EpanetInpImportField("Link_", 
					32,
					StructureFieldType.String,
					null,
					null,
					null),
				new EpanetInpImportField("StatusSetting_",
					-1,
					StructureFieldType.String,
					null,
					null,
					null)
			)
		{
			SectionType = InputSections.Status;
		}

		public override int ProcessorStepsRequired
		{
			get { return 0; }
		}

		/// <summary>
		/// For example, "PU1 1.5" stores 1.5 as a double, while "Closed" stays the string exactly
		/// as written.
		/// </summary>
		protected override void UpdateLine(IDictionary<string, object> parsedValues)
		{
			object val;
			if (null != parsedValues && parsedValues.TryGetValue("StatusSetting_", out val))
			{
				string strVal = val as string;
				if (false == String.IsNullOrEmpty(strVal))
				{
					if ((false == string.Equals("active", strVal, StringComparison.OrdinalIgnoreCase)) &&
						(false == string.Equals("open", strVal, StringComparison.OrdinalIgnoreCase)) &&
						(false == string.Equals("closed", strVal, StringComparison.OrdinalIgnoreCase))
						)
					{
						parsedValues["StatusSetting_"] = Fields[1].ParseFieldValue(strVal, StructureFieldType.Double);
					}
				}
			}
		}

		/// <summary>
		/// The argument is ignored. Keys ignore case, so "L1" and "l1" share a list. Lines without
		/// a link id or setting are skipped, and null is returned when nothing was parsed.
		/// </summary>
		public override IDictionary<string, object> GetValues(string inputFieldName)
		{
			IDictionary<string, object> rVals = null;
			if (null != m_parsedSection && m_parsedSection.Count > 0)
			{
				rVals = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
				foreach (ParsedSection ps in m_parsedSection)
				{
					ParsedValuesSection pvs = ps as ParsedValuesSection;
					object val;
					// create the adding of the values.
					if (null != pvs && pvs.TryGetValue("Link_", out val))
					{
						string linkId = val as string;
						if (false == String.IsNullOrEmpty(linkId) &&
							pvs.TryGetValue("StatusSetting_", out val)
							)
						{
							if (rVals.ContainsKey(linkId))
							{
								((ArrayList)rVals[linkId]).Add(val);
							}
							else
							{
								rVals.Add(linkId, new ArrayList { val });
							}
						}
					}
				}
			}

			return rVals;
		}
	}
}
