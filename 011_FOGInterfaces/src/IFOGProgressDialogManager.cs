/*
 * Drives a progress dialog that is initialized with a parent window handle and title. It is then
 * stepped toward MaxRange, shows a message, and exposes a cancel tracker.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Interfaces
{
  public interface IFOGProgressDialogManager
  {
	  ITrackCancel CancelTracker { get; }
	  bool CheckContinued();
	  void Close();
	  void Init(int parentWindowHandle, string title);
    int MaxRange { get; set; }
	  string Message { get; set;}
	  void Step();
	  void StepIfNotContinued();   
	  void ValidateContinued();
	  void ResetPosition();
  }
}
