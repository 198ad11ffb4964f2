/*
 * Keeps a time series as two parallel lists, one time in seconds and one array of values per row,
 * with the same index addressing both. The smallest and largest times are updated on each insert
 * and time change. They are rescanned only when a removed or overwritten time was one of those
 * borders. Times are shown as text through the supplied converter, and changing the column count
 * later resizes every stored row.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
  internal class FOGTable4TimeSeries : IFOGTable4TimeSeries
  {
    private int m_dataColumnCount;

    public FOGTable4TimeSeries(IFogTimeInfoConverter converter) : this(converter, 1) {}

    /// <summary>
    /// Field initializers run before any constructor body, so the DataColumnCount setter called
    /// from the constructor finds an empty list.
    /// </summary>
    private List<double[]> m_values = new List<double[]>();
    private List<double> m_timeInSeconds = new List<double>();
    /// <summary>
    /// The borders start inverted so the first Add sets both. An empty or cleared table reports
    /// MinValue as MaxTime and MaxValue as MinTime.
    /// </summary>
    private double m_maxTime = double.MinValue;
    private double m_minTime = double.MaxValue;

    public FOGTable4TimeSeries(IFogTimeInfoConverter converter, int amountOfDataColumns)
    {
      DataColumnCount = amountOfDataColumns;
      Converter = converter;
    }

    public int DataColumnCount
    {
      get
      {
        return m_dataColumnCount;
      }
      set
      {
        m_dataColumnCount = value;
        // Existing rows are truncated or zero-padded to the new count. For example, the row [1, 2,
        // 3] becomes [1, 2] for 2 columns and [1, 2, 3, 0, 0] for 5.
        for (int rowIndex = 0; rowIndex < m_values.Count; rowIndex++)
        {
          SetData(rowIndex, AdjustArrayLengthToRequired(m_values[rowIndex], m_dataColumnCount));
        }
      }
    }

    /// <summary>
    /// The array is stored as given, without checking its length against DataColumnCount. The
    /// return value is the new row's index.
    /// </summary>
    public int Add(double timeInSeconds, double[] values)
    {
      m_timeInSeconds.Add(timeInSeconds);
      m_values.Add(values);
      m_maxTime = Math.Max(m_maxTime, timeInSeconds);
      m_minTime = Math.Min(m_minTime, timeInSeconds);
      return m_timeInSeconds.Count - 1;
    }

    public int Add(double timeInSeconds, double value)
    {
      return Add(timeInSeconds, new[] {value});
    }

    public int RowCount
    {
      get { return m_timeInSeconds.Count;}
    }

    public double[] GetData(int rowIndex)
    {
      return m_values[rowIndex];
    }

    /// <summary>
    /// Slot 0 holds the time and slots 1 onward hold the values. If a row is shorter than
    /// DataColumnCount, the remaining slots stay null here and 0 in the seconds variant.
    /// </summary>
    public object[] GetTimeAsStringAndData(int rowIndex)
    {
      var data = new object[DataColumnCount + 1];
      var values = GetData(rowIndex);
      data[0] = GetTime(rowIndex);
      for (int i = 0; i < values.Length; i++)
      {
        data[i + 1] = values[i];
      }
      return data;
    }
    public double[] GetTimeInSecondsAndData(int rowIndex)
    {
      var data = new double[DataColumnCount + 1];
      var values = GetData(rowIndex);
      data[0] = GetTimeInSeconds(rowIndex);
      for (int i = 0; i < values.Length; i++)
      {
        data[i + 1] = values[i];
      }
      return data;
    }

    public double GetData(int rowIndex, int columnIndex)
    {
      return m_values[rowIndex][columnIndex];
    }

    public string GetTime(int rowIndex)
    {
      return Converter.GetTimeAsStringFromSeconds(GetTimeInSeconds(rowIndex));
    }

    public double GetTimeInSeconds(int rowIndex)
    {
      return m_timeInSeconds[rowIndex];
    }

    /// <summary>
    /// Indexes outside 0..RowCount-1 are ignored without an error.
    /// </summary>
    public void SetData(int rowIndex, double[] data)
    {
      if (rowIndex < RowCount && rowIndex >= 0)
        m_values[rowIndex] = data;
    }

    public void SetData(int rowIndex, int dataColumnIndex, double value)
    {
      if (rowIndex < RowCount && rowIndex >= 0)
        m_values[rowIndex][dataColumnIndex] = value;
    }

    public void SetTime(int rowIndex, double timeInSeconds)
    {
      // Example: with times 1, 5, 9, setting row 2 to 4 rescans because the old 9 was the max. The
      // rescan gives 5, merging 4 keeps the max at 5, and the min stays 1.
      if (rowIndex < RowCount && rowIndex >= 0 && m_timeInSeconds[rowIndex] != timeInSeconds)
      {
        double oldValue = m_timeInSeconds[rowIndex];
        m_timeInSeconds[rowIndex] = timeInSeconds;
        OptionalBorderRefresh(oldValue);
        m_maxTime = Math.Max(m_maxTime, timeInSeconds);
        m_minTime = Math.Min(m_minTime, timeInSeconds);
      }
    }

    /// <summary>
    /// Only the data arrays are swapped. The time list is untouched, so the values move to the
    /// neighbouring timestamp.
    /// </summary>
    public bool MoveUp(int rowIndex)
    {
      bool result = false;
      if (rowIndex > 0 && rowIndex <= (RowCount - 1))
      {
        var oldValues = GetData(rowIndex - 1);
        SetData(rowIndex - 1, GetData(rowIndex));
        SetData(rowIndex, oldValues);
        IsUpdated = true;
        result = true;
      }
      return result;
    }

    public bool MoveDown(int rowIndex)
    {
      bool result = false;
      if (rowIndex < (RowCount - 1) && rowIndex >= 0)
      {
        var oldValues = GetData(rowIndex + 1);
        SetData(rowIndex + 1, GetData(rowIndex));
        SetData(rowIndex, oldValues);
        IsUpdated = true;
        result = true;
      }
      return result;
    }

    /// <summary>
    /// An invalid index makes the first list read throw before anything changes, and the catch
    /// turns that into false. Reading the time first lets the border check decide whether a rescan
    /// is needed.
    /// </summary>
    public bool Delete(int rowIndex)
    {
      bool result = false;
      try
      {
        double lastTime = m_timeInSeconds[rowIndex];
        m_values.RemoveAt(rowIndex);
        m_timeInSeconds.RemoveAt(rowIndex);
        OptionalBorderRefresh(lastTime);
        IsUpdated = true;
        result = true;
      }
      catch (Exception) {}    
      return result;
    }

    public IFogTimeInfoConverter Converter { get; private set; }

    public bool IsEmpty
    {
      get { return RowCount <= 0; }
    }

    public void Clear()
    {
      m_values.Clear();
      m_timeInSeconds.Clear();
      m_maxTime = double.MinValue;
      m_minTime = double.MaxValue;
      IsUpdated = true;
    }

    /// <summary>
    /// Set by MoveUp, MoveDown, Delete and Clear. Add, SetData and SetTime leave it unchanged, and
    /// nothing here resets it.
    /// </summary>
    public bool IsUpdated { get; set; }

    public double MaxTime
    {
      get { return m_maxTime; }
    }

    public double MinTime
    {
      get { return m_minTime; }
    }

    private void RefreshMaxTime()
    {
      m_maxTime = double.MinValue;
      for (int i = 0; i < m_timeInSeconds.Count; i++)
      {
        m_maxTime = Math.Max(m_maxTime, m_timeInSeconds[i]);
      }
    }

    private void RefreshMinTime()
    {
      m_minTime = double.MaxValue;
      for (int i = 0; i < m_timeInSeconds.Count; i++)
      {
        m_minTime = Math.Min(m_minTime, m_timeInSeconds[i]);
      }
    }

    private void OptionalBorderRefresh(double oldValue)
    {
      if (oldValue == m_maxTime)
      {
        RefreshMaxTime();
      }
      if (oldValue == m_minTime)
      {
        RefreshMinTime();
      }
    }

    /// <summary>
    /// Returns the same array when its length already fits. Returns null when the input is null or
    /// anything throws. Otherwise returns a new array of the required length.
    /// </summary>
    private double[] AdjustArrayLengthToRequired(double[] inputValues, int requiredLength)
    {
      try
      {
        if (inputValues != null && inputValues.Length != requiredLength)
        {
          int currentColumnCount = inputValues.GetLength(0);
          int minLength = Math.Min(currentColumnCount, requiredLength);

          var result = new double[requiredLength];
          for (int i = 0; i < minLength; i++)
          {
            result[i] = inputValues[i];
          }
          for (int i = minLength; i < requiredLength; i++)
          {
            result[i] = 0;
          }
          return result;
        }
        return inputValues;
      }
      catch {}
      return null;
    }
  }
}
