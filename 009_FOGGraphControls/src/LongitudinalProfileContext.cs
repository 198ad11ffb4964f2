using System.ComponentModel;
using FOG.GraphControls.Management.ProfileAdapting;
using FOG.GraphControls.WorkArea;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    /// <summary>
    /// Provides a context for managing the primary logic behind all longitudinal profile charts
    /// </summary>
    public class LongitudinalProfileContext
    {
        private ILongitudalProfileControlSetting m_settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="LongitudinalProfileContext"/> class with default datasets.
        /// </summary>
        public LongitudinalProfileContext()
        {
            // Both datasets start as default datasets, so the background is non-null before any
            // load. The IsEmpty check in LoadBackgroundData relies on that.
            WorkArea = new WorkArea.WorkArea()
            {
                ProfileDataset = ProfileDatasetConstructor.CreateDefaultProfileDataset(),
                BackgroundProfileDataset = ProfileDatasetConstructor.CreateDefaultProfileDataset()
            };
        }

        /// <summary>
        /// Gets the work area instance for iteraction with drawing and logical models
        /// </summary>
        public WorkArea.WorkArea WorkArea
        {
            get;
            private set;
        }

        /// <summary>
        /// Loads a new dataset into the "editable area"
        /// </summary>
        /// <param name="dataset">A new dataset.</param>
        /// <remarks>
        /// Cleanups vertical profile levels
        /// </remarks>
        public void LoadData(ILongitudinalProfileDataset dataset)
        {
            // Null or empty datasets are stored without updating. Null is accepted and replaces
            // the current dataset.
            if (dataset != null && !dataset.IsEmpty)
            {
                dataset.UpdateAllProfileElements();
            }

            ProfileDataset = dataset;
        }

        /// <summary>
        /// Loads a new dataset into the "reference area" as light gray profile
        /// </summary>
        /// <param name="dataset">dataset</param>
        public void LoadBackgroundData(ILongitudinalProfileDataset dataset)
        {
            // Null is ignored and keeps the current background.
            if (dataset == null)
            {
                return;
            }

            if (!dataset.IsEmpty)
            {
                dataset.UpdateAllProfileElements();
            }   

            //load stable dataset only
            if ((!dataset.IsEmpty || !ProfileBackgroundDataset.IsEmpty))
            {
                // Replacement is skipped only when both the new and the current background are
                // empty, so an empty dataset still replaces a non-empty one.
                this.ProfileBackgroundDataset = dataset;
            }
        }

        /// <summary>
        /// Gets <c>ILongitudinalProfileDataset</c>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILongitudinalProfileDataset ProfileDataset
        {
            get 
            {
                return WorkArea.ProfileDataset;
            }

            private set
            {
                WorkArea.ProfileDataset = value;
            }
        }

        /// <summary>
        /// Gets <c>ILongitudinalProfileDataset</c> for the lower (background) light gray profile
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILongitudinalProfileDataset ProfileBackgroundDataset
        {
            get 
            {
                return WorkArea.BackgroundProfileDataset;
            }

            private set
            {
                WorkArea.BackgroundProfileDataset = value;
            }
        }

        /// <summary>
        /// Initializes the object capable for drawing all profile drawers
        /// </summary>
        public IProfileDrawersFactory DrawersFactory
        {
            // Write-only; the factory is held by WorkArea.
            set { WorkArea.DrawerFactory = value; }
        }

        /// <summary>
        /// Gets the settings controlling how the graph works. <c>Null</c> means the control is working with defaults.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILongitudalProfileControlSetting Settings
        {
            get 
            {
                return m_settings;
            }

            set
            {
                m_settings = value;
                // Null settings also clear WorkArea.Settings. Otherwise WorkArea receives the
                // nested WorkArea settings of the same object.
                WorkArea.Settings = m_settings == null ? null : m_settings.WorkArea;
            }
        }

        /// <summary>
        /// Zooms all - even the vertical position is sometimes preserved - this method is for a cae user follows toolbar ZOOM ALL command
        /// </summary>
        public void ZoomAll()
        {
            WorkArea.ZoomToFullExtentWithNormalization();
        }
    }
}
