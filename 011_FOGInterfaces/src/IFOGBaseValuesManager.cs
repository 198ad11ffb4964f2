/*
 * Maps integer codes to measurement types and supplies short and full status-type lists for
 * manholes and pipes.
 */
using System.Collections.Generic;
namespace FOG.Interfaces
{
  public interface IFOGBaseValuesManager
  {
		fogMeasurementTypes GetMeasurementType(int typeValue);
		IList<IObjectWrapper> GetShortListTypeStatusManhole();
		IList<IObjectWrapper> GetFullListTypeStatusManhole();
		IList<IObjectWrapper> GetShortListTypeStatusPipe();
		IList<IObjectWrapper> GetFullListTypeStatusPipe();
 }
}
