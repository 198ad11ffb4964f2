/*
 * A profile graphic element with dataset and extent synchronization flags, a replaceable mirror
 * source and a drawers factory that can be set but not read.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
	public interface IIndependentProfileGraphicElement: IProfileGraphicElement
	{
		bool SynchronizeByDataset { get; set; }

		bool SynchronizeByExtent { get;  set; }

    IProfileMirrorSource MirrorSource { get; set; }

    IProfileDrawersFactory DrawersFactory { set; }
  }
}
