/*
 * Exposes one result record as typed properties over its underlying row. Each value is read by a
 * column constant from StructureConstants.ResultManager and written through the inherited
 * SetRowValue. Both constructors only pass their arguments on to FogParameterBuffer. The nullable
 * date and flag columns return fallback values when read.
 */
using System;
using System.Diagnostics;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects.Row;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Results
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these accessors instead of into them.
	/// </summary>
	[DebuggerStepThrough]
	public class FogResultName : FogParameterBuffer, IFogResultName
	{
		public FogResultName(IFogRow row) : base(row)			
		{			
		}

		public FogResultName(IRowBuffer esriRow, IFogElement element) : base(esriRow, element)
		{
		}

		public string GUID
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.GUID); }
			set { SetRowValue(StructureConstants.ResultManager.GUID, value); }
		}

		public DateTime ImportDate
		{
			// A null import date reads as DateTime.Now. The getter does not store that value, so
			// two reads of the same null column return different times.
			get { return Row.GetNullableRowValue<DateTime>(StructureConstants.ResultManager.IMPORT_DATE) ?? DateTime.Now; }
			set { SetRowValue(StructureConstants.ResultManager.IMPORT_DATE, value); }
		}

		public bool IsCurrent
		{
			// A null flag reads as false, so a row with no value counts as not current.
			get { return Row.GetNullableRowValue<bool>(StructureConstants.ResultManager.CURRENT_RESULT) ?? false; }
			set { SetRowValue(StructureConstants.ResultManager.CURRENT_RESULT, value); }
		}

		public string Name
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.NAME); }
			set { SetRowValue(StructureConstants.ResultManager.NAME, value); }
		}

		/// <summary>
		/// OID is read-only and comes from the row's object ID rather than from a named column.
		/// </summary>
		public int OID
		{
			get { return Row.OID; }
		}

		public string ProgName
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.PROGRAM_NAME); }
			set { SetRowValue(StructureConstants.ResultManager.PROGRAM_NAME, value); }
		}

		public string Remark1
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.REMARK_1); }
			set { SetRowValue(StructureConstants.ResultManager.REMARK_1, value); }
		}

		public string Remark2
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.REMARK_2); }
			set { SetRowValue(StructureConstants.ResultManager.REMARK_2, value); }
		}

		public string ResultFile
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.RESULT_FILE); }
			set { SetRowValue(StructureConstants.ResultManager.RESULT_FILE, value); }
		}

		public string SystemName
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.SYSTEM_NAME); }
			set { SetRowValue(StructureConstants.ResultManager.SYSTEM_NAME, value); }
		}

		public string Version
		{
			get { return Row.GetRowValue<string>(StructureConstants.ResultManager.VERSION); }
			set { SetRowValue(StructureConstants.ResultManager.VERSION, value); }
		}
	}
}
