/*
 * Exposes a dialog element's table name and element type, both read-only.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  public interface IFOGDialogElement
  {
  	string TableName { get;}
  	fogDialogTypeElement TypeElement { get;}
  }
}
