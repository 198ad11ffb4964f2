using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// This class represents the longitudinal section object
    /// </summary>
    class FOGLongitudinalSectionObject : IFOGLongitudinalSectionContent
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public FOGLongitudinalSectionObject()
        {
            // Both lists start empty, not null, so codes can be added at once; the setters can
            // still replace them.
            Manholes = new List<string>();
            Pipes = new List<string>();
        }

        #region Public Members

        /// <summary>
        /// Gets the manhole codes
        /// </summary>
        public IList<string> Manholes { get; set; }
        /// <summary>
        /// Gets the pipe codes
        /// </summary>
        public IList<string> Pipes { get; set; }

        #endregion
    }
}
