using System.Collections.Generic;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.Properties;

namespace FOG.Project.HystemExtran7.Catchment.Division
{
    /// <summary>
    /// What a division of site areas works on: the polygons that divide, the site area elements
    /// divided, and the limits of the division.
    /// </summary>
    public class He7SiteAreaDividerByElementParameters
    {
        public He7SiteAreaDividerByElementParameters()
        {
            SiteAreaElements = new List<IFogElement>();
        }

        /// <summary>
        /// The polygon element whose features divide the site areas.
        /// </summary>
        public IFogElement DivisionElement { get; set; }

        /// <summary>
        /// The site area elements to divide.
        /// </summary>
        public IList<IFogElement> SiteAreaElements { get; private set; }

        /// <summary>
        /// Parts smaller than this (in the units of the site areas) are not split off; they stay
        /// with the largest part.
        /// </summary>
        public double MinimalArea { get; set; }

        /// <summary>
        /// Only site areas meeting the visible map extent are divided.
        /// </summary>
        public bool UseCurrentMapExtent { get; set; }

        /// <summary>
        /// Only the selected features of the division element divide.
        /// </summary>
        public bool UseSelectedDevisionAreasOnly { get; set; }

        public void Validate()
        {
            if (DivisionElement == null || SiteAreaElements.Count == 0)
            {
                throw new FogValidationException(Resources.NO_SITE_AREAS_TO_DIVIDE);
            }
            if (MinimalArea < 0)
            {
                throw new FogValidationException(Resources.MINIMAL_AREA_MUST_NOT_BE_NEGATIVE);
            }
        }
    }
}
