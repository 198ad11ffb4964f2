/*
 * Duplicate-ID validator for manholes: it reports Resources.WARNING_NOT_UNIQUE_MANHOLE_ID when a
 * manhole's ID is set to one already in the manholes table.
 */
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
	public sealed class HEValidatorManholeNotUniqueId : HEValidatorBaseNotUniqueId
	{
		public HEValidatorManholeNotUniqueId(ICalveNia project) :
			base(project, project.Structure[StructureConstants.Manholes.ELEMENT_NAME], Resources.WARNING_NOT_UNIQUE_MANHOLE_ID)
		{

		}

		protected override void Init()
		{
			base.Init();
			DeclareCanValidate(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID);
		}


	}
}
