/*
 * A drop-down-list combo box that shows the names of a geodatabase domain, optionally led by a
 * "<null>" item and narrowed by a value filter or a name filter. Setting Domain rebuilds the items
 * through FillValues, which also records in m_indices where each shown domain entry landed in the
 * list. The SelectedDomain* properties translate between domain positions and combo positions
 * through that map. Callers therefore work with domain indices, names and values rather than item
 * positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common
{
  public class FOGDomainControl : ComboBox
  {
    /// <summary>
    /// Maps a position in the domain's name and value lists to the combo item that shows it. Key -1
    /// stands for the "&lt;null&gt;" item, and entries exist only for items actually shown.
    /// </summary>
    private readonly Dictionary<int, int> m_indices = new Dictionary<int, int>();
    private IList<string> m_names;
    private IList<object> m_values;
    private IDomain m_domain;
    private IContainer components;

    public FOGDomainControl()
    {
      InitializeComponent();

      this.DropDownStyle = ComboBoxStyle.DropDownList;
    }

    public FOGDomainControl(IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);

      InitializeComponent();

      this.DropDownStyle = ComboBoxStyle.DropDownList;
    }

    public void FillValues()
    {
      // The map and the items are both reset first so no stale index points at an old item. The
      // "<null>" item is added even when no domain is set.
      m_indices.Clear();

      Items.Clear();

      if (CanNullValue)
      {
        Items.Add("<null>");
        m_indices.Add(-1, Items.Count - 1);
      }

      try
      {
        if (Domain == null)
        {
          return;
        }

        m_names = GdbUtils.GetDomainNames(Domain);
        m_values = GdbUtils.GetDomainValues(Domain);

        if (m_names == null || m_values == null)
        {
          return;
        }

        // The value filter takes precedence over the name filter. With neither set, every domain
        // name is listed in domain order.
        if (DomainValuesFilter != null && DomainValuesFilter.Count > 0)
        {
          for (int i = 0; i < m_values.Count; i++)
          {
            foreach (object filterValue in DomainValuesFilter)
            {
              if (CommonUtils.AreObjectsEqual(m_values[i], filterValue))
              {
                // A matched value is shown only when names and values line up one to one, because
                // the displayed name is taken from the value's position.
                if (m_names.Count != m_values.Count)
                {
                  break;
                }

                Items.Add(m_names[i]);
                m_indices.Add(i, Items.Count - 1);
                break;
              }
            }
          }
        }
        else if (DomainNamesFilter != null && DomainNamesFilter.Count > 0)
        {
          for (int i = 0; i < m_names.Count; i++)
          {
            foreach (string filterName in DomainNamesFilter)
            {
              if (m_names[i].Equals(filterName, StringComparison.CurrentCultureIgnoreCase))
              {
                // The filter's own spelling is displayed, which can differ in case from the domain
                // name it matched.
                Items.Add(filterName);
                m_indices.Add(i, Items.Count - 1);
                break;
              }
            }
          }
        }
        else
        {
          for (int i = 0; i < m_names.Count; i++)
          {
            Items.Add(m_names[i]);
            m_indices.Add(i, Items.Count - 1);
          }
        }

        // Widens the drop-down, never narrows it, to fit the longest domain name. Scrollbar width
        // is added when there are more items than MaxDropDownItems, and names hidden by a filter
        // still count toward the width.
        int dw = DropDownWidth;
        using (Graphics graphics = CreateGraphics())
        {
          Font font = Font;
          int vertScrollWidth = Items.Count > MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;
          for (int j = 0; j < m_names.Count; j++)
          {
            int width = (int)(graphics.MeasureString(m_names[j], font).Width) + vertScrollWidth;
            if (width > dw)
            {
              dw = width;
            }
          }

          DropDownWidth = dw;
        }
      }
      catch (Exception)
      {
      }
    }

    public IDomain Domain
    {
      get
      {
        return m_domain;
      }
      set
      {
        m_domain = value;
        FillValues();
      }
    }

    public IList<string> DomainNamesFilter { get; set; }

    public IList<object> DomainValuesFilter { get; set; }

    /// <summary>
    /// Finds the domain position by scanning the map for the selected combo index. The
    /// "&lt;null&gt;" item gives -1, and with nothing selected base.SelectedIndex (-1) is returned.
    /// </summary>
    public int SelectedDomainIndex
    {
      get
      {
        // Show real index iso indices of controls items
        if (base.SelectedIndex >= 0)
        {
          foreach (var pair in m_indices)
          {
            if (pair.Value == base.SelectedIndex)
            {
              return pair.Key;
            }
          }
        }
        return base.SelectedIndex;
      }
      // An index not in the map selects the "<null>" item when allowed, otherwise it clears the
      // selection. For example, with CanNullValue set and domain index 5 filtered out, item 0 is
      // selected.
      set
      {
        if (m_indices.ContainsKey(value))
        {
          base.SelectedIndex = m_indices[value];
        }
        else
        {
          if (CanNullValue)
          {
            base.SelectedIndex = m_indices[-1];
          }
          else
          {
            base.SelectedIndex = -1;
          }
        }
      }
    }

    /// <summary>
    /// Yields null both for no selection and for the "&lt;null&gt;" item, because that item's
    /// domain index is -1.
    /// </summary>
    public string SelectedDomainName
    {
      get
      {
        if (m_names != null && base.SelectedIndex >= 0)
        {
          return SelectedDomainIndex >= 0 ? m_names[SelectedDomainIndex] : null;
        }
        
        return null;
      }
      set
      {
        if (m_names != null && value != null)
        {
          for (int i = 0; i < m_names.Count; i++)
          {
            // Names match case-sensitively and only among entries that are shown.
            if (m_names[i] == value && m_indices.ContainsKey(i))
            {
              base.SelectedIndex = m_indices[i];
              return;
            }
          }
        }

        // Item 0 is the "<null>" item only if CanNullValue was set at the last FillValues call.
        if (CanNullValue && Items.Count > 0)
        {
          base.SelectedIndex = 0;
        }
        else
        {
          base.SelectedIndex = -1;
        }
      }
    }

    public object SelectedDomainValue
    {
      get
      {
        if (m_values != null && base.SelectedIndex >= 0)
        {
          return SelectedDomainIndex >= 0 ? m_values[SelectedDomainIndex] : null;
        }
        
        return null;
      }
      set
      {
        try
        {
          if (m_values != null)
          {
            // DBNull, as read from a field, is treated like null and so selects the "<null>" item
            // or nothing.
            if (value == DBNull.Value)
            {
              value = null;
            }

            if (value != null && Items.Count > 0)
            {
              for (int i = 0; i < m_values.Count; i++)
              {
                if (CommonUtils.AreObjectsEqual(value, m_values[i]) && m_indices.ContainsKey(i))
                {
                  int newSelectedIndex = m_indices[i];
                  if (newSelectedIndex != base.SelectedIndex)
                  {
                    base.SelectedIndex = newSelectedIndex;
                  }
                  return;
                }
              }
            }
          }
          if (CanNullValue && Items.Count > 0)
          {
            base.SelectedIndex = 0;
          }
          else
          {
            base.SelectedIndex = -1;
          }
        }
        catch (Exception)
        {
          // Any failure while matching leaves nothing selected.
          base.SelectedIndex = -1;
        }
      }
    }

    public bool CanNullValue { get; set; }

    /// <summary>
    /// Passes through to MaxDropDownItems, which also decides whether FillValues adds scrollbar
    /// width.
    /// </summary>
    public int MaxViewNames
    {
      get
      {
        return MaxDropDownItems;
      }
      set
      {
        MaxDropDownItems = value;
      }
    }

    /// <summary>
    /// Built fresh on each read, and empty unless the names and values have equal counts.
    /// </summary>
    public IDictionary<object, string> ValuesAndNames
    {
      get
      {
        Dictionary<object, string> result = new Dictionary<object, string>();

        if (m_values != null && m_names != null && m_values.Count == m_names.Count)
        {
          for (int i = 0; i < m_values.Count; i++)
          {
            result.Add(m_values[i], m_names[i]);
          }
        }

        return result;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.ResumeLayout(false);
    }
  }
}
