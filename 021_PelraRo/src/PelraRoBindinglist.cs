/*
 * Keeps a full list of date-keyed nullable values and shows either all of it or a date-filtered
 * part as the bindable items. Most changes go to the inner list first. CopyList then rebuilds the
 * visible items from GetList, which applies the filter when one is set. FilterChanged fires after
 * each change, and RangeChanged fires when the span of dates may have moved. GetChartList builds a
 * separate list for charting and pads it with zero-valued entries on a 20-step time grid when it
 * has fewer than 20 entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Data.Common;

using Evdania.Extran.Database;

namespace PelraRo
{
    public class PelraRoBindingList : BindingList<EvdaniaKeyValuePair<DateTime, Double?>>
    {
        #region declarations

        /// <summary>
        /// This is the caller's list itself, not a copy, so additions and removals here change it
        /// too. AddNew keeps it in ascending date order, and GetMinDate and GetMaxDate rely on that
        /// order.
        /// </summary>
        private List<EvdaniaKeyValuePair<DateTime, Double?>> m_InnerList;
          
        bool m_bFilterd;
        /// <summary>
        /// Filter bounds: GetList keeps keys in [begin, end), while GetChartList also includes the
        /// end date.
        /// </summary>
        DateTime m_dtBegin, m_dtEnde;
        /// <summary>
        /// Grid step in minutes used by FillWithDummyValues.
        /// </summary>
        int m_iIntervall;

        #endregion

        #region events

        public event EventHandler FilterChanged;
        public event EventHandler RangeChanged;

        protected void OnFilterChanged()
        {
            // OnFilterChanged will raise the event so that all method that have     
            //registered with this event will be called when this event is fired.

            // Before calling a event, it is necessary to check whether the event handler object is 
            // null or not if no object/method has registered with this event.

            if (FilterChanged != null)
            {
                FilterChanged(this, new EventArgs());
            }
        }

        protected void OnRangeChanged()
        {

            if (RangeChanged != null)
            {
                RangeChanged(this, new EventArgs());
            }
        }

        #endregion

        #region constructors

        public PelraRoBindingList(List<EvdaniaKeyValuePair<DateTime, Double?>> list ,int iIntervall)
        {
            m_InnerList = list;
            m_bFilterd = false;
            m_iIntervall = iIntervall;
            CopyList(list);
        }

        #endregion

        #region properties

        public int Intervall
        {
            get { return m_iIntervall; }
            set { m_iIntervall = value; }
        }

        #endregion

        #region methods

        public DateTime GetMaxDate()
        {
            if (m_InnerList.Count > 0)
            {
                // The list is in ascending order, so the last entry holds the latest date; an
                // empty list gives DateTime.MinValue, the same as GetMinDate.
                return m_InnerList.Last().Key;
            }
            else
                return DateTime.MinValue;
        }

        public DateTime GetMinDate()
        {
            if (m_InnerList.Count > 0)
            {
                return m_InnerList.First().Key;
            }
            else
                return DateTime.MinValue;
        }

        public bool Test(int iIntervall, DateTime dt)
        {
            return Helper.CheckRegenbegin(dt, iIntervall);
            
        }

        public bool IsFilterd
        {
            get { return m_bFilterd; }
        }

        /// <summary>
        /// Counts the whole inner list and ignores the filter, unlike Count.
        /// </summary>
        public int UnfilterdCount
        {
            get { return m_InnerList.Count; }
        }

        private void CopyList(List<EvdaniaKeyValuePair<DateTime, Double?>> list)
        {

            // Clear entries and copy list in current list
            this.Clear();
            foreach (EvdaniaKeyValuePair<DateTime, Double?> item in list)
            {
                // base.Add puts entries only into the visible items and not again into the inner
                // list through the Add method below.
                base.Add(item);
            }

        }

        public void Refresh()
        {
            CopyList(GetList());
            m_bFilterd = false;
        }

        public bool CanAddNew(DateTime dtCurr, int iIntervall)
        {

           // True when no inner entry, filtered or not, has exactly this date.
           int count = m_InnerList.Where(n => n.Key == dtCurr).ToList().Count;
           if (count == 0)
               return true;
           else
               return false;
        }

        public void AddNew(DateTime dt, Double? dV)
        {
            EvdaniaKeyValuePair<DateTime, Double?> ikvp = new EvdaniaKeyValuePair<DateTime, double?>(dt, dV);

            // The new entry is inserted before the first entry with a later date, which keeps the
            // order; e.g. keys 10:00 and 10:10 with dt 10:05 give index 1. With no later entry, or
            // only equal ones, it goes to the end.
            List<EvdaniaKeyValuePair<DateTime, Double?>> EvdaniaKvpListAfter = m_InnerList.Where(n => n.Key > dt).ToList();

            if (EvdaniaKvpListAfter.Count > 0)
            {
                int index = m_InnerList.IndexOf(EvdaniaKvpListAfter[0]);
                m_InnerList.Insert(index, ikvp);
            }

            else
                m_InnerList.Add(ikvp);

            CopyList(GetList());
            OnFilterChanged();
            OnRangeChanged();

        }

        public void Add(EvdaniaKeyValuePair<DateTime, Double?> ikvp)
        {
            // Appends to both lists directly, with no rebuild and no ordering step.
            base.Add(ikvp);
            m_InnerList.Add(ikvp);
            this.OnFilterChanged();
            this.OnRangeChanged();
        }

        public void RemoveLast()
        {

            // The last inner value is removed and the visible items are rebuilt from the inner list.
            m_InnerList.RemoveAt(m_InnerList.Count - 1);
            CopyList(GetList());
            this.OnFilterChanged();
            this.OnRangeChanged();        
        }

        public void RemoveRange(List<int> list)
        {
            List<EvdaniaKeyValuePair<DateTime, Double?>>  InnerList = new List<EvdaniaKeyValuePair<DateTime, double?>>();
            bool RangeChain = false;

            // The indexes refer to the visible items; RangeChanged is raised only when index 0 or
            // the last inner index is included, as those may hold the first or last date.
            if(list.Contains(0) | list.Contains(m_InnerList.Count-1))
            {
                RangeChain = true;
            }

            //first add to list, cause while deleting the indexes would change
            foreach(int removeIndex in list)
            {
                InnerList.Add(this[removeIndex]);            
            }

            foreach (EvdaniaKeyValuePair<DateTime, Double?> ikvp in InnerList)
            { 
                // List.Remove drops the first matching entry in the inner list.
                m_InnerList.Remove(ikvp);
            }

            CopyList(GetList());
            OnFilterChanged();

            if(RangeChain)
                OnRangeChanged();
        }

        public void SetFilter(DateTime dtBegin, DateTime dtEnd)
        {
            m_bFilterd = true;

            m_dtBegin = dtBegin;
            m_dtEnde = dtEnd;
            // GetList already uses the new bounds here, because m_bFilterd was set above.
            List<EvdaniaKeyValuePair<DateTime, Double?>> listfilter = GetList();
            CopyList(listfilter);
            OnFilterChanged();
           
        }

        public void ClearFilter()
        {
            // Clearing the flag first makes GetList return the whole inner list.
            m_bFilterd = false;
            CopyList(GetList());
            OnFilterChanged();
        }
        
        public List<EvdaniaKeyValuePair<DateTime, Double?>> GetChartList()
        {

            List<EvdaniaKeyValuePair<DateTime, Double?>> list = new List<EvdaniaKeyValuePair<DateTime, double?>>();

            if (m_bFilterd)
            {
                if (m_iIntervall > 0)
                {
                    list = m_InnerList.Where(n => ((n.Key >= m_dtBegin) && (n.Key <= m_dtEnde))).ToList();
                }
                else
                {
                    list = m_InnerList.Where(n => ((n.Key >= m_dtBegin) && (n.Key <= m_dtEnde))).ToList();
                }

                // Short lists are padded so a chart shows at least 20 time steps.
                if (list.Count < 20)
                    FillWithDummyValues(list);

                return list;
            }

            else
            {
                // Copies the list so that padding does not touch the inner list.
                list = m_InnerList.Select(n =>n).ToList();

                if (list.Count < 20)
                    FillWithDummyValues(list);

                return list;
            }

        }
        
        private void FillWithDummyValues(List<EvdaniaKeyValuePair<DateTime, Double?>> list)
        {
            for(int i = 0; i< 20; i++)
            {
                DateTime dt = DateTime.MinValue;
             
                // The grid starts at the first visible date when the list is unfiltered or no
                // begin was set and items exist, else at m_dtBegin. E.g. a start of 10:00 with
                // interval 5 gives 10:00, 10:05, … 11:35, and interval 0 yields one date only.
                if ((!m_bFilterd || m_dtBegin == DateTime.MinValue) && this.Count>0)
                {
                    dt = this[0].Key.AddMinutes(i * m_iIntervall);
                }
                else
                    dt = m_dtBegin.AddMinutes(i * m_iIntervall);

                // Only steps with no existing entry get a zero value, so real values are never
                // replaced.
                EvdaniaKeyValuePair<DateTime, Double?> temp = list.Find(n => n.Key == dt);

                if (temp == null)
                {
                    list.Add(new EvdaniaKeyValuePair<DateTime, Double?>(dt,0));
                }
            }
            // Padding is appended at the end, so sorting restores date order.
            list.Sort(NiederschlagSorter);
        }

        /// <summary>
        /// Orders ascending by date; equal dates compare as 0.
        /// </summary>
        private static int NiederschlagSorter(EvdaniaKeyValuePair<DateTime, Double?> ikvp1, EvdaniaKeyValuePair<DateTime, Double?> ikvp2)
        {
            if (ikvp1.Key > ikvp2.Key)
            {
                return 1;
            }
            else if (ikvp1.Key < ikvp2.Key)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        private List<EvdaniaKeyValuePair<DateTime, Double?>> GetList()
        {
            if (m_bFilterd)
            {
                // Half-open range: the end date itself is left out.
                return m_InnerList.Where(n => n.Key >= m_dtBegin && n.Key < m_dtEnde).ToList();
            }
            else
            {
                // Returns the inner list itself, not a copy; CopyList only reads it.
                return m_InnerList;
            }        
        }

        #endregion

    }
}
