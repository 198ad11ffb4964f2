namespace FOG.Common
{
    /// <summary>
    /// CommonUtils' COM release helpers as extension methods, e.g. queryFilter.ReleaseComObject().
    /// </summary>
    public static class ComObjectExtensions
    {
        /// <summary>
        /// Releases the object if it is a COM object; null and other objects are ignored.
        /// </summary>
        public static void ReleaseComObject(this object comObject)
        {
            CommonUtils.ReleaseComObject(comObject);
        }

        /// <summary>
        /// Releases each object that is a COM object.
        /// </summary>
        public static void ReleaseComObjects(this object[] comObjects)
        {
            CommonUtils.ReleaseComObjects(comObjects);
        }
    }
}
