/*
 * Runs the interactive choice of end pipes and manholes. A dialog opens, told whether pipes are
 * already selected. When it closes with OK, the dialog's parameters, the manhole element and the
 * pipe element go to a selector, and the map then refreshes.
 */
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.FOG4Epanet.Network;
using FOG.Project.Network.Selection;
using System;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class EpanetNetworkSelection : FogNetworkSelection
	{
		public EpanetNetworkSelection(IFogExtension extension) : base(extension)
		{
		}

		public override void SelectEndPipesAndManholes()
		{
			IFogElement item = base.CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
			EpanetSelectEndPipesParameters epanetSelectEndPipesParameter = new EpanetSelectEndPipesParameters()
			{
				CanUsePipeSelection = item.IsExistSelection
			};
			using (EpanetSelectEndPipesAndManholesDialog epanetSelectEndPipesAndManholesDialog = new EpanetSelectEndPipesAndManholesDialog()
			{
				Parameters = epanetSelectEndPipesParameter
			})
			{
				// Any result other than OK leaves without selecting anything and without
				// refreshing the map.
				if (!((Form)epanetSelectEndPipesAndManholesDialog).ShowDialog(base.CurrentProject.OwnerHWnd).Equals(DialogResult.OK))
				{
					return;
				}
				(new EpanetEndPipesAndManholesSelector()
				{
					Parameters = epanetSelectEndPipesAndManholesDialog.Parameters,
					ManholeElement = base.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME],
					PipeElement = item
				}).Select();
			}
			// This refresh is reached only after the selector has run on an accepted dialog.
			this.m_appContext.DefaultMapContext.Refresh();
		}
	}
}
