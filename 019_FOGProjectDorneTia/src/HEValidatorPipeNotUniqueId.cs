/*
 * Duplicate-ID validator for pipes: it checks the pipes element's table and, through Init,
 * registers itself for the pipe ID field of that element.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;
using FOG.Project.Validation;
using FOG.Common;

namespace FOG.Project.DorneTia
{
	public sealed class HEValidatorPipeNotUniqueId : HEValidatorBaseNotUniqueId
	{
		public HEValidatorPipeNotUniqueId(ICalveNia project) :
			base(project, project.Structure[StructureConstants.Pipes.ELEMENT_NAME], Resources.WARNING_NOT_UNIQUE_PIPE_ID)
		{

		}

		protected override void Init()
		{
			base.Init();
			DeclareCanValidate(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID);
		}


	}
}
