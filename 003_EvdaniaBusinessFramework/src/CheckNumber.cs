namespace Evdania.Business.Framework {
    public abstract class CheckNumber : CheckElement {
        // Wird der Rand eingeschlossen?
        // Somit können Bereiche ausgeschlossen werden, für die keine Fehler gemeldet werden
        protected bool includeBoundaries;
        /// <summary>
        /// When true, the boundary values themselves count as valid.
        /// </summary>
        public bool IncludeBoundaries { get => includeBoundaries; set => includeBoundaries = value; }
    }
}
