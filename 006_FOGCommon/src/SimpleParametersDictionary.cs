/*
 * Adds copy support to a plain string-to-object dictionary: Assign empties this instance and
 * re-adds every pair from another SimpleParametersDictionary, and Clone fills a new instance
 * through Assign. Values are shared between the two.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Common
{
    public class SimpleParametersDictionary : Dictionary<string, object>,
                                              ISimpleParametersDictionary, IFogClone
    {
        #region IFogClone Members

        public void Assign(IFogClone originalObject)
        {
            // Any IFogClone that is not a SimpleParametersDictionary makes this cast throw
            // InvalidCastException before anything is cleared.
            var cObj = (SimpleParametersDictionary) originalObject;
            Clear();
            foreach (var pair in cObj)
                Add(pair.Key, pair.Value);
        }

        public IFogClone Clone()
        {
            var myClone = new SimpleParametersDictionary();
            myClone.Assign(this);
            return myClone;
        }

        #endregion
    }
}
