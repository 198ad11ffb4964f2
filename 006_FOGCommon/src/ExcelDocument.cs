namespace FOG.Common
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using FOG.Interfaces;

public class ExcelDocument : IDisposable, IEnumerable<ExcelWorksheet>
{
    /// <summary>
    /// The first Excel row index.
    /// </summary>
    public const int FIRST_EXCEL_WORKSHEET_INDEX = 1;

    #region Data Members

    private Excel.Application m_excelApplication;
    private Excel.Workbook m_workbook;
    private Dictionary<string, ExcelWorksheet> m_worksheets = new Dictionary<string, ExcelWorksheet>();
    private List<ExcelWorksheet> m_orderedWorksheets = new List<ExcelWorksheet>();

    #endregion Data Members

    #region Constructors

    public ExcelDocument()
    {
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the layout for worksheets.
    /// </summary>
    private ExcelWorksheetLayout Layout { get; set; }

    #endregion Properties

    #region Interface implementations

    #region Public methods

    /// <summary>
    /// Opens a workbook from the specified path.
    /// </summary>
    /// <param name="filePath">The path within the file system where the workbook
    /// resides.</param>
    /// <param name="layout">The layout for the worksheets.</param>
    public void OpenWorkbook(string filePath, ExcelWorksheetLayout layout)
    {
        if (m_excelApplication == null)
            m_excelApplication = new Excel.ApplicationClass();

        // The layout is applied only when worksheets are wrapped, which happens lazily on first
        // access.
        Layout = layout;
        DisposeWorksheetCollection();

        // Opens the workbook writable (read-only is false); the tab delimiter and other arguments
        // are positional Open parameters.
        m_workbook = m_excelApplication.Workbooks.Open(filePath, 0, false, 5, "", "", true,
            Excel.XlPlatform.xlWindows, "\t", true, false, 0, true, 1, 0);
    }

    /// <summary>
    /// Opens a workbook from the specified path. Uses the default worksheet layout.
    /// </summary>
    /// <param name="filePath">The path within the file system where the workbook
    /// resides.</param>
    public void OpenWorkbook(string filePath)
    {
        this.OpenWorkbook(filePath, new ExcelWorksheetLayout());
    }

    /// <summary>
    /// Saves the workbook to its current location.
    /// </summary>
    public void SaveWorkbook()
    {
        // Save failures are passed on to the caller.
        try
        {
            if (m_workbook != null)
                m_workbook.Save();
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Closes the current workbook.
    /// </summary>
    public void CloseWorkbook()
    {
        // Worksheet wrappers built for this workbook are not cleared here and still point to its
        // sheets.
        this.DisposeWorkbook(m_workbook);
    }

    /// <summary>
    /// Gets the application connected to this workbook.
    /// </summary>
    public Excel.Application Application
    {
        get { return m_excelApplication; }
    }

    /// <summary>
    /// Gets the current workbook.
    /// </summary>
    public Excel.Workbook Workbook
    {
        get { return m_workbook; }
    }

    /// <summary>
    /// Gets the worksheet in the current workbook.
    /// </summary>
    public ExcelWorksheet GetWorksheet(string name)
    {
        // Wrappers are built lazily; an empty workbook is rescanned on every call because the
        // count stays 0.
        if (m_worksheets.Count == 0)
            InitWorksheets();

        // Throws KeyNotFoundException for an unknown sheet name.
        return m_worksheets[name];
    }

    /// <summary>
    /// Gets the worksheet in the current workbook.
    /// </summary>
    /// <returns></returns>
    public ExcelWorksheet GetWorksheet(int index)
    {
        // The index is one-based as in Excel; a wrapper is still found even after the sheet is
        // renamed through it, because the map is rekeyed.
        return this.GetWorksheet(((Excel.Worksheet)m_workbook.Worksheets[index]).Name);
    }

    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Initializes the worksheet objects.
    /// </summary>
    private void InitWorksheets()
    {
        // Old wrappers are detached and cleared first so that a rebuild never adds duplicate
        // names.
        DisposeWorksheetCollection();
        for (int i = 1; i <= m_workbook.Worksheets.Count; i++)
        {
            Excel.Worksheet sheet = (Excel.Worksheet)m_workbook.Worksheets[i];

            ExcelWorksheet sheetWrapper = new ExcelWorksheet(sheet, Layout);
            sheetWrapper.WorksheetRenamed += new OnWorksheetRenamed(this.OnWorksheetRenamed);

            m_worksheets.Add(sheet.Name, sheetWrapper);
            m_orderedWorksheets.Add(sheetWrapper);
        }
    }

    private void OnWorksheetRenamed(string oldName, string newName)
    {
        // The wrapper already holds the new name here, so it is re-keyed under worksheet.Name
        // rather than under the old key.
        ExcelWorksheet worksheet = m_worksheets[oldName];

        m_worksheets.Remove(oldName);
        m_worksheets[worksheet.Name] = worksheet;
    }

    #endregion Private methods

    #region IDisposable Members

    /// <summary>
    /// Disposes all resources hold by this worksheet.
    /// </summary>
    public void Dispose()
    {
        // An instance that never opened a workbook has nothing to release.
        if (m_excelApplication == null)
            return;

        try
        {
            // Order matters: wrappers drop their sheet references before the workbook closes, and
            // the workbook closes before Excel quits.
            this.DisposeWorksheetCollection();
            this.DisposeWorkbook(m_workbook);

            if (m_excelApplication != null)
            {
                object missingValue = Missing.Value;
                if (m_excelApplication.ActiveWorkbook != null)
                    m_excelApplication.ActiveWorkbook.Close(false, missingValue, missingValue);
                m_excelApplication.Quit();
            }

            // Releasing the COM reference lets the Excel process exit; every failure during
            // shutdown is ignored.
            Marshal.ReleaseComObject(m_excelApplication);
        }
        catch
        {
        }

        m_excelApplication = null;
    }

    /// <summary>
    /// Dispose all worksheets in the current worksheet collection.
    /// </summary>
    private void DisposeWorksheetCollection()
    {
        foreach (ExcelWorksheet worksheet in m_worksheets.Values)
        {
            worksheet.WorksheetRenamed -= new OnWorksheetRenamed(this.OnWorksheetRenamed);
            worksheet.Dispose();
        }

        m_worksheets.Clear();
        m_orderedWorksheets.Clear();
    }

    /// <summary>
    /// Closes a given workbook.
    /// </summary>
    /// <param name="workbook">The current workbook to close.</param>
    public void DisposeWorkbook(Excel.Workbook workbook)
    {
        try
        {
            if (workbook != null)
            {
                object missingValue = Missing.Value;
                // Closes without saving, so unsaved changes are discarded.
                workbook.Close(false, missingValue, missingValue);

                Marshal.ReleaseComObject(workbook);
            }
        }
        catch
        {
        }

        // Only the parameter is cleared; the field m_workbook keeps its value.
        workbook = null;
    }

    #endregion IDisposable Members

    #region IEnumerable<ExcelWorksheet> Members

    public IEnumerator<ExcelWorksheet> GetEnumerator()
    {
        if (m_worksheets.Count == 0)
            InitWorksheets();

        // Enumerates in workbook order, which the name dictionary does not preserve.
        return m_orderedWorksheets.GetEnumerator();
    }

    #endregion IEnumerable<ExcelWorksheet> Members

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    #endregion IEnumerable Members

    #endregion Interface implementations
}
}
