using ESRI.ArcGIS.Geometry;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGManualAssignmentGui.
  /// </summary>
  public interface IFogManualAssignmentGui
  {
    bool IsEnabled();

    void OnStartSelect();

    void OnBreakSelect();

    /// <summary>
    /// Gets the geometry drawn by the user when selection ends.
    /// </summary>
    void OnStopSelect(IGeometry selection);

    void OnKeyDown(int keyCode, int shift);

    void OnKeyUp(int keyCode, int shift);

    void OnMouseDown(int button, int shift, int x, int y);

    void OnMouseMove(int button, int shift, int x, int y);

    void OnMouseUp(int button, int shift, int x, int y);

    /// <summary>
    /// Called when the current project changes, so stale state can be cleared.
    /// </summary>
    void OnCurrentProjectChanged();

    void Reset();

    /// <summary>
    /// The GUI passes tool events on to this implementation.
    /// </summary>
    IFogManualAssignmentToolImpl AssignmentToolImpl { get; }

    void Initialize();

    void ClearAll();

    /// <summary>
    /// Runs the assignment with the current strategy.
    /// </summary>
    void Assign();

    IFogManualAssignmentStrategy CurrentAssignmentStrategy { get; }

    /// <summary>
    /// Called when the assignment tool starts and stops; OnStoped returns false to keep the tool.
    /// </summary>
    void OnStarted();

    bool OnStoped();
  }
}
