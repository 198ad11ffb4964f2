/*
 * Where a workspace lives: on this computer, on a server or elsewhere, numbered 0 to 2 with MyPC
 * as the default.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
    public enum WorkspaceHiveType
    {
        MyPC,
        Server,
		External,
		// other spellings the callers use
		WorkspaceHives = MyPC,
		User = MyPC,
		ServerHives = Server,
		RelativeHives = External,
    }
}
