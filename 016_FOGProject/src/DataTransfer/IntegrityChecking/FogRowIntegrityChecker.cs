/*
 * Base integrity checker for the rows of one element: Check does nothing here, so BadObjects stays
 * empty unless a subclass adds ids, and Reset, which the constructor also runs, replaces the list
 * with a new empty one.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.DataTransfer.IntegrityChecking
{
    public class FogRowIntegrityChecker
    {
        public List<string> BadObjects { get; private set; }
        
        public FogRowIntegrityChecker(IFogStructure structure)
        {
            Structure = structure;
            Reset();
        }

        protected IFogStructure Structure { get; private set; }

        /// <summary>
        /// Called once per row buffer; overrides add the id of each failing row to BadObjects.
        /// </summary>
        public virtual void Check(IRowBuffer featureBuffer)
        {
            
        }

        public void Reset()
        {
            BadObjects = new List<string>();
        }
    }
}
