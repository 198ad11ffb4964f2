/*
 * A parameter-set collection whose Initialize stores the structure and then passes it on to each
 * contained set; AddParameterSet exposes the inherited Add publicly.
 */
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Parameters
{
	public class FogExternalParameterSets : FogParameterSets
	{
		#region IFogStructureComponent Members

		public override void Initialize(IFogStructure structure)
		{
			Structure = structure;
			foreach (IFogParameterSet parameterSet in this)
				parameterSet.Initialize(structure);
		}

		#endregion

        public void AddParameterSet(IFogParameterSet parameterSet)
        {
            Add(parameterSet);
        }
	}
}
