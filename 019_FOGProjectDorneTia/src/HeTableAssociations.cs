using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// HeTableAssociations represents a specific class capable of dealing with
    /// things required by HE only for table handling.
    /// </summary>
    public sealed class HeTableAssociations : TableAssociations
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeTableAssociations"/> class.
        /// </summary>
        /// <param name="targetTableName">Name of the target table.</param>
        /// <param name="structure">The structure.</param>
        public HeTableAssociations(string targetTableName, IFogStructure structure)
            : base(targetTableName, structure)
        {
        }
    }
}
