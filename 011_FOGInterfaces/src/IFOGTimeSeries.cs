/*
 * Declares one time series held as an OID, string ID and GUID, a short type code and a table of
 * time and value rows in seconds. Besides row-level reads and writes, it works on whole days:
 * finding the first row of a day, appending, copying, assigning one value to all rows, and
 * deleting. Rows travel as text between indexes, LoadFrom and SaveTo use files, and IsRowAdded,
 * IsUpdated and IsDeleted are settable state flags.
 */
using System;
using System.Linq;
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
    public interface IFOGTimeSeries
    {
        int OID { get; set; }
        string ID { get; set; }
        string GUID { get; set; }

        short Type { get; set; }

        IFOGSpecificObjectType TypeObject { get; }

        string Description { get; set; }

        IFOGTable4TimeSeries Table { get; set; }
        IFOGSetOfTabData2D SetOfTabData2D { get; }

        IFOGSetOfTabData2D GetEmptySetOfTabData2D();

        IFogTimeInfoConverter Converter { get; }

        double TimeStep { get; set; }       // in seconds - parameter for the input dialog
        double TimeDuration { get; set; }   // in seconds - parameter for the input dialog

        IFOGLineSetting LineSetting { get; set; }

        bool IsRowAdded { get; set; }
        bool IsUpdated { get; set; }
        bool IsDeleted { get; set; }

        bool IsEmpty { get; }
        int Count { get; }

        bool IsTimeLineOrdered();

        int GetDay(int rowIndex);
        int GetFirstIndexOfDay(int dayIndex);
        double GetTimeInSeconds(int rowIndex);
        double GetDataValue(int rowIndex);

        bool SetTimeAsString(int rowIndex, string timeAsString);
        bool SetTime(int rowIndex, double timeInSeconds);
        bool SetDataValue(int rowIndex, double dataValue);

        bool Add();
        bool Add(double timeInSeconds, double dataValue);
        bool Add(double dataValue);
        bool AddDay();

        bool CopyDay(int dayIndex);
        /// <summary>
        /// Unlike CopyDay, this overload takes an explicit start time and time step for the copied
        /// rows.
        /// </summary>
        bool CopyDayFrom(int dayIndex, double startTime, double timeStep);
        bool AssignValueToDay(int dayIndex, double dataValue);

        bool DeleteRow(int number);
        bool DeleteDay(int dayIndex);

        bool Clear();

        bool LoadFrom(string nameFile);
        bool SaveTo(string nameFile);

        /// <summary>
        /// Copy returns a string for a from and to range, and PasteTo and ReplaceTo take such a
        /// string back as content at a starting index.
        /// </summary>
        string Copy(int from, int to);
        bool PasteTo(int from, string content);
        bool ReplaceTo(int from, string content);
    }
}
