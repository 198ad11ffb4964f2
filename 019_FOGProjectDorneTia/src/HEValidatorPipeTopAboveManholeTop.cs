/*
 * Checks a pipe's top against the top of its manhole. It reuses the base pipe-versus-manhole level
 * check, switches the manhole side to the top level and its status field, and adds the pipe
 * diameter so that the compared value is the pipe top. Init must run before queries because it
 * caches the diameter field that CreateQueryFilter and GetPipeLevel read.
 */
using System;
using System.Collections.Generic;

using FOG.Interfaces;
using FOG.Common;

using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia
{
	/// <summary>
	/// Checks whether the top level of a the pipes top level is smaller or equal then the top level of its manhole
	/// </summary>
	public class HEValidatorPipeTopAboveManholeTop : HeValidatorPipeLevelWithManhole
	{
		/// <summary>
		/// Cached in Init; used to add the diameter column to the query and to read it back from
		/// each feature.
		/// </summary>
		private IFogField m_heightField;

		public HEValidatorPipeTopAboveManholeTop(ICalveNia project)
			: base(project)
		{
		}

		protected override void Init()
		{
			base.Init();
			DeclareCanValidate(StructureConstants.Pipes.ELEMENT_NAME, new[] { StructureConstants.Pipes.DIAMETER });
			m_manholeLevelField = StructureConstants.Manholes.TOP_LEVEL;
			m_manholeLevelStatusField = StructureConstants.Manholes.TOP_STATUS;
			m_errorMessage = Properties.Resources.WARNING_PIPE_TOP_ABOVE_MANHOLE;

			m_heightField = Structure[StructureConstants.Pipes.ELEMENT_NAME].Fields[StructureConstants.Pipes.DIAMETER];
		}

		/// <summary>
		/// Passes when the manhole top is at or above the pipe top: a manhole at 100.0 and a pipe
		/// level of 98.5 with diameter 1.0 gives 99.5 and passes, while diameter 2.0 gives 100.5
		/// and fails.
		/// </summary>
		protected override bool ValidateLevels(double manholeLevel, double pipeLevel)
		{
			return manholeLevel >= pipeLevel;
		}

		protected override double ModifyPipeLevel(IFOGValuesDictionary values, double level)
		{
			return level + values.GetDouble(StructureConstants.Pipes.DIAMETER);
		}

		protected override List<IFogField> GetFieldsForErrorChecking()
		{
			var result = base.GetFieldsForErrorChecking();
			result.Add(Structure[StructureConstants.Pipes.ELEMENT_NAME].Fields[StructureConstants.Pipes.DIAMETER]);
			return result;
		}

		/// <summary>
		/// Appends the diameter column to the base sub-fields and keeps only rows with diameter
		/// &gt;= 0; under SQL rules a NULL diameter fails the comparison as well.
		/// </summary>
		protected override IQueryFilter CreateQueryFilter()
		{
			var retVal = base.CreateQueryFilter();
			retVal.SubFields = String.Format("{0},{1}", retVal.SubFields, m_heightField.ESRIName);
			retVal.WhereClause = String.Format("{0} AND ({1}>=0)",
				retVal.WhereClause, m_heightField.ESRIName);
			return retVal;
		}

		/// <summary>
		/// Adds the diameter read from the feature's own field to the level that the base reads.
		/// </summary>
		protected override double GetPipeLevel(IFeature foundFeature, int levelIndex)
		{
			return base.GetPipeLevel(foundFeature, levelIndex) + FogValuesConverter.ToDouble(GdbUtils.GetRowValue(foundFeature, foundFeature.Fields.FindField(m_heightField.ESRIName)));
		}
	}
}
