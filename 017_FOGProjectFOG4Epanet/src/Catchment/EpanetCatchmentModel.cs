/*
 * Treats the catchment element, matched by internal name, as both the catchment and the only
 * runoff source; asking for a runoff source dataset always throws NotSupportedException.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Construction;
using System.Diagnostics.CodeAnalysis;

namespace FOG.Project.FOG4Epanet.Catchment
{
	internal sealed class EpanetCatchmentModel : FogCatchmentModel
	{
		public override bool IsRunoffSource( IFogElement fogElement ) { return this.IsCatchment( fogElement ); }
		public override bool IsCatchment( IFogElement fogElement ) { return fogElement.InternalName == StructureConstants.Catchments.ELEMENT_NAME; }

		public override IFogAssignableDataset CreateRunoffSourceDataset( IFogElement siteElement ) { throw new NotSupportedException(); }
	}
}
