using ESRI.ArcGIS.Geoprocessing;
using FOG.Interfaces;
using FOG.Common;
using FOG.Project.DorneTia.Catchment.Editing;
using FOG.Project.DorneTia.Properties;
using FOG.Project.Catchment.Editing;
using FOG.Project.Structure.Group;
using FOG.Project.Structure.Strategies;
using FOG.Project.DorneTia.Structure.Addin.Catchment;
using FOG.Project.Logging;
using FOG.Project.Structure;
using FOG.Project.Structure.ConstructionParametersDictionaries;

namespace FOG.Project.DorneTia.Structure
{
	/// <summary>
	/// Hystem-Extran root for structure factories. It adds no members of its own.
	/// </summary>
	public abstract class FogHystemExtranStructureFactory : FogStructureFactory
	{

	}
}
