/*
 * BindingList with sorting and a string filter for IBindingListView. originalList holds every
 * item, while the inherited Items holds what is shown. Setting Filter clears Items and refills it
 * from originalList with the items that satisfy every AND-joined condition; removing the filter
 * copies originalList back. InsertItem mirrors new items into originalList unless the filtering
 * flag marks a rebuild. DoFilter passes the current condition and the in-list to FindFilter and
 * FindFilter_IN through fields rather than parameters.
 */
namespace Evdania.Business.Framework
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Collections;
	using System.Reflection;
	using System.Text.RegularExpressions;
    using System.Globalization;

	public class EvdaniaBindingListBase<T> : BindingList<T>, IBindingListView
    {
		private bool isSorted;
		private ListSortDirection sortDirection = ListSortDirection.Ascending;
		private PropertyDescriptor sortProperty;
		/// <summary>
		/// Working copy of the filter text: DoFilter replaces quoted strings with markers and then
		/// overwrites it with each single condition, which FindFilter reads.
		/// </summary>
		private string filter;
		/// <summary>
		/// Set while the view is rebuilt, so InsertItem doesn't mirror those items into
		/// originalList.
		/// </summary>
		private bool filtering = false;
		/// <summary>
		/// Full unfiltered item set; every filter pass rebuilds the visible Items from it.
		/// </summary>
		private List<T> originalList;

        /// <summary>
        /// OriginalList
        /// </summary>
        public List<T> OriginalList
        {
            get
            {
                return originalList;
            }
        }

        /// <summary>
        /// Quoted strings taken out of the filter, in order; the number after a marker is the index
        /// into this list.
        /// </summary>
        private List<string> listStringId = new List<string>();

        protected EvdaniaSystem system;

        /// <summary>
        /// BindingList wraps l itself as Items, while originalList is a copy; sorting needs l to be
        /// a List&lt;T&gt;.
        /// </summary>
        public EvdaniaBindingListBase(IList<T> l, EvdaniaSystem sys)
            : base(l)
        {
            system = sys;
            originalList = new List<T>(l);

        }

        /// <summary>
        /// Attaches an entity without a system to this list's system before inserting it; outside a
        /// rebuild the item also goes into originalList at the same index.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (item is IBusinessEntity)
            {
                if ((item as IBusinessEntity).EvdaniaSystem==null)
                {
                    (item as IBusinessEntity).EvdaniaSystem = system;
                    system.Add(item as IBusinessEntity, this);
                }
            }
            base.InsertItem(index, item);
            if(!filtering)
            {
                originalList.Insert(index, item);
            }
        }

		protected override void SetItem(int index, T item) 
		{
			// The old item is found in originalList with IndexOf, so it must be there, or the -1
			// index throws.
			T org = Items[index];
			base.SetItem(index, item);
            int i = originalList.IndexOf(org);
            originalList[i] = item;
			
		} 

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override bool IsSortedCore
		{
			get { return isSorted; }
		}

		protected override void RemoveSortCore()
		{
			isSorted = false;
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return sortProperty; }
		}
		protected override ListSortDirection SortDirectionCore
		{
			get { return sortDirection; }
		}

        /// <summary>
        /// Sortierung
        /// </summary>
		public string Sortierung
		{
			get 
			{
				// Format is "Property/Direction", for example "Name/Descending"; the result is
				// empty when the list is unsorted.
				if( sortProperty != null && isSorted)
					return sortProperty.Name + "/"+sortDirection.ToString();
				return "";
			}
			set 
			{
				string s = value;
				if(!String.IsNullOrEmpty(s))
				{
					// The value must contain a '/', because tokens[1] is read; any direction other
					// than "Descending" sorts ascending.
					string[] tokens = s.Split(new char[]{'/'});
					string name = tokens[0];
					ListSortDirection dir = ListSortDirection.Ascending; 
					if(tokens[1]=="Descending")
						dir = ListSortDirection.Descending;
		
					PropertyDescriptor p = TypeDescriptor.GetProperties(typeof(T))[name];

					ApplySortCore(p, dir);
				}
			}
		}

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction) 
		{
			
			// List events are off during the sort, and one Reset is raised afterwards instead of
			// one event per moved item.
			this.RaiseListChangedEvents = false;

			// Only Items is reordered; originalList keeps its order, so removing a filter refills
			// the list in originalList's order.
			List<T> items = this.Items as List<T>; 
			if (items != null)
			{
				sortDirection = direction;
				sortProperty = prop; 
				PropertyComparer<T> pc = new PropertyComparer<T>(prop,direction);
                items.Sort(pc);
                isSorted = true;
            }
            else
            {
				isSorted = false; 
			} 
			this.RaiseListChangedEvents = true;

			this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}


		/// <summary>
		/// Searches for the first occurrence of the specified property value.
		/// </summary>
		/// <param name="prop">The property to be searched for the specified value.</param>
		/// <param name="key">The property value to find.</param>
		/// <returns>The index of the item that matches the specified value.</returns>
		protected override int FindCore(PropertyDescriptor prop, object key)
		{
			return FindCore(0,prop,key);
		}

		protected int FindCore(int startIndex, PropertyDescriptor prop, object key)
		{
			// Reflection looks the property up on T by name; matching uses Equals, so the key
			// needs the property's own type, and a long 5 doesn't find an int property holding 5.
			PropertyInfo pInfo = typeof(T).GetProperty(prop.Name);

			if(key!=null)
			{
				for (int i=startIndex; i<this.Count; i++)
				{
					T ent=this.Items[i];
					object value = pInfo.GetValue(ent, null);
					// A null property value never matches.
					if (value != null && value.Equals(key))
						return i;
				}
			}
			return -1;
		}

		public void ApplySort(ListSortDescriptionCollection sorts)
		{
      
			// Reapplies the current sort property and direction, so a sort must already have been
			// applied, since sortProperty is read.
			PropertyDescriptor p = TypeDescriptor.GetProperties(typeof(T))[sortProperty.Name];
            if (p == null) 
			{ 
				throw new ArgumentException(sortProperty.Name +	" is not a valid property for type:" + typeof(T).Name); 
			}

            ApplySortCore(p, sortDirection);

		}

		#region IBindingListView

		/// <summary>
		/// Filter
		/// </summary>
        public string Filter
        {
            get
            {
                // Returns the text as it was set, because the filter field is rewritten while
                // parsing.
                return orgFilter;
            }
            set
            {
                filter = value;
                orgFilter = value;
                // Null or empty removes the filter and shows every item of originalList.
                if (String.IsNullOrEmpty(value))
                {
                    RemoveFilter();
                    return;
                }
                DoFilter();
            }
        }

        public void RemoveFilter()
        {
            FillList(originalList);
        }

        public ListSortDescriptionCollection SortDescriptions
        {
            get { return null; }
        }

        public bool SupportsAdvancedSorting
        {
            get { return false; }
        }

        public bool SupportsFiltering
        {
            get { return true; }
        }

  
	  #endregion

        private void AppendList(List<T> liste)
        {
			// Adds straight to Items, so InsertItem doesn't run; no event is raised, and DoFilter
			// raises a single Reset at the end.
			RaiseListChangedEvents = false;
            filtering = true;
            foreach (T ent in liste)
                Items.Add(ent);
            filtering = false; 
			RaiseListChangedEvents = true;
        }

        private void MergeList(List<T> liste)
        {
			RaiseListChangedEvents = false;
            filtering = true; 
            List<T> delete=new List<T>();

            // Keeps only the items also found in liste, which gives AND: Items A, B, C with liste
            // B, C, D leaves B, C.
            foreach (T ent in Items)
            {
                if (!liste.Contains(ent))
                    delete.Add(ent);
            }
            foreach (T ent in delete)
            {
                Items.Remove(ent);
            }

            filtering = false;
			RaiseListChangedEvents = true;
        }

        private void FillList(List<T> liste)
        {
			RaiseListChangedEvents = false;
            filtering = true;
            // ClearItems runs with events off, and a single Reset follows the refill.
            ClearItems();
            foreach (T ent in liste)
                Items.Add(ent);
            filtering = false; 
			RaiseListChangedEvents = true;

			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

        }


        #region DoFilter
        
        /// <summary>
        /// Numerisches Format
        /// </summary>
        NumberFormatInfo numberFormat;
                                                      
        /// <summary>
        /// Filter text as set, returned by the Filter getter.
        /// </summary>
        private string orgFilter;

        private void DoFilter()
        {
			RaiseListChangedEvents = false;
            filtering = true;
            // Numeric operands are parsed with the UI culture's number format, so under a culture
            // with a decimal comma "Laenge > 1,5" compares against 1.5.
            numberFormat = CultureInfo.CurrentUICulture.NumberFormat;

            // The view is emptied first, so filter text that the main pattern doesn't match leaves
            // it empty.
            ClearItems();

			// Filter ermöglicht jetzt auch in-Operationen
			//  z.B.  ObjectType in (fine, finetiming)
            listStringId.Clear(); 
            // Quoted strings are swapped for their index so that spaces and operators inside them
            // do not break parsing; "'a b'" becomes a marker character followed by "0".
            Regex rg = new Regex("'[^']+'");
            Match ma = rg.Match(filter);
            if (ma.Success)
            {
                while (ma.Success)
                {
                    listStringId.Add(ma.Value);
                    ma = ma.NextMatch();
                }
                for (int i = 0; i < listStringId.Count; i++)
                {
                    filter = filter.Replace(listStringId[i], "\u0001" + i.ToString());
                }
       
            }

            // Matches a chain of conditions joined by AND in any letter case, each either
            // "Property op Value" or "Property in (list)", and each condition is one capture of
            // group 2. For example, Typ = 'x y' AND Laenge > 3, after the quoted string becomes a
            // marker, gives two captures: the Typ condition and Laenge > 3. The pattern is
            // anchored only at the start, so unmatched trailing text is ignored.
            Regex r = new Regex(@"^((((\w+)\s*(>=|<=|<>|>|<|=|like|is)\s*(\S+))|(\s*(\w+)\s*in\s*\((.*)\)))(\sAND\s)?)+",RegexOptions.IgnoreCase);
            Match m = r.Match(filter);

            if (m.Success && m.Groups.Count > 2)
            {
                bool firstMatch=true;
                foreach(Capture c in m.Groups[2].Captures)
                {

                    // The single condition goes into the filter field because FindFilter, passed
                    // as a predicate, reads its condition from there, so it must be set before
                    // FindAll runs.
                    filter = c.Value.Trim();
                    Regex conditionRegex = new Regex(@"^(\w+)\s*(>=|<=|<>|>|<|=|like|is)\s*(\S+)", RegexOptions.IgnoreCase);
                    Match conditionMatch = conditionRegex.Match(filter);
                    if (conditionMatch.Success)
                    {
                        // Each condition tests the whole originalList; the first fills the emptied
                        // view and later ones intersect with it through MergeList.
                        if (firstMatch)
                            AppendList(originalList.FindAll(FindFilter));
                        else
                            MergeList(originalList.FindAll(FindFilter));
                    }
                    else
                    {
                        Regex inRegex = new Regex(@"^(\w+)\s*in\s*\((.*)\)", RegexOptions.IgnoreCase);
                        Match inMatch = inRegex.Match(filter.Trim());
                        if (inMatch.Success)
                        {
                             // matchPropName and matchList are fields because FindFilter_IN, used
                             // as a predicate, reads them.
                             matchPropName = inMatch.Groups[1].Value;
                             matchList = new List<string>();
                             string sVals = inMatch.Groups[2].Value;
                             // Quoted values were already replaced by markers, so a comma inside
                             // quotes doesn't split here: ObjectType in (fine, 'a,b') yields fine
                             // and a,b.
                             string[] vals = sVals.Split(new char[] { ',' });
                             PropertyInfo pInfo = typeof(T).GetProperty(matchPropName);

                            foreach (string sVal in vals)
                            {
                                string matchVal = sVal;
                                int i = 0;
                                // Markers are resolved only for string properties; for other types
                                // the marker text is kept as it is.
                                if (pInfo.PropertyType == typeof(string))
                                {
                                    if (TryGetStringId(matchVal, out i))
                                    {
                                        // Only markers that stand for a quoted string are looked
                                        // up by index.
                                        matchVal = listStringId[i];
                                    }
                                }
                                // Trimming spaces and then quotes turns " 'fine'" into fine.
                                matchList.Add(matchVal.Trim().Trim(new char[] { '\'' }));
                            }

                            if (firstMatch)
                                AppendList(originalList.FindAll(FindFilter_IN));
                            else
                                MergeList(originalList.FindAll(FindFilter_IN));
                        }
                    }
                    firstMatch = false;
                }

            }
            filtering = false;
            RaiseListChangedEvents = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

        }

        string matchPropName;
        List<string> matchList;

        private bool FindFilter_IN(T value)
        {
            // Uses the item's runtime type, so properties of derived types can be filtered;
            // matching compares the ToString text exactly, so an int property with in (1, 2)
            // matches 1 and 2, and strings match case-sensitively.
            PropertyInfo pInfo = value.GetType().GetProperty(matchPropName);
            object propValObj = pInfo.GetValue(value, null);

            if(propValObj==null)
                return false;
            string text=propValObj.ToString();
 
            return matchList.Contains(text);
        }
 

       private bool FindFilter(T value)
        {
            Regex r = new Regex(@"^(\w+)\s*(>=|<=|<>|<|>|=|like|is)\s*(('.+')|(\S+))",RegexOptions.IgnoreCase);
            Match m = r.Match(filter);
            if (m.Success)
            {
                string propName = m.Groups[1].Value;
                // The operator is lower-cased so that LIKE and IS reach the lower-case cases
                // below.
                string operand= m.Groups[2].Value.ToLowerInvariant();
                string compareVal = m.Groups[3].Value;
                PropertyInfo pInfo = value.GetType().GetProperty(propName);
                object propValObj = pInfo.GetValue(value, null);
                Type t= pInfo.PropertyType;
                if (t == typeof(double) || t == typeof(int) || t == typeof(short) || t == typeof(byte) || t == typeof(uint)
                    || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte) || t == typeof(float) || t == typeof(decimal))
                {
                    if(propValObj==null)
                        return false;
                    double propVal=Convert.ToDouble(propValObj);
                    double comp=Convert.ToDouble(compareVal,numberFormat);
                    return NumCompare(operand, propVal, comp);
                }
                if(t==typeof(int?) || t==typeof(double?) || t == typeof(short?) || t == typeof(byte?) || t == typeof(uint?)
                    || t == typeof(ulong?) || t == typeof(ushort?) || t == typeof(sbyte?) || t == typeof(float?) || t == typeof(decimal?))
                {
                    // For nullable numbers "is" only tests for null, whatever operand follows;
                    // every other operator rejects null.
                    if(propValObj==null && operand!="is")
                        return false;
                    if (operand == "is")
                        return (propValObj == null);

                    double propVal = Convert.ToDouble(propValObj);
                    double comp = Convert.ToDouble(compareVal, numberFormat);
                    return NumCompare(operand,propVal,comp);
               }

                // Every other type, such as string, bool or an enum, is compared by its ToString
                // text.
                return StringCompare(operand, propValObj, compareVal);
            }
            return false;
   
        }

        private bool TryGetStringId(string text, out int index)
        {
            index = 0;
            text = text.Trim();
            // A marker is the marker character followed only by digits that index listStringId:
            // marker 2 with three stored strings gives index 2, and NumberStyles.None rejects
            // signs and inner spaces.
            return text.Length > 1 && text[0] == '\u0001'
                && int.TryParse(text.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out index)
                && index < listStringId.Count;
        }

        private bool NumCompare(string op, double propVal, double compareVal)
        {
            switch (op)
            {
                case ">": return (propVal > compareVal);
                case "<": return (propVal < compareVal);
                case ">=": return (propVal >= compareVal);
                case "<=": return (propVal <= compareVal);
                case "<>": return (propVal != compareVal);
                // Unrecognised operators, such as like on a number, fall through to equality.
                default: 
                case "=": return (propVal == compareVal);
            }
        }

        private bool StringCompare(string op, object propValObj, string compareVal)
        {
            int i = 0;
            string propVal;
            if (propValObj == null)
                propVal = null;
            else
                propVal = propValObj.ToString();

            // A string placeholder marker is replaced by the quoted string it stands for,
            // without its quotes.
            if (TryGetStringId(compareVal, out i))
            {
                // Wir müssen die String-Positionsmarke 
                // zurückverlängern
                compareVal = listStringId[i].Trim(new char[] { '\'' });
            }

            switch (op)
            {
                case "=":
                    // String == is ordinal and case-sensitive.
                    return (propVal == compareVal);
                case "like":
                    {
                        bool match=false;
                        try
                        {
                            // * becomes .* and ? becomes any single character, anchored at both
                            // ends, so ab* matches abc but not xabc; matching is case-sensitive.
                            string regEx = Regex.Escape(compareVal.Trim(new char[] { '\'' }));
                            regEx = regEx.Replace(@"\*", @".*");
                            regEx = regEx.Replace(@"\?", @".");
                            regEx = "^" + regEx + @"\z";
                            match=Regex.Match(propVal, regEx).Success;
                        }
                        catch
                        {
                            // Only a null propVal gets here, from Regex.Match; the equality check
                            // then compares the operand text.
                            match=(propVal == compareVal);
                        }
                        return match;
                    }
                case "is":
                    {
                        bool match = false;

                        // Only "is null", in any letter case, can match, and it is true for null
                        // or empty text.
                        if (compareVal.Trim().ToLower() == "null")
                            match = String.IsNullOrEmpty(propVal);
                        return match;
                    }
                case ">":
                    if (propVal == null)
                        return false;
                    // String.CompareTo orders by the current culture.
                    return (propVal.CompareTo(compareVal) > 0);
                case "<":
                    if (propVal == null)
                        return false;
                    return (propVal.CompareTo(compareVal) < 0);
                case ">=":
                    if (propVal == null)
                        return false;
                    // >= and <= add an ordinal equality test to the culture comparison.
                    return (propVal.CompareTo(compareVal) > 0 || propVal == compareVal);
                case "<=":
                    if (propVal == null)
                        return false;
                    return (propVal.CompareTo(compareVal) < 0 || propVal == compareVal);
                case "<>":
                    // A null property value differs from any operand, so it passes <>.
                    return (propVal != compareVal);
                default:
                    return false;
            }

            }
        #endregion

    }
}
