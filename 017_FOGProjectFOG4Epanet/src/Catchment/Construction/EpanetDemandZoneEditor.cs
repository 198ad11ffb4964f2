/*
 * Wires up the demand-zone editing tools over the current project's structure. ShapeDensifier and
 * Creator must be created first, because the merger, disjoint creator and cutter receive those
 * same instances. All tools therefore share one densifier and one Epanet catchment creator.
 */
using FOG.Common;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Construction;

namespace FOG.Project.FOG4Epanet.Catchment.Construction
{
	internal sealed class EpanetDemandZoneEditor : FogCatchmentEditor
	{
		public override void Initialize()
		{
			ShapeDensifier = new FogCatchmentShapeDensifier
				{
					Structure = CurrentProject.Structure
				};
			Creator = new EpanetCatchmentCreator
				{
					CurrentProject = CurrentProject,
					CatchmentShapeDensifier = ShapeDensifier
				};
			// The merger uses Creator as its AreaCreator, so merged zones are built the same way
			// as newly created ones.
			Merger = new EpanetDemandZoneMerger
			{
				Structure = CurrentProject.Structure,
				UserCooperation = new FOG.Project.Catchment.Construction.Merge.FogAreaMergerUi(
					new ApplicationContext(CurrentProject.ConfigurationManager.Application), CurrentProject.Structure),
				AreaCreator = Creator
			};
			DisjointCreator = new FogDisjointCatchmentCreator
					{
						Structure = CurrentProject.Structure,
						SimpleCreator = Creator,
						CatchmentShapeDensifier = ShapeDensifier
					};
			Cutter = new EpanetCatchmentCutter
					{
						Structure = CurrentProject.Structure,
						CatchmentShapeDensifier = ShapeDensifier,
						SimpleCreator = Creator
					};
		}
	}
}
