namespace Gips.Interface
{
    /// <summary>
    /// Klasse, welche einen Inhaltstext und dessen Präfix und Postfix enthält.
    /// </summary>
    public class LabelContent
    {
        /// <summary>
        /// All properties stay null and ZU stays false until they are set.
        /// </summary>
        public LabelContent() { }

        public LabelContent(string content)
        {
            Content = content;
        }

        /// <summary>
        /// The prefix and postfix are stored separately from the content, so the caller decides how
        /// they are joined for display.
        /// </summary>
        public LabelContent(string content, string prefix, string postfix, bool zu)
        {
            Content = content;
            Prefix = prefix;
            Postfix = postfix;
            ZU = zu;
        }

        #region Properties
        /// <summary>
        /// Nutzdaten, den das <see cref="LabelContent"/> repräsentiert
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// Prefix, welcher dem Nutzdaten vorangestellt ist
        /// </summary>
        public string Prefix { get; set; }
        /// <summary>
        /// Postfix, welcher an die Nutzdaten angehängt ist
        /// </summary>
        public string Postfix { get; set; }
        /// <summary>
        /// Wert, der auf <c>true</c> gesetzt wird, wenn der Wert bestätigt wurde
        /// </summary>
        public bool ZU { get; set; }
        #endregion
    }
}
