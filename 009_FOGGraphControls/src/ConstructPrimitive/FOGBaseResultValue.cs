/*
 * Holds one result as an address paired with a content object. Both properties start as null, and
 * callers assign them afterwards through the public setters.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{

    /// <summary>
    /// класс описывает простой общий результат
    /// </summary>
    internal class FOGBaseResultValue : IFOGBaseResultValue
    {
        #region Properties

        public IFOGBaseResultAddress Address
        {
            get;
            set;
        }

        public IFOGBaseResultContent Content
        {
            get;
            set;
        }

        #endregion


        public FOGBaseResultValue()
        {
            Content = null;
            Address = null;
        }
    }
}
