using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Structure;
using FOG.Project.Structure;
using CalveNia.HE7Flooding2D.Structure;
using System;
using System.Collections.Generic;

namespace CalveNia.HE7Flooding2D.Utilities
{
    class DatabaseTools
    {
        /// <summary>
        /// find a element in the cache and return it
        /// </summary>
        /// <param name="name">the name of the element</param>
        /// <param name="element">the element</param>
        /// <returns>true, if there was a element found</returns>
        public static bool GetIFogElement(string name, out IFogElement element)
        {
            var coreStructure = Fog2DStructureContext.Instance.GetHeCoreStructure();
            
            element = null;

            if(coreStructure == null)
            {
                return false;
            }
            try
            {
                // The indexer signals an unknown name by throwing, so the catch turns that into
                // false.
                var test = coreStructure[name];

                element = test;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// returns the segment class of all segment classes
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<int> GetSegmentClasses()
        {
            List<int> result = new List<int>();

            IFogElement element;

            if(!GetIFogElement(Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME, out element))
            {
                return result;
            }
            using (FOGCursor fogCursor = FOGCursor.MakeSearchCursor(element))
            {
                while (fogCursor.GetNext())
                {
                    // Convert.ToInt32 throws on a value it cannot convert, and a null value
                    // becomes 0.
                    int id = Convert.ToInt32(element.GetRowValue(fogCursor.CurrentRow, Flooding2DStructureConstants.SegmentClass.ID));
                    result.Add(id);
                }
            }
            return result;
        }
    }
}
