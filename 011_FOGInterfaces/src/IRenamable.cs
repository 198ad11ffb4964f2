/*
 * Distinguishable object whose identifier is replaced through AssignId.
 */
using System;

namespace FOG.Interfaces
{
    public interface IRenamable : IDistinguishable
    {
        void AssignId(String newId);
    }     
}
