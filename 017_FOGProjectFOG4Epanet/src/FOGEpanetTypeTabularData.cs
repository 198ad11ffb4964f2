/*
 * Defines the curve types for tabular data as a static collection of five entries shared by every
 * instance and built once in the static constructor. Each entry has an id, a name, two column
 * captions, two further strings and two flags. Every constructor, whether default, by id or by
 * name, points m_types at this same collection. Default returns id 0, the Unknown entry.
 */
using FOG.Interfaces;
 
namespace FOG.Project.FOG4Epanet 
{     /// <summary> /// Specific object type     /// </summary>     
    internal sealed class FOGEpanetTypeTabularData : FOGBaseSpecificObjectType      
    {
        private static readonly SpecificObjectTypesCollection m_fogEpanetTypes;

        static FOGEpanetTypeTabularData() 
        { 
            // The 5 passed here equals the number of entries added below.
            m_fogEpanetTypes = new SpecificObjectTypesCollection(5);
              m_fogEpanetTypes.Add(new SpecificObjectInfo((short)0, "Unknown", new string[] { "-", "-"}, new string[] { "-", "-"}, 
new bool[] { false, false})); 
            m_fogEpanetTypes.Add(new SpecificObjectInfo((short)1, "Pump", new string[] { "Flow", "Head"}, new string[] { "-", "-"}, 
new bool[] { false, false})); 
            m_fogEpanetTypes.Add(new SpecificObjectInfo((short)2, "Efficiency", new string[] { "Flow", "Effic."}, new string[] { "-", "-"}, 
new bool[] { false, false})); 
            // Ids are not added in order: Headloss (id 4) is added before Volume (id 3), so for
            // these two the id and the position in the collection differ.
            m_fogEpanetTypes.Add(new SpecificObjectInfo((short)4, "Headloss", new string[] { "Head loss", "Flow"}, new string[] { "-", "-"}, 
new bool[] { false, false})); 
            m_fogEpanetTypes.Add(new SpecificObjectInfo((short)3, "Volume", new string[] { "Volume", "Depth"}, new string[] { "-", "-"}, 
new bool[] { false, false})); 
        } 

        public FOGEpanetTypeTabularData()
          : base() 
        {             m_types = m_fogEpanetTypes;             
        } 

        /// <summary>
        /// In C# base(id) runs before the body, so m_types is assigned only after the base
        /// constructor has finished.
        /// </summary>
        public FOGEpanetTypeTabularData(short id)
          : base(id) 
        {             m_types = m_fogEpanetTypes; 
        } 

        public FOGEpanetTypeTabularData(string name)
          : base(name) 
        {             m_types = m_fogEpanetTypes; 
        }              
        
        public override short Default { get { return 0; } } 
    } 
}
