/*
 * Curve element whose results are kept in a list of result values. Each constructor forwards to
 * the FogResultCurveElement base and then creates an empty list. Results are read by index, and an
 * index out of range gives null instead of an exception. Clear empties the list and reports
 * success.
 */
using System.Collections.Generic;
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    class FOGTimeCurveResultElement : FogResultCurveElement, IFOGTimeCurveResultElement
    {
        public FOGTimeCurveResultElement(string name)
            : base(name)
        {
            Items = new List<IFOGBaseResultValue>();
        }
        
        public FOGTimeCurveResultElement(string name, string caption)
            : base (name, caption)
        {
            Items = new List<IFOGBaseResultValue>();
        }

        public FOGTimeCurveResultElement(string name, string caption, string unit)
            : base(name, caption, unit)
        {
            Items = new List<IFOGBaseResultValue>();
        }

        public FOGTimeCurveResultElement(string name, string caption, string unit, int zOrder)
            : base(name, caption, unit, zOrder)
        {
            Items = new List<IFOGBaseResultValue>();
        }

        #region ITimeCurveResultElement Members

        public IList<IFOGBaseResultValue> Items
        {
            get;
            protected set;
        }

        public IFOGBaseResultValue this[int index]
        {
            get
            {
                return GetElement(index);
            }
        }

        public IFOGBaseResultValue GetElement(int index)
        {
            // Bounds check against Count; with 3 items, index 3 or -1 returns null.
            if (index < 0 || index >= Count)
            {
                return null;
            }
            return Items[index];
        }

        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Declared with new, so it hides any inherited Clear, and a call made through a base-type
        /// reference binds to the base member instead. It returns true once the list is emptied;
        /// any exception from the list's Clear is caught and reported as false.
        /// </summary>
        public new bool Clear()
        {
            bool hasToDo = false;
            try
            {
                Items.Clear();
                hasToDo = true;
            }
            catch (System.Exception)
            {
            }
            return hasToDo;
        }
        #endregion
    }

}
