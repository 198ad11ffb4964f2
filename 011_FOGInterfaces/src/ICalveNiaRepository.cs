/*
 * Declares a parameterless delegate for notifications that the current project changed.
 */
using ESRI.ArcGIS.Geometry;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  public delegate void ICalveNiaRepository_CurrentProjectChangedEventHandler();
}
