/*
 * Defines a time-series object that turns its table rows into one plottable curve, the collection
 * that creates and names these series, and a catalog of four series kinds: level, flow, velocity
 * and volume. Each curve point pairs a row's time in seconds with its data value, and the curve
 * takes the unit of the type's value column. The catalog is built once in a static constructor and
 * shared by all type objects, with level as the default kind.
 */
using System;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.SpecificObjects.TimeSeries;

namespace FOG.Project.DorneTia
{
	public sealed class FOGHystemExtranTimeSeries : FOGBaseAbsoluteTimeSeries
	{
		/// <summary>
		/// Each series gets its own type object, which is bound to the shared catalog.
		/// </summary>
		public FOGHystemExtranTimeSeries() : base(new FOGHystemExtranTypeTimeSeries()) { }

		public override IFOGSetOfTabData2D SetOfTabData2D
		{
			get
			{
				IFOGSetOfTabData2D retVal = new FOGSetOfTabData2D();
				// With a null table the result is an empty set.
				if (Table != null)
				{
					IFOGTabData2D graphValue = new FOGTabData2D();
					Double[] cumulValues = null;
					for (int i = 0; i < Table.RowCount; i++)
					{
						// A new two-element array is made for each row: x is the row time from
						// GetTimeInSeconds, y is the value from GetDataValue.
						cumulValues = new Double[2];
						cumulValues[0] = GetTimeInSeconds(i);
						cumulValues[1] = GetDataValue(i);
						graphValue.Add(cumulValues);
					}
					graphValue.IsVisible = true;
					graphValue.NameSettings = String.Empty;
					// Units4Type index 1 is the value column's unit, for example the UNIT_L_S
					// resource for a Flow series; index 0 is the DD.HH:MM:SS time format.
					graphValue.Unit = TypeObject.Units4Type[1]; // Multiplier
					graphValue.Caption = Properties.Resources.MULTIPLIER;
					retVal.Add(graphValue);
				}

				return retVal;
			}
		}
	}

	public class FOGHystemExtranTimeSeriesSet : FogTimeSeriesCollection
	{
		#region Constructors
		public FOGHystemExtranTimeSeriesSet(ICalveNia project) : base(project)
		{
			m_typeObject = new FOGHystemExtranTypeTimeSeries();
		}
		#endregion

		#region Virtual part
		protected override IFOGTimeSeries CreateTimeSeries()
		{
			return new FOGHystemExtranTimeSeries();
		}

		/// <summary>
		/// The type argument is not used, so every kind of series gets a free name from the same
		/// time-series pattern.
		/// </summary>
		protected override String GenerateTimeSeriesID(short type)
		{
			return base.GetFreeName(Common.Properties.Resources.TIME_SERIES_PATTERN);
		}
		#endregion
	}

	internal sealed class FOGHystemExtranTypeTimeSeries : FOGBaseSpecificObjectType
	{
		private static readonly SpecificObjectTypesCollection m_fogHETypes;
		static FOGHystemExtranTypeTimeSeries()
		{
			m_fogHETypes = new SpecificObjectTypesCollection(4);
			// All four entries use FullTabDataCombination editing, with the Boolean array true for
			// the Day.Time column and false for the value column.
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTimeSeries.tsLevel, "Level", tsEditingType.FullTabDataCombination, new[] { "Day.Time", "Level" }, new[] { "DD.HH:MM:SS", Common.Properties.Resources.UNIT_M }, new Boolean[] { true, false }));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTimeSeries.tsFlow, "Flow", tsEditingType.FullTabDataCombination, new[] { "Day.Time", "Flow" }, new[] { "DD.HH:MM:SS", Common.Properties.Resources.UNIT_L_S }, new Boolean[] { true, false }));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTimeSeries.tsVelocity, "Velocity", tsEditingType.FullTabDataCombination, new[] { "Day.Time", "Velocity" }, new[] { "DD.HH:MM:SS", Common.Properties.Resources.UNIT_M_S }, new Boolean[] { true, false }));
			m_fogHETypes.Add(new SpecificObjectInfo((Int16)HeTypeTimeSeries.tsVolume, "Volume", tsEditingType.FullTabDataCombination, new[] { "Day.Time", "Volume" }, new[] { "DD.HH:MM:SS", Common.Properties.Resources.UNIT_M3 }, new Boolean[] { true, false }));
		}
		/// <summary>
		/// Each constructor assigns the shared catalog after the base constructor has run.
		/// </summary>
		public FOGHystemExtranTypeTimeSeries() { m_types = m_fogHETypes; }
		public FOGHystemExtranTypeTimeSeries(Int16 type) : base(type) { m_types = m_fogHETypes; }
		public FOGHystemExtranTypeTimeSeries(String typeName) : base(typeName) { m_types = m_fogHETypes; }
		public override Int16 Default
		{
			get { return (Int16)HeTypeTimeSeries.tsLevel; }
		}
	}
}
