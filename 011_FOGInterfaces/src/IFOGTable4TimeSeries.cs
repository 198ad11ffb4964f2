/*
 * Declares a table of rows, each holding a time in seconds and DataColumnCount double values. Rows
 * can be appended, read as data only, as time plus data or with time as a string, edited, moved up
 * or down, and deleted. A time converter, the minimum and maximum time, and a settable IsUpdated
 * flag accompany the table.
 */
using System;

namespace FOG.Interfaces
{
    public interface IFOGTable4TimeSeries
    {
        int DataColumnCount { get; set; }
        int Add(double timeInSeconds, double[] values);
        int Add(double timeInSeconds, double value);

        int RowCount { get; }
        double[] GetData(int rowIndex);
        object[] GetTimeAsStringAndData(int rowIndex);

        double[] GetTimeInSecondsAndData(int rowIndex);

        double GetData(int rowIndex, int columnIndex);
        string GetTime(int rowIndex);
        double GetTimeInSeconds(int rowIndex);

        void SetData(int rowIndex, double [] data);
        void SetData(int rowIndex, int dataColumnIndex, double value);

        void SetTime(int rowIndex, double timeInSeconds);

        bool MoveUp(int rowIndex);
        bool MoveDown(int rowIndex);
        bool Delete(int rowIndex);

        bool IsUpdated { get; set; }
        bool IsEmpty { get; }

        void Clear();

        IFogTimeInfoConverter Converter { get; }

        double MaxTime { get; }
        double MinTime { get; }
    }
}
