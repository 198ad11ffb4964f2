using System;

using ESRI.ArcGIS.Geodatabase;

using FOG.Interfaces;

namespace FOG.Project.Objects.Synchronization.Rules
{
    /// <summary>
    /// The pipe length rule of a project type whose updater calculates its own pipe attributes: where the length rule
    /// applies, the updater's calculation runs, handed the pipe row, its element and the length rule's own calculation.
    /// </summary>
    public sealed class PipeAttributesRule : UpdatePipeLengthRule
    {
        private readonly Action<IRowBuffer, IFogElement, Action> m_calculatePipeAttributes;

        public PipeAttributesRule(Action<IRowBuffer, IFogElement, Action> calculatePipeAttributes)
        {
            m_calculatePipeAttributes = calculatePipeAttributes;
        }

        protected override void CalculatePipeAttributes(IRowBuffer pipeRowBuffer, IFogElement element)
        {
            m_calculatePipeAttributes(pipeRowBuffer, element, () => base.CalculatePipeAttributes(pipeRowBuffer, element));
        }
    }
}
