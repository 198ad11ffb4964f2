/*
 * Defines a tabular-data object that turns its column table into graph curves, a collection that
 * creates these objects and gives them free IDs, and a catalog of the allowed tabular-data kinds
 * with their column captions and units. The collection's CreateSpecificObject builds each object,
 * which starts with an empty table and a type object bound to the catalog. SetOfTabData2D plots
 * column 0 against column 1 as the first curve, and column 0 against column 2 as a second curve
 * only for basin geometry. The catalog is filled once in the static constructor and shared by
 * every type object through m_types.
 */
using System;
using System.Collections.Generic;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.SpecificObjects.TabularData;

namespace FOG.Project.DorneTia
{
	internal sealed class FOGHystemExtranTabularData : FOGBaseSpecificObject
	{
		/// <summary>
		/// The project argument is not stored here; the object starts with a fresh table and a type
		/// object that uses the shared catalog.
		/// </summary>
		public FOGHystemExtranTabularData(ICalveNia project)
		{
			m_table = new FOGSpecificObjectTable();
			m_typeObject = new FOGHystemExtranTypeTabularData();
		}
		
		/// <summary>
		/// A new set is built on every read, so callers get the table's values as they are at that
		/// moment.
		/// </summary>
		public override IFOGSetOfTabData2D SetOfTabData2D
		{
			get
			{
				IFOGSetOfTabData2D retVal = new FOGSetOfTabData2D();
				// With a null table the result is an empty set with no curves.
				if (m_table != null)
				{
					// Each returned row holds the values of columns 0 and 1 in that order, so
					// column 0 is the x value, for example H and Q for a QH curve.
					IList<Double[]> rowsValues = m_table.GetRowValuesForColumns(0, 1);
					IFOGTabData2D graphValue = new FOGTabData2D();
					for (int val = 0; val < rowsValues.Count; val++)
					{
						graphValue.Add(rowsValues[val]);
					}
					graphValue.Caption = "First curve";
					retVal.Add(graphValue);;
					
					#region On basin geometry
					// Basin geometry is the only catalog entry with three columns (H, Ac, As), so
					// only it has a column 2 to plot against H.
					if (RenderingType == (short)HeTypeTabularData.FogBasinGeometry)
					{
						rowsValues = m_table.GetRowValuesForColumns(0, 2);
						graphValue = new FOGTabData2D();
						for (int val = 0; val < rowsValues.Count; val++)
						{
							graphValue.Add(rowsValues[val]);
						}
						graphValue.Caption = "Second curve";
						retVal.Add(graphValue);;
					}
					#endregion
				}

				return retVal;
			}
		}
	}

	public class FOGHystemExtranTabularDatas : FogTabularDataCollection
	{
		#region Constructors
		public FOGHystemExtranTabularDatas(ICalveNia project) : base(project)
		{
			m_type = new FOGHystemExtranTypeTabularData();
		}
		#endregion

		#region Virtual part
		/// <summary>
		/// The base collection calls this to create new members and passes along its own project.
		/// </summary>
		protected override IFOGSpecificObject CreateSpecificObject()
		{
			return new FOGHystemExtranTabularData(m_project);
		}

		protected override string GenerateSpecificObjectID()
		{
			// Asks the base for an unused ID built from the tabular-data pattern resource, with 0
			// as the second argument.
			return base.GetFreeID(Common.Properties.Resources.TABULAR_DATA_PATTERN, 0);
		}
		#endregion
	}

	internal sealed class FOGHystemExtranTypeTabularData : FOGBaseSpecificObjectType
	{
		/// <summary>
		/// One catalog for the whole class; every constructor points m_types at it.
		/// </summary>
		private static readonly SpecificObjectTypesCollection m_fogHETypes;
		public FOGHystemExtranTypeTabularData()
		{
			m_types = m_fogHETypes;
		}
		/// <summary>
		/// The base constructor runs before m_types is assigned in the body.
		/// </summary>
		public FOGHystemExtranTypeTabularData(Int16 id) : base(id)
		{
			m_types = m_fogHETypes;
		}

		public FOGHystemExtranTypeTabularData(String name) : base(name)
		{
			m_types = m_fogHETypes;
		}

		/// <summary>
		/// New objects default to Undefined rather than to a concrete curve kind.
		/// </summary>
		public override Int16 Default
		{
			get { return (Int16)HeTypeTabularData.Undefined; }
		}

		static FOGHystemExtranTypeTabularData()
		{
			// The argument 11 equals the number of entries added below.
			m_fogHETypes = new SpecificObjectTypesCollection(11);
			
			// Each entry gives a type code, a name, the column captions, the column units, and one
			// Boolean per column, all false here.
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogCapacityCurveQH, "CapacityCurveQH", new[] { "H", "Q" }, new[] { "m", "cbm/s" }, new Boolean[2]));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogCapacityCurveQdH, "CapacityCurveQdH", new[] { "dH", "Q" }, new[] { "m", "cbm/s" }, new Boolean[2]));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogPumpAccelerationCurve, "PumpAccelerationCurve", new[] { "Q", "dQ/dT" }, new[] { "cbm/s", "(cbm/s)/s" }, new Boolean[2]));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogRegulationQmaxH, "RegulationQmaxH", new[] { "H", "Qmax" }, new[] { "m", "cbm/s" }, new Boolean[2]));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogRegulationQmaxdH, "RegulationQmaxdH", new[] { "dH", "Qmax" }, new[] { "m", "cbm/s" }, new Boolean[2]));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogQHRelation, "QHRelation", new[] { "H", "Q" }, new[] { "m", "cbm/s" }, new Boolean[2]));
			
			#region Data adjustment related
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogValueRatingCurve, "ValueRatingCurve", new[] { "", "" }, new[] { "m", "m" }, new Boolean[2]));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogTimeAreaCurve, "TimeAreaCurve", new[] { "t/T", "a/A" }, new[] { "%", "%" }, new Boolean[2]));
			#endregion

			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogRemovalEfficiency, "RemovalEfficiency", new[] { "Q", "-" }, new[] { "cbm/s", "1/1" }, new Boolean[2]));

			// The three-element Boolean array matches the three columns that SetOfTabData2D relies
			// on for its second curve.
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.FogBasinGeometry, "BasinGeometry", new[] { "H", "Ac", "As" }, new[] { "m", "sqm", "sqm" }, new Boolean[3]));
			
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTabularData.Undefined, "Undefined", new[] { "", "" }, new[] { "", "" }, new Boolean[2]));
		}
	}
}
