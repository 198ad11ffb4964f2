/*
 * Describes a control hosted by ProgID, with checked and enabled state. It is initialized with the
 * application and raises ActivationStateChanged.
 */
using System;
using ESRI.ArcGIS.Framework;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  public interface IFOGHostControl
  {
    string ProgID { get; set; }
    bool Checked { get; set; }
    bool Enabled { get; set; }
    void Initialize(IApplication app);
	event EventHandler ActivationStateChanged;
  }
}
