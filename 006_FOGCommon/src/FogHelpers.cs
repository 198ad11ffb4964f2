namespace FOG.Common
{
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using FOG.Interfaces;

/// <summary>
/// A dictionary of named lists that keeps the names in the order they were added.
/// </summary>
public sealed class FOGNamedListsDictionary<T>
{
    /// <summary>
    /// A name to list reference.
    /// </summary>
    private readonly Dictionary<string, List<T>> m_containedItems =
        new Dictionary<string, List<T>>();

    /// <summary>
    /// List of contained list names.
    /// </summary>
    private readonly List<string> m_itemNames = new List<string>();

    /// <summary>
    /// Adds an item to the list with the given title, creating the list if needed.
    /// </summary>
    /// <param name="title">The title of item.</param>
    /// <param name="item">The instance of the item.</param>
    public void AddItem(string title, T item)
    {
        List<T> list = null;
        // A missing title creates a new, empty list and records its name, so the insertion order
        // follows the first use.
        if (!m_containedItems.TryGetValue(title, out list))
        {
            //// No matching list was found, create one and add it to the
            //// link.
            list = this.AddNewList(title, new T[0]);
        }

        list.Add(item);
    }

    /// <summary>
    /// Adds a new list to the dictionary. Intentionally doesn't merge the items 
    /// with the existing ones!
    /// </summary>
    /// <param name="title"></param>
    /// <param name="list"></param>
    public List<T> AddNewList(String title, params T[] list)
    {
        // A duplicate title is added to the names list before Dictionary.Add throws, leaving the
        // two collections out of step.
        m_itemNames.Add(title);
        // A null params array, as in AddNewList(title, null), gives an empty list.
        List<T> newList = list != null ? new List<T>(list) : new List<T>();
        m_containedItems.Add(title, newList);
        return newList;
    }

    /// <summary>
    /// Gets the count of sub dictionaries.
    /// </summary>
    public int Count
    {
        get { return m_itemNames.Count; }
    }

    /// <summary>
    /// Gets the sub dictionaries by name.
    /// </summary>
    /// <param name="name">The name of the sub dictionary.</param>
    /// <returns>The content of the specified sub dictionary.</returns>
    public IList<T> this[string name]
    {
        // Reading an unknown name creates and registers an empty list, so this indexer changes
        // Count and Names; use ContainsName to test.
        get
        {
            List<T> childItems;
            if (!m_containedItems.TryGetValue(name, out childItems))
            {
                //// No child was found, create one and add it to the
                //// dictionary's sublists collection.
                childItems = this.AddNewList(name, new T[0]);
            }
            return childItems;
        }
    }

    /// <summary>
    /// Checks if a give name is contained by the dictionary.
    /// </summary>
    /// <param name="name">The specified name to check it's existance.</param>
    /// <returns></returns>
    public bool ContainsName(string name)
    {
        return m_containedItems.ContainsKey(name);
    }

    /// <summary>
    /// Gets the names of the sublists.
    /// </summary>
    public IList<string> Names
    {
        get
        {
            // The live internal list is returned, so callers can change the stored order.
            return m_itemNames;
        }
    }
}

/// <summary>
/// A progress dialog class that doesn't need closing.
/// </summary>
public class ExistanceInvariantProgressDialog
{
    /// <summary>
    /// The progress bar.
    /// </summary>
    private FOGProgressDialogManager m_progressDlg;

    /// <summary>
    /// Initializes the progressor.
    /// </summary>
    /// <param name="maxRange"></param>
    /// <param name="handle"></param>
    /// <param name="message"></param>
    public void InitializeProgressor(int maxRange, int handle, string message)
    {
        // An existing dialog is reused and only reset, so the handle passed on later calls is
        // ignored.
        if (m_progressDlg != null)
        {
            m_progressDlg.ResetPosition();
            m_progressDlg.Message = message;
        }
        else
        {
            m_progressDlg = new FOGProgressDialogManager();
            m_progressDlg.Init(handle, message);
        }

        m_progressDlg.MaxRange = maxRange;
    }

    /// <summary>
    /// Removes the bounds for the progress dialog.
    /// </summary>
    public void NullifyProgressor()
    {
        // Drops the dialog without closing it; the next initialization creates a new one.
        m_progressDlg = null;
    }

    /// <summary>
    /// Hides the progressor.
    /// </summary>
    public void HideProgressor()
    {
        if (m_progressDlg != null)
            m_progressDlg.Close();
    }

    /// <summary>
    /// Advances the count of the progressor.
    /// </summary>
    public void StepProgressor()
    {
        if (m_progressDlg != null)
            m_progressDlg.Step();
    }

    /// <summary>
    /// Checks if progress has been canceled.
    /// </summary>
    public void ValidateContinued()
    {
        if (m_progressDlg != null)
            m_progressDlg.ValidateContinued();
    }

    /// <summary>
    /// Sets the message of the dialog.
    /// </summary>
    /// <param name="message">The message for the dialog.</param>
    public void SetProgressorMessage(string message)
    {
        if (m_progressDlg != null && message != null)
            m_progressDlg.Message = message;
    }

    /// <summary>
    /// Sets the description/message of the dialog.
    /// </summary>
    /// <param name="description">The description for the dialog.</param>
    /// <returns>true if successful</returns>
    public bool SetProgressorDescription(string description)
    {
        // The description is set only when the progressor supports IProgressDialog2; otherwise
        // false is returned.
        if (m_progressDlg != null && description != null
            && m_progressDlg.CancelTracker.Progressor is ESRI.ArcGIS.Framework.IProgressDialog2)
        {
            ESRI.ArcGIS.Framework.IProgressDialog2 progressor =
                m_progressDlg.CancelTracker.Progressor as ESRI.ArcGIS.Framework.IProgressDialog2;
            progressor.Description = description;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the current FOG progress dialog. This can be a dummy if the progress has 
    /// not been initialized.
    /// </summary>
    public IFOGProgressDialogManager ProgressDialogManager
    {
        get
        {
            if (m_progressDlg != null)
                return this.m_progressDlg;
            else
                return new DummyProgressDialog();
        }
    }
}
}
