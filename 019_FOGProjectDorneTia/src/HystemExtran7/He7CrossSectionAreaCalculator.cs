using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The cross-section area of a pipe from its dimensions: width times height where a width is
    /// given, otherwise the circle of the diameter.
    /// </summary>
    public sealed class He7CrossSectionAreaCalculator : IHeCrossSectionAreaCalculator
    {
        private readonly Func<IFogElement> m_pipeElement;

        public He7CrossSectionAreaCalculator(Func<IFogElement> pipeElement)
        {
            m_pipeElement = pipeElement;
        }

        public double? GetArea(IRowBuffer pipeBuffer)
        {
            IFogElement pipes = m_pipeElement();
            double? height = pipes.GetNullableRowValue<double>(pipeBuffer, StructureConstants.Pipes.DIAMETER);
            if (!height.HasValue || height.Value <= 0)
            {
                return null;
            }
            double? width = pipes.GetNullableRowValue<double>(pipeBuffer, HeStructureConstants.Pipes.WIDTH);
            return width.HasValue && width.Value > 0
                       ? width.Value * height.Value
                       : Math.PI * height.Value * height.Value / 4.0;
        }
    }
}
