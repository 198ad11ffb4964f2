using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  /// <summary>
  /// Reports progress of a long operation; callers must check the result of Stepped to stop when
  /// cancelled.
  /// </summary>
  public interface IFOGProgress
  {
    /// <summary>
    /// Call this method when operation is started
    /// </summary>
		/// <returns>
		/// Step for one iteration to 100%. If some iteration has a bigger step in
		/// comparison to others iterations, the method can calculate the step for
		/// one iteration regard to one iteration step ratio  
		/// </returns>
    long Started();

		/// <summary>
    /// Call this method if operation is steped successfully.
    /// Important: WAIT RESULT of this method for break alghorithms!
    /// 
    /// This method refreshed progress bar and set some progress.
    /// Also it can add information to progress UI (current operation distributions
		/// for example)
    /// </summary>
    long Stepped();

    /// <summary>
    /// Call this method for stop progress bar
    /// </summary>
    void Aborted();
  }
}
