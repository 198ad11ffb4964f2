/*
 * Profile graph area that holds a longitudinal profile dataset, a drawer factory and presentation
 * settings, and pushes each one into every child implementing ILongitudinalProfileArea whenever it
 * is assigned. The dataset and the settings are also linked to each other: whichever is set last,
 * the dataset ends up with the current settings as its DatasetSettings, so they can be assigned in
 * any order. Viewports are looked up by unit name. The main one is named after the dataset's main
 * unit, or after MAIN_PROFILE_UNIT while no dataset is set.
 */
using FOG.Common.Properties;
using FOG.GraphControls.Interfaces;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    public class LongitudalProfileArea : MultiViewPortGraphArea, ILongitudinalProfileArea
    {

        private ILongitudinalProfileDataset m_profileDataset;
        private IProfileDrawersFactory m_drawerFactory;
        private IFogContentPresentationSettings m_contentPresentationSettings;


        /// <summary>
        /// Fallback main unit, the lower-cased metre resource string, used as the main viewport
        /// name when no dataset is assigned.
        /// </summary>
        public static string MAIN_PROFILE_UNIT
        {
            get { return Resources.UNIT_M.ToLower(); }
        }

        public virtual ILongitudinalProfileDataset ProfileDataset
        {
            get
            {
                return m_profileDataset;
            }
            set
            {
                // Any assignment, including null, marks the area for resizing and is forwarded to
                // the children.
                m_profileDataset = value;
                IsNeedResize = true;
                // A null dataset gets no settings. A dataset assigned before the settings is
                // linked later by the ContentPresentationSettings setter.
                if (m_profileDataset != null)
                {
                    m_profileDataset.DatasetSettings = ContentPresentationSettings;
                }
                TransferProfileDatasetToChildren();
            }
        }

        public IProfileDrawersFactory DrawerFactory
        {
            get
            {
                return m_drawerFactory;
            }
            set
            {
                m_drawerFactory = value;
                IsNeedResize = true;
                TransferDrawerFactoryToChildren();
            }
        }

        public IFogContentPresentationSettings ContentPresentationSettings
        {
            get
            {
                return m_contentPresentationSettings;
            }
            set
            {
                m_contentPresentationSettings = value;
                if (ProfileDataset != null)
                {
                    ProfileDataset.DatasetSettings = m_contentPresentationSettings;
                }
                TransferContentPresentationSettingsToChildren();
            }
        }


        /// <summary>
        /// Children that are LongitudalProfileArea instances forward the value again to their own
        /// children, so it reaches every ILongitudinalProfileArea reachable through such nodes.
        /// TableArea and TableLegendArea override this to build their drawer before forwarding.
        /// </summary>
        protected virtual void TransferDrawerFactoryToChildren()
        {
            foreach (IGraphArea graphArea in ChildAreas)
            {
                if (graphArea is ILongitudinalProfileArea)
                {
                    ((ILongitudinalProfileArea)graphArea).DrawerFactory = DrawerFactory;
                }
            }
        }

        protected virtual void TransferProfileDatasetToChildren()
        {
            foreach (IGraphArea graphArea in ChildAreas)
            {
                if (graphArea is ILongitudinalProfileArea)
                {
                    ((ILongitudinalProfileArea)graphArea).ProfileDataset = ProfileDataset;
                }
            }
        }

        protected virtual void TransferContentPresentationSettingsToChildren()
        {
            foreach (IGraphArea graphArea in ChildAreas)
            {
                if (graphArea is ILongitudinalProfileArea)
                {
                    ((ILongitudinalProfileArea)graphArea).ContentPresentationSettings = ContentPresentationSettings;
                }
            }
        }

        /// <summary>
        /// Null when no viewport carries the MainProfileUnit name.
        /// </summary>
        public IViewPort2D MainViewPort
        {
            get
            {
                if (ViewPorts.ContainsName(MainProfileUnit))
                {
                    return ViewPorts[MainProfileUnit];
                }
                return null;
            }
        }

        /// <summary>
        /// A unit with no viewport of its own falls back to MainViewPort, which can itself be null.
        /// </summary>
        public IViewPort2D GetViewPortForUnit(string unit)
        {
            return ViewPorts.ContainsName(unit) ? ViewPorts[unit] : MainViewPort;
        }

        public string MainProfileUnit
        {
            get { return ProfileDataset == null ? MAIN_PROFILE_UNIT : ProfileDataset.MainProfileUnit; }
        }
    }
}
