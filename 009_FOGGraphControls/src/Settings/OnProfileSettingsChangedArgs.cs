/*
 * Carries flags saying which groups of profile options changed. Each flag is set on its own, and
 * AreBasicOptionsChanged derives a single answer from four of them.
 */
namespace FOG.GraphControls.Settings
{
    internal class OnProfileSettingsChangedArgs
    {
        /// <summary>
        /// True when zoom, curve, table or drawing options changed. The two layout flags are
        /// excluded, so when only IsLayoutZoomOptionsChanged is set this returns false.
        /// </summary>
        public bool AreBasicOptionsChanged
        {
            get
            {
                return IsZoomOptionsChanged || IsCurveOptionsChanged || 
                    IsTableOptionsChanged || IsDrawingOptionsChanged;
            }
        }
        public bool IsZoomOptionsChanged
        {
            get;
            set;
        }
        public bool IsCurveOptionsChanged
        {
            get;
            set;
        }
        public bool IsTableOptionsChanged
        {
            get;
            set;
        }
        public bool IsDrawingOptionsChanged
        {
            get;
            set;
        }
        public bool IsLayoutSynchronizationOptionsChanged
        {
            get;
            set;
        }

        public bool IsLayoutZoomOptionsChanged
        {
            get;
            set;
        }
    }
}
