using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.ConnectionLines
{
    /// <summary>
    /// A kind of connection line: from the features of the source element to the target features
    /// their foreign key fields name by ID.
    /// </summary>
    public class He7ConnectionLineType
    {
        public He7ConnectionLineType()
        {
            SourceForeignKeys = new List<string>();
        }

        public IFogElement SourceElement { get; set; }

        public IFogElement TargetElement { get; set; }

        /// <summary>
        /// Internal names of the source fields holding target IDs.
        /// </summary>
        public IList<string> SourceForeignKeys { get; private set; }
    }
}
