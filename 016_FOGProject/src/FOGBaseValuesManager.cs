/*
 * Supplies measurement-status choices as value and label pairs, each holding the enum value as a
 * short with its localized text. The short lists offer measured and assigned; the full lists add
 * no value. Manhole and pipe lists hold the same entries, and each call builds a new list the
 * caller may change.
 */
using System.Collections.Generic;

using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project
{
	internal class FOGBaseValuesManager : IFOGBaseValuesManager
	{
		#region IFOGBaseValuesManager

		public fogMeasurementTypes GetMeasurementType(int typeValue)
		{
			// The int is narrowed to short first; nothing checks that the result is a defined enum
			// member.
			return (fogMeasurementTypes)((short)typeValue);
		}

		public IList<IObjectWrapper> GetShortListTypeStatusManhole()
		{
			IList<IObjectWrapper> res = new List<IObjectWrapper>
			{
				new ObjectWrapper ((short)fogMeasurementTypes.fogMeasuredValue, Resources.MEASURED),
				new ObjectWrapper ((short)fogMeasurementTypes.fogAssignedValue, Resources.ASSIGNED),
			};
			return res;
		}

		public IList<IObjectWrapper> GetFullListTypeStatusManhole()
		{
			IList<IObjectWrapper> res = new List<IObjectWrapper>
			{
				new ObjectWrapper ((short)fogMeasurementTypes.fogMeasuredValue, Resources.MEASURED),
				new ObjectWrapper ((short)fogMeasurementTypes.fogAssignedValue, Resources.ASSIGNED),
				new ObjectWrapper ((short)fogMeasurementTypes.fogNoValue, Resources.NO_VALUE),
			};
			return res;
		}

		public IList<IObjectWrapper> GetShortListTypeStatusPipe()
		{
			IList<IObjectWrapper> res = new List<IObjectWrapper>
			{
				new ObjectWrapper((short)fogMeasurementTypes.fogMeasuredValue, Resources.MEASURED),
				new ObjectWrapper((short)fogMeasurementTypes.fogAssignedValue, Resources.ASSIGNED)
			};
			return res;
		}

		public IList<IObjectWrapper> GetFullListTypeStatusPipe()
		{
			IList<IObjectWrapper> res = new List<IObjectWrapper>
			{
				new ObjectWrapper((short)fogMeasurementTypes.fogMeasuredValue, Resources.MEASURED),
				new ObjectWrapper((short)fogMeasurementTypes.fogAssignedValue, Resources.ASSIGNED),
				new ObjectWrapper((short)fogMeasurementTypes.fogNoValue, Resources.NO_VALUE)
			};
			return res;
		}
		#endregion
	}
}
