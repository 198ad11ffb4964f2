/*
 * Gives the sealed partial document-events class the IMxDocument field it holds.
 */
using ESRI.ArcGIS.ArcMapUI;
using FOG.Common.ArcGisSystem.Events;

namespace FOG.Common
{

  public sealed partial class FogContextDocumentEvents : FogDocumentEvents, FOG.Interfaces.IFogDocumentEvents
  {
    #region Members

    private IMxDocument m_document;

    #endregion Members
  }
}
