/*
 * Keeps the result elements of a simulation display, looked up by name and ordered by drawing
 * layer. Every element enters through AddResultElement, which appends it to m_items and to the
 * list for its ZOrder in m_zOrderedItems; the two stores must stay in step, so Clear empties both.
 * Name lookups scan m_items in insertion order. The AddNew factory methods create typed curve or
 * value elements, and some of them reuse an existing element of the same name instead of adding
 * another. GetResultElementsInZOrder yields elements layer by layer, starting with the lowest
 * ZOrder.
 */
using FOG.Interfaces;
using System.Collections;
using System.Collections.Generic;


namespace FOG.GraphControls.ConstructPrimitive
{

    /// <summary>
    /// Класс для хранения элементов результата симуляции отображения
    /// </summary>
    sealed class SimulationResultElementSet : ISimulationResultElementSet
    {
        // Хранилище объектов
        readonly List<IFOGBaseResultElement> m_items = new List<IFOGBaseResultElement>();

        // дополнительное хранилище, упорядочивающее данные по zOrder. Ключом является zOrder
        readonly SortedDictionary<int, List<IFOGBaseResultElement>> m_zOrderedItems = new SortedDictionary<int, List<IFOGBaseResultElement>>();

#region ISimulationResultElementSet
        /// <summary>
        /// Linear scan with ==. Duplicate names can exist, because AddResultElements and some
        /// factories add without checking.
        /// </summary>
        public bool IsExist(string name)
        {
            foreach (IFOGBaseResultElement resultElement in m_items)
            {
                if (resultElement.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first element with that name in insertion order, or null when none matches.
        /// </summary>
        public IFOGBaseResultElement this[string name]
        {
            get
            {
                foreach (IFOGBaseResultElement resultElement in m_items)
                {
                    if (resultElement.Name == name)
                    {
                        return resultElement;
                    }
                }
                return null;
            }
        }

        public int Count
        {
            get
            {
                return m_items.Count;
            }
        }

        /// <summary>
        /// Both stores are emptied together; otherwise GetResultElementsInZOrder would still yield
        /// removed elements.
        /// </summary>
        public void Clear()
        {
            m_items.Clear();
            m_zOrderedItems.Clear();
        }

        /// <summary>
        /// Adds each element as it is, with no check for an existing name.
        /// </summary>
        public void AddResultElements(IEnumerable<IFOGBaseResultElement> elements)
        {
            foreach (IFOGBaseResultElement resultElement in elements)
            {
                AddResultElement(resultElement);
            }
        }
#endregion

        /// <summary>
        /// Overloads without zOrder place the element on layer 0.
        /// </summary>
        public IFOGValueResultElement AddNewValueResultElement(string name, string caption, string unit)
        {
            return AddNewValueResultElement(name, caption, unit, 0);
        }

        /// <summary>
        /// Always creates a new element, even if one with this name exists; the indexer then still
        /// returns the older one.
        /// </summary>
        public IFOGValueResultElement AddNewValueResultElement(string name, string caption, string unit, int zOrder)
        {
            IFOGValueResultElement result = new FOGValueResultElement(name, caption, unit, zOrder);
            AddResultElement(result);
            return result;
        }

        public IFogProfileCurveResultElement AddNewCurveResultElement(string name, string caption, string unit)
        {
            return AddNewCurveResultElement(name, caption, unit, 0);
        }

        public IFogProfileCurveResultElement AddNewCurveResultElement(string name, string caption, string unit, int zOrder)
        {
            // Also always adds a new element, without a name check.
            IFogProfileCurveResultElement result = new FogProfileResultCurveElement(name, caption, unit, zOrder);
            AddResultElement(result);
            return result;
        }

        public IFOGManholeCurveResultElement AddNewManholeCurveResultElement(string name, string caption, string unit)
        {
            return AddNewManholeCurveResultElement(name, caption, unit, 0);
        }

        public IFOGManholeCurveResultElement AddNewManholeCurveResultElement(string name, string caption, string unit, int zOrder)
        {
            // Reuse path: if an element with this name exists and is a manhole curve, it is
            // cleared and returned with its original caption, unit and ZOrder, and the new
            // arguments are ignored. If the name belongs to a different element type, the cast
            // yields null and a second element with the same name is added.
            IFOGManholeCurveResultElement result = this[name] as IFOGManholeCurveResultElement;
            if (result != null)
            {
                result.Clear();
            }
            else
            {
                result = new FogProfileManholeResultCurveElement(name, caption, unit, zOrder);
                AddResultElement(result);
            }
            return result;
        }

        public IProfileOutlineCurve AddNewOutlineCurve(string name, string caption, string unit)
        {
            // Unlike the other reuse methods, an existing outline curve is returned without
            // clearing, so its data is kept.
            IProfileOutlineCurve outlineCurve = this[name] as IProfileOutlineCurve;
            if (outlineCurve == null)
            {
                outlineCurve = new FogProfileOutlineResultCurve(name, caption, unit);
                AddResultElement(outlineCurve);
            }
            return outlineCurve;
        }

        public IFOGPipeCurveResultElement AddNewPipeCurveResultElement(string name, string caption, string unit)
        {
            return AddNewPipeCurveResultElement(name, caption, unit, 0);
        }

        public IFOGPipeCurveResultElement AddNewPipeCurveResultElement(string name, string caption, string unit, int zOrder)
        {
            // Same reuse rule as the manhole method: an existing pipe curve is cleared and
            // returned, and the new arguments are ignored.
            IFOGPipeCurveResultElement result = this[name] as IFOGPipeCurveResultElement;
            if (result != null)
            {
                result.Clear();
            }
            else
            {
                result = new FogProfilePipeResultCurveElement(name, caption, unit, zOrder);
                AddResultElement(result);
            }
            return result;
        }

        public IFOGPipeMultivalueCurveResultElement AddNewPipeMultivalueCurveResultElement(string name, string caption, string unit)
        {
            return AddNewPipeMultivalueCurveResultElement(name, caption, unit, 0);
        }

        public IFOGPipeMultivalueCurveResultElement AddNewPipeMultivalueCurveResultElement(string name, string caption, string unit, int zOrder)
        {
            // For an existing element, this Clear reaches the multivalue class's override, which
            // also empties its per-feature distance lists.
            IFOGPipeMultivalueCurveResultElement result = this[name] as IFOGPipeMultivalueCurveResultElement;
            if (result != null)
            {
                result.Clear();
            }
            else
            {
                result = new FogProfilePipeResultMultivalueCurveElement(name, caption, unit, zOrder);
                AddResultElement(result);
            }
            return result;
        }

        /// <summary>
        /// Single entry point for insertion. ZOrder is read only here, so an element's layer is
        /// fixed by its value at that moment.
        /// </summary>
        void AddResultElement(IFOGBaseResultElement result)
        {
            //добавляем результат во общее хранилище.
            m_items.Add(result);

            // Если уровня нет, то добавляем уровень в хранилище уровней
            if (!m_zOrderedItems.ContainsKey(result.ZOrder))
            {
                // Layers are created on first use, and the SortedDictionary keeps keys ascending.
                // Elements a, b, c added with ZOrder 2, 0, 2 are stored as 0:[b] and 2:[a, c].
                m_zOrderedItems.Add(result.ZOrder, new List<IFOGBaseResultElement>());
            }
            // добавляем результат в хранилище элементов на одном уровне
            m_zOrderedItems[result.ZOrder].Add(result);
        }

        /// <summary>
        /// Перечисление элементов в порядке от меньшего к большему zOrder
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IFOGBaseResultElement> GetResultElementsInZOrder()
        {
            // Yields the lowest layer first and, within a layer, in insertion order. Iteration is
            // lazy, so modifying the set while enumerating throws.
            foreach (int zLevel in m_zOrderedItems.Keys)
            {
                foreach (IFOGBaseResultElement resultElement in m_zOrderedItems[zLevel])
                    yield return resultElement;
            }
        }
        
        #region IEnumerable<IFOGBaseResultElement> Members

        /// <summary>
        /// Plain enumeration follows insertion order, not ZOrder.
        /// </summary>
        public IEnumerator<IFOGBaseResultElement> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
