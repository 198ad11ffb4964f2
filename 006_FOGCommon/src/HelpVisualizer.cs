namespace FOG.Common
{
    /// <summary>
    /// Utility class that allows to show help.
    /// </summary>
    internal class HelpVisualizer
    {
        #region Public props
        /// <summary>
        /// A reference to a provider of help and help codes.
        /// </summary>
        public Interfaces.IHelpFactory HelpFactory { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Show required help part.
        /// </summary>
        /// <param name="helpCode">Code of required help part</param>
        public void ShowDialogHelp(Interfaces.FogHelpCodes helpCode)
        {
            // A missing factory or no current help system shows nothing, without error; callers
            // get no signal that help was not shown.
            if (this.HelpFactory == null)
            {
                return;
            }
            var helpSystem = this.HelpFactory.Current;
            if (helpSystem == null)
            {
                return;
            }
            helpSystem.ShowTopic(helpCode);
        }
        #endregion
    }
}
