using System;

namespace FOG.Interfaces
{
    public interface IRenamable
    {
        /// <summary>
        /// Assigns a new identifier to the object.
        /// </summary>
        void AssignId(String newId);
    }     
}
