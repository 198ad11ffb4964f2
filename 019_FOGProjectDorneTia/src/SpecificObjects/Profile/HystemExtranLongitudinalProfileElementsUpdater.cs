/*
 * Adjusts longitudinal-profile objects for this model family. Pipes that carry structures get
 * derived end levels from their manholes. Weir and orifice structure objects are created, filled
 * from feature attributes, and copied. Crossing pipes that have dependent structures get their
 * crossing bottom level from the manhole they are bound to. UpdateCrossingPipeSystem runs the base
 * update first, then builds an object name for every crossing pipe. It collects the structures
 * linked to those names through one-to-many associations, and uses that map to choose which
 * crossing pipes to relevel. Each weir or orifice override falls back to the base class for any
 * other structure type.
 */
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.DorneTia.SpecificObjects.Profile
{
	using Interfaces;
	using ESRI.ArcGIS.Geodatabase;

	public abstract class HystemExtranLongitudinalProfileElementsUpdater : LongitudinalProfileElementsUpdater
	{
		#region Constants

		/// <summary>
		/// Applied only when a pipe that carries structures has a length of zero, so such a pipe
		/// still gets a nonzero length in the profile.
		/// </summary>
		private const double DEFAULT_STRUCTURE_LENGTH = 30;

		#endregion

		#region ILongitudinalProfileElementsUpdater Members

		public override void UpdateManholeAndPipeSystem(IManholeArray manholes, IPipeArray pipes)
		{
			// Pipe i runs from manhole i to manhole i + 1, so manholes must hold one more entry
			// than pipes. For example, 3 pipes read manholes 0 to 3. Pipes without structures are
			// left unchanged.
			for (int i = 0; i < pipes.Count; ++i)
			{
                IPipeObject pipe = pipes[i];

                IManholeObject fromManhole = manholes[i];
				IManholeObject toManhole = manholes[i + 1];
                if (pipe.Structures.Count > 0)
                {
                    if (pipe.Length == 0)
                    {
                        pipe.Length = DEFAULT_STRUCTURE_LENGTH;
                    }
                    pipe.FromLevelStatus = fogMeasurementTypes.ftDerived;
                    // Both ends use the same offset from their manhole's minimum bottom level. For
                    // example, a bottom of 12.40 and a DeltaBottom of 0.15 give 12.25.
                    pipe.FromLevel = fromManhole.BottomLevelMin - pipe.DeltaBottom;

                    pipe.ToLevelStatus = fogMeasurementTypes.ftDerived;
                    pipe.ToLevel = toManhole.BottomLevelMin - pipe.DeltaBottom;

                    pipe.AcceptChanges();
                }
            }
		}

		/// <summary>
		/// The base fills the common fields first. A weir then gets its own virtual handler and
		/// returns. An orifice reads its type and bottom line. Any other structure gets only the
		/// base update.
		/// </summary>
		public override void UpdateStructureObject(IStructureObject structureObject, IFeature feature, IFogElement structureElement)
		{
			base.UpdateStructureObject(structureObject, feature, structureElement);

			IWeirStructure weirStructure = structureObject as IWeirStructure;
			if (weirStructure != null)
			{
				UpdateWeirStructureObject(feature, structureElement, weirStructure);
				return;
			}

			IOrificeStructure orificeStructure = structureObject as IOrificeStructure;
			if (orificeStructure != null)
			{
				// The second converter argument is the fallback value: 0 for the type and NaN for
				// the bottom line. DrawingOrifice draws a side orifice only when its bottom line
				// is not NaN.
				orificeStructure.OrificeType = (HeOrificeType)FogValuesConverter.ToShort(
					feature.GetRowValue(structureElement, HeStructureConstants.Orifices.TYPE), 0);
				orificeStructure.BottomLine = FogValuesConverter.ToDouble(
					feature.GetRowValue(structureElement, HeStructureConstants.Orifices.BOTTOM_LINE), double.NaN);
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Virtual so a derived updater can read more weir fields. The default reads the crest
		/// level with a NaN fallback and the type with a 0 fallback. DrawingWeir draws nothing
		/// while the crest level is NaN.
		/// </summary>
		protected virtual void UpdateWeirStructureObject(IFeature feature, IFogElement structureElement,
			IWeirStructure weirStructure)
		{
			weirStructure.CrestLevel = FogValuesConverter.ToDouble(
				feature.GetRowValue(structureElement, HeStructureConstants.Weirs.CREST_LEVEL), double.NaN);
			weirStructure.WierType = (HeWeirType)FogValuesConverter.ToShort(
				feature.GetRowValue(structureElement, HeStructureConstants.Weirs.TYPE), 0);
		}

		#endregion

		#region ILongitudinalProfileDataset Members

		/// <summary>
		/// The weir test runs before the orifice test, so an entry that implements both interfaces
		/// is copied as a weir.
		/// </summary>
		public override IFogNetworkPathStructure CreateStructureEntryCopy(IFogNetworkPathStructure structureEntry)
		{
			if (structureEntry is IWeirStructure)
			{
				return new WeirStructure((IWeirStructure)structureEntry);
			}
			if (structureEntry is IOrificeStructure)
			{
				return new OrificeStructure((IOrificeStructure)structureEntry);
			}
			return base.CreateStructureEntryCopy(structureEntry);
		}

		#endregion

		#region Protected methods

		protected override IStructureObject CreateNewStructureElement(IFeature feature, IFogElement structureElement)
		{
			// The structure kind is chosen by the element's InternalName. The new object gets the
			// feature OID and an empty string.
			if (structureElement.InternalName == HeStructureConstants.Weirs.ELEMENT_NAME)
			{
				return new WeirStructure(feature.OID, string.Empty, structureElement);
			}

			if (structureElement.InternalName == HeStructureConstants.Orifices.ELEMENT_NAME)
				return new OrificeStructure(feature.OID, string.Empty, structureElement);

			return base.CreateNewStructureElement(feature, structureElement);
		}

		#endregion

		#region Extranp-specific

		public override void UpdateCrossingPipeSystem(ILongitudinalProfileDataset profileDataset)
		{
			base.UpdateCrossingPipeSystem(profileDataset);

			// The base update has already run, so returning here only skips the
			// structure-dependent releveling.
			if (profileDataset.CrossingPipes.Count == 0)
				return;     // nothing to do at all

            IFogElement pipesElement = PipeElement;
            IFOGGroupObjectNamesList crossingPipesNames = CollectCrossingPipeObjectNames(profileDataset);
            Dictionary<IFOGObjectName, IList<IFOGObjectName>> structuresOnCrossingPipes =
				CollectDependentStructures(pipesElement, crossingPipesNames);

			SetCrossingStructuresLevelEqualToManhole(profileDataset, structuresOnCrossingPipes);
		}

		/// <summary>
		/// A crossing pipe is changed only if its name maps to at least one structure. FindAllById
		/// can return several entries for one ID, and each one bound to a manhole takes that
		/// manhole's minimum bottom level. BoundIndex indexes profileDataset.Manholes.
		/// </summary>
		static void SetCrossingStructuresLevelEqualToManhole(ILongitudinalProfileDataset profileDataset, 
			Dictionary<IFOGObjectName, IList<IFOGObjectName>> structuresOnCrossingPipes)
		{
			foreach (var iterCrossingPipeName in structuresOnCrossingPipes)
			{
				var crossingPipeName = iterCrossingPipeName.Key;
				IList<IFOGObjectName> structureNames = iterCrossingPipeName.Value;
				if (structureNames.Count > 0)
				{
					var indexedCrossingPipes = profileDataset.CrossingPipes.FindAllById(crossingPipeName.ID);

					IEnumerable<ICrossingPipeObject> crossingPipes = indexedCrossingPipes.Select(
						crossingIndexedPipe => crossingIndexedPipe.ConstructObject);

					foreach (var crossingPipe in crossingPipes)
					{
						if (crossingPipe.IsBoundToManhole)
						{
							IManholeObject boundManhole = profileDataset.Manholes[crossingPipe.BoundIndex];

							crossingPipe.CrossLevelBottom = boundManhole.BottomLevelMin;
						}
					}  // foreach crossingPipe
				}  // if structureNames.Count > 0
			} // foreach structuresOnCrossingPipes
		}

		private IFOGGroupObjectNamesList CollectCrossingPipeObjectNames(ILongitudinalProfileDataset profileDataset)
		{
            IFOGGroupObjectNamesList crossingPipesNames = new FogGroupObjectNamesList();

			foreach (ICrossingPipeObject crossingPipe in profileDataset.CrossingPipes)
			{
                // Every name is created from the pipe element's object group, using the crossing
                // pipe's ID and -1 as the second argument.
                IFOGObjectName crossingPipeName = PipeElement.FogObjectGroup.CreateObjectName(crossingPipe.ID, -1);
				crossingPipesNames.Add(crossingPipeName);
			}

			return crossingPipesNames;
		}

		/// <summary>
		/// Loops over each association group of the pipe element and skips pipe and manhole groups,
		/// associations that are not one-to-many, and non-primitive element classes. For each
		/// remaining group it asks for the structures associated with the given names and merges
		/// them into a map keyed by pipe name. Structures from several groups accumulate in one
		/// list only when their keys compare equal in the dictionary.
		/// </summary>
		private static Dictionary<IFOGObjectName, IList<IFOGObjectName>> CollectDependentStructures(
			IFogElement elementStructuresAssociatedTo,
			IFOGGroupObjectNamesList namesStructuresAreAssociatedTo)
		{
			Dictionary<IFOGObjectName, IList<IFOGObjectName>> structuresOnCrossingPipes =
				new Dictionary<IFOGObjectName, IList<IFOGObjectName>>();

			var elementsAssociatedStructures = elementStructuresAssociatedTo.Structure;
			IFOGGroupObjectNamesList structureNames = null;

			foreach (var assocDescr in elementStructuresAssociatedTo.FogObjectGroup.AssociatedGroupDescriptions.Values)
			{
				// This lookup runs before the skip checks, so every group name is looked up,
				// including the pipe and manhole groups.
				var structElement = elementsAssociatedStructures[assocDescr.GroupName];

				if (assocDescr.GroupName == StructureConstants.Pipes.ELEMENT_NAME ||
					assocDescr.GroupName == StructureConstants.Manholes.ELEMENT_NAME)
					continue;

				if (assocDescr.AssociatedType != fogGroupAssociationType.FOG_1_O_N)
					continue;   // structure must be associated with pipe 1 -on-N

				if (structElement.ClassType != ObjectClassType.PrimitiveObject)
					continue;   // structure must have simple geometry (no controls, no curves) to be "on crossing pipe"

				// structures are found ,
				// next step - find their names
				var structureAssociations = 
					elementStructuresAssociatedTo.FogObjectGroup.GetAssociatedNamesByInput(namesStructuresAreAssociatedTo,
					assocDescr.GroupName, 
					out structureNames);
				// The test uses the out list of structure names rather than the associations, so a
				// group that reports no names adds nothing to the map.
				if (structureNames.Count > 0)
				{
					foreach (var association in structureAssociations)
					{
						var key = association.Key;
						if (!structuresOnCrossingPipes.TryGetValue(key, out var names))
						{
							names = new List<IFOGObjectName>();
							structuresOnCrossingPipes[key] = names;
						}

						foreach (var structureName in association.Value)
							names.Add(structureName);
					}
				}
			}

			return structuresOnCrossingPipes;
		}

		#endregion
	}
}
