/*
 * Address holding a time as a whole number of seconds. ToFormatString shows it as the number
 * followed by sec., and ToDataFormat shows it as a TimeSpan string, so 3725 gives 01:02:05.
 */
using System;
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    internal class FOGTimeResultAddress : FogResultAddress, IFOGTimeResultAddress
    {
        public FOGTimeResultAddress()
        {
            Time = 0;
        }

        #region ITimeResultAddress Members

        public int Time
        {
            get;
            set;
        }

        public string ToDataFormat()
        {
            return TimeSpan.FromSeconds(Time).ToString();
        }

        public override string ToFormatString()
        {
            return String.Format("{0} sec.",Time);
        }
        
        #endregion
    }
}
