using System;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Represents the indented container to simple vb code which can by used for instance for code block definition
    /// or for structure which deffers result for more different values. Do not use it for arithmetic expressions.
    /// This code is not finished.
    /// </summary>
    [Obsolete("This code is not finished")]
    public class VbContainerExpression : VbExpression, IDisposable
    {
        /// <summary>
        /// Indented block that writes EndStatement to its parent when disposed.
        /// </summary>
        public VbContainerExpression(VbExpression parent) : base(parent) { }

        ~VbContainerExpression()
        {
            // The finalizer writes nothing; a container that is never disposed leaves its block
            // without a closing line.
            Dispose(false);
        }

        public string EndStatement { get; set; }

        #region IDisposable Members

        /// <summary>
        /// Ensures joining of two parts of vb string which identifies
        /// some block (such as command if or command with etc.)
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The closing line goes to the parent, so it sits at the parent's indent level.
                m_parentExpression.AddLine(EndStatement);
            }
        }

        #endregion
    }
}
