/*
 * A distinguishable, renamable object with double formatting that exposes its visual
 * representation as a sequence of visualizable points.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IFogVisualSpecialObject: IDistinguishable, IFogDoubleFormater, IRenamable
	{
		IEnumerable<IVisualizablePoints> VisualRepresentation { get; }
	}
}
