/*
 * Produces unique row ids of type TRowId for a settable element, from nothing, a row buffer or a
 * row; QueryRowId and ApplyId pair a row with an id, and the old-id and IsNotIdChanged methods
 * take an integer value index.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogElementUniqueRowIdProvider.
  /// </summary>
  public interface IFogElementUniqueRowIdProvider<TRowId>
    where TRowId : IFogUniqueRowId
  {
    IFogElement Element { get; set; }

    TRowId CreateRowId();

    TRowId CreateRowId(IRowBuffer row);

    TRowId CreateRowId(IFogRow row);

    TRowId CreateOldRowId(IFogRow row, int valueIndex, object previousValue);

    void QueryRowId(IRowBuffer row, TRowId rowId);

    void QueryRowId(IFogRow row, TRowId rowId);

    bool IsNotIdChanged(int valueIndex);

    void ApplyId(IFogRow row, TRowId id);
  }
}
