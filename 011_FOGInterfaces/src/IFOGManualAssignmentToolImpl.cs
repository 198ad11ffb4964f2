/*
 * Lists the manual assignment tool's callbacks: click, deactivation with a boolean result, enabled
 * state, start, break and stop of a selection with its geometry, key and mouse input, project
 * change and reset; the assignment GUI exposes one through AssignmentToolImpl.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGManualAssignmentToolImpl.
  /// </summary>
  public interface IFogManualAssignmentToolImpl
  {
    void OnClicked();

    bool OnDeactivate();

    bool IsEnabled();

    void OnStartSelect();

    void OnBreakSelect();

    void OnStopSelect(IGeometry selection);

    void OnKeyDown(int keyCode, int shift);

    void OnKeyUp(int keyCode, int shift);

    void OnMouseDown(int button, int shift, int x, int y);

    void OnMouseMove(int button, int shift, int x, int y);

    void OnMouseUp(int button, int shift, int x, int y);

    void OnCurrentProjectChanged();

    void Reset();
  }
}
