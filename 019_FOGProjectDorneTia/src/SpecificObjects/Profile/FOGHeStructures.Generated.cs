/*
 * Provides a profile dataset base that clones through CreateCompatibleInstance and, when the max
 * envelope changes, copies manhole maximum top levels into each pipe's first structure if that
 * structure depends on top levels. It also defines orifice and weir structures that report a
 * vertical extent for drawing.
 */
using System;

using FOG.Interfaces;
using FOG.GraphControls;
using FOG.GraphControls.ConstructPrimitive;

using FOG.GraphControls.CoordinatePrimitive;

namespace FOG.Project.DorneTia.SpecificObjects.Profile
{
	public abstract class HystenExtranLongitudinalProfileDataset : LongitudinalProfileDataset
	{
		#region IClonable support
		public override ILongitudinalProfileDataset ShallowClone()
		{
			// The shallow clone uses ShallowAssignFrom, while Clone below uses the full
			// AssignFrom; both start from an instance of a compatible type.
			ILongitudinalProfileDataset clone = CreateCompatibleInstance();
			clone.ShallowAssignFrom(this);
			return clone;
		}

		public override ILongitudinalProfileDataset Clone()
		{
			ILongitudinalProfileDataset clone = CreateCompatibleInstance();
			clone.AssignFrom(this);
			return clone;
		}
		#endregion

		protected override void OnMaxEnvelopeChanged()
		{
			base.OnMaxEnvelopeChanged();

			// Pipe i runs from manhole i to manhole i + 1, so Manholes must hold one more entry
			// than Pipes.
			for (int i = 0; i < Pipes.Count; i++)
			{
				IPipeObject curPipe = Pipes[i];
				IManholeObject lowerManhole = Manholes[i];
				IManholeObject upperManhole = Manholes[i + 1];

				// Only the first structure of a pipe is updated. WeirStructure implements
				// ITopLevelDependentStructure, so a weir picks up both manhole top levels here.
				if (curPipe.Structures.Count > 0 && curPipe.Structures[0] is ITopLevelDependentStructure)
				{
					ITopLevelDependentStructure hestructure = (ITopLevelDependentStructure)curPipe.Structures[0];

					hestructure.FromTopLevel = lowerManhole.TopLevelMax;
					hestructure.ToTopLevel = upperManhole.TopLevelMax;
				}
			}
		}
	}

	internal sealed class OrificeStructure : NetworkStructure, IOrificeStructure
	{
		#region Constructors
		public OrificeStructure(IOrificeStructure orificeStructure) : base(orificeStructure) { }

		public OrificeStructure(Int32 oid, String id, IFogElement structureElement) : base(oid, id, structureElement) { }
		#endregion

		#region IOrificeStructure Member
		public HeOrificeType OrificeType { get; set; }

		public Double BottomLine { get; set; }

		public Double FromTopLevel { get; set; }

		public Double ToTopLevel { get; set; }
		#endregion

		public override IDomain1D GetElementVerticalExtent()
		{
			// A NaN bottom line means no extent, and null is returned; otherwise the extent spans
			// from BottomLine to 0.0.
			if (Double.IsNaN(BottomLine)) return null;

			return new Domain1D(BottomLine, 0.0);
		}
	}

	internal sealed class WeirStructure : NetworkStructure, IWeirStructure, ITopLevelDependentStructure
	{
		#region Construtors
		public WeirStructure(IWeirStructure weirStructure) : base(weirStructure) { }

		public WeirStructure(Int32 oid, String id, IFogElement structureElement): base(oid, id, structureElement)
		{
		}
		#endregion

		#region IWeirStructure Member
		public Double ChamberLevel { get; set; }
		public Double CrestLevel { get; set; }
		public HeWeirType WierType { get; set; }
		#endregion

		#region ITopLevelDependent Member
		public Double FromTopLevel { get; set; }

		public Double ToTopLevel { get; set; }
		#endregion

		public override IDomain1D GetElementVerticalExtent()
		{
			// Both levels must be known. The extent starts as CrestLevel to 0.0 and is widened by
			// UnionWith to include ChamberLevel.
			if (Double.IsNaN(CrestLevel) || Double.IsNaN(ChamberLevel)) return null;
			IDomain1D domain = new Domain1D(CrestLevel, 0.0);
			domain = domain.UnionWith(ChamberLevel);
			return domain;
		}
	}
}
