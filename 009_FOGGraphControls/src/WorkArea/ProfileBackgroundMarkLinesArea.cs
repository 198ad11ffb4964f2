/*
 * Mark-lines area for a profile that takes its grid from the viewport named after the dataset's
 * main unit, not from the first viewport. Implementing ILongitudinalProfileArea lets a parent
 * LongitudalProfileArea push the dataset and settings into it. A drawer factory passed in is
 * ignored.
 */
using FOG.GraphControls.Interfaces;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    sealed class ProfileBackgroundMarkLinesArea : BackgroundMarkLinesArea, ILongitudinalProfileArea
    {
        protected override IViewPort2D MainViewPort
        {
            get
            {
                // Null when no viewport has that name, in which case only the base drawing runs.
                return ViewPorts.ContainsName(MainProfileUnit) ? ViewPorts[MainProfileUnit] : null;
            }
        }


        private string MainProfileUnit
        {
            get { return ProfileDataset == null ? LongitudalProfileArea.MAIN_PROFILE_UNIT : ProfileDataset.MainProfileUnit; }
        }

        public ILongitudinalProfileDataset ProfileDataset { get; set; }
        public IFogContentPresentationSettings ContentPresentationSettings { get; set; }
        public IProfileDrawersFactory DrawerFactory
        {
            // ReSharper disable ValueParameterNotUsed
            set { }
            // ReSharper restore ValueParameterNotUsed
        }
    }
}
