/*
 * Abstract structure factory that adds no members of its own to FogStructureFactory.
 */
using ESRI.ArcGIS.Geoprocessing;
using FOG.Interfaces;
using FOG.Common;
using FOG.Project.DorneTia.Properties;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Structure
{
	public abstract class FogHystemExtranStructureFactory : FogStructureFactory
	{

	}
}
