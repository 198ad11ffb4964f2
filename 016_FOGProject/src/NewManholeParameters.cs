/*
 * Holds the settings for creating one manhole: Level starts as NaN and Type as 0.
 * NewNetworkPathParameters fills in Type and ManholePrototype.
 */
using FOG.Interfaces;
using System;
using System.Diagnostics.CodeAnalysis;

namespace FOG.Project
{
    public class NewManholeParameters : INewManholeParameters
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NewManholeParameters()
        {
            Level = double.NaN;
            Type = 0;
        }

        #region INewManholeParameters Members

        public double Level { get;  set; }

        public short Type { get; set; }

        public IFogRow ManholePrototype { get; set; }
        #endregion
    }
}
