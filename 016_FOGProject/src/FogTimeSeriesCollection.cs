/*
 * Keeps a project's time series in memory, keyed by OID, and keeps them in step with the time
 * series feature class of the geodatabase. Load reads every stored feature and turns the X/Y pairs
 * of its multipoint shape into table rows. After that, edits only set the IsRowAdded, IsUpdated or
 * IsDeleted flags on the in-memory items. Save replays those flags as delete, update and insert
 * passes, collects ID deletions and renames in a ForeignReferencesUpdater, pushes them to
 * referring records and raises Changed. New items get a random temporary OID and a prefix-numbered
 * ID that is unused both in memory and in the stored rows, while subclasses supply the concrete
 * series objects.
 */
using System;
using System.Collections.Generic;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;

// FOG
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Project;
using FOG.Project.Structure;
using Fog.Application;


namespace FOG.Project
{
  /// <summary>
  /// Colleciton of all time series that belongs to the project
  /// </summary>
  public abstract class FogTimeSeriesCollection : IFOGTimeSeriesSet, IFOGSpecificObjectTypedCollection<IFOGTimeSeries>
  {
    #region Fields

    /// <summary>
    /// Source of the structure for every database access. When it is null, Load returns false and
    /// Delete, Insert and CreateGeometry do nothing.
    /// </summary>
    protected ICalveNia m_project;
    protected IFOGSpecificObjectType m_typeObject;
    /// <summary>
    /// Holds all series, including those flagged deleted, keyed by OID. Loaded rows use the feature
    /// OID, and added ones use a random temporary key until Insert re-keys them under the OID the
    /// database assigns.
    /// </summary>
    protected Dictionary<int, IFOGTimeSeries> m_objects;

    // modification of duration and time step of all patterns
    protected double m_simulationDuration;
    /// <summary>
    /// Both values start at 0. Besides the setters, a subclass override of
    /// GetSimulationTimeParameter can fill them, and the getters call it on every read.
    /// </summary>
    protected double m_simulationTimeStep;

    // container of generated free names
    private IList<string> m_generatedNames;

    // manages external pattern id name in time series element from this structure
    private ForeignReferencesUpdater<string> m_refUpdater;

    #endregion


    #region IFOGSpecificObjectTypedCollection<IFOGTimeSeries> Members

    /// <summary>
    /// Raised without arguments by OnTimeSeriesCollectionChanged, after a Save in which at least
    /// one delete, update or insert pass ran without throwing.
    /// </summary>
    public event SpecificObjectChanged Changed;

    #endregion


    #region Constructors

    /// <summary>
    /// Starts empty, so series appear only after Load or Add. The base type object supplies the
    /// Default used by Add() and the fallback type for stored rows with a null type.
    /// </summary>
    protected FogTimeSeriesCollection(ICalveNia project)
    {
      m_project = project;
      m_typeObject = new FOGBaseSpecificObjectType();
      m_objects = new Dictionary<int, IFOGTimeSeries>();
    }

    #endregion


    #region interface IFOGTimeSeriesSet Members

    /// <summary>
    /// Returns the OID of the first non-deleted series of that type, in dictionary enumeration
    /// order, or -1 when there is none.
    /// </summary>
    public int FindFirstOIDByType(short type)
    {
      foreach (IFOGTimeSeries ts in GetItems(type))
        return ts.OID;

      return -1;
    }

    public double TimeStepSimulation
    {
      // GetSimulationTimeParameter runs before every read, so a subclass can fill the field
      // lazily. The base version does nothing, and the stored value is returned.
      get
      {
        // set default time parameters from structure for first loaded optimization
        GetSimulationTimeParameter();

        return m_simulationTimeStep;
      }
      // Negative values are clamped to 0. The pattern pass runs only on a real change, so setting
      // the current value again does nothing.
      set
      {
        // set internal time units
        if (value < 0.0d)
          value = 0.0d;

        // set and reduce editable time serieses
        if (m_simulationTimeStep != value)
        {
          m_simulationTimeStep = value;

          // Only non-deleted series edited as Generator and implementing the interval interface
          // receive the new step through ReduceStepPattern. All other series keep their own step.
          foreach (IFOGTimeSeries item in GetItems())
            if (item.TypeObject.TypeOfEditing == tsEditingType.Generator && item is IFOGIntervalTimeSeries)
              ((IFOGIntervalTimeSeries)item).ReduceStepPattern(value);
        }
      }
    }

    public double TimeDurationSimulation
    {
      get
      {
        // set default time parameters from structure for first loaded optimization
        GetSimulationTimeParameter();

        return m_simulationDuration;
      }
      // Follows the same rules as the step setter: setting -5 stores 0, and only Generator
      // interval series get ReduceDurationPattern.
      set
      {
        // set internal time units
        if (value < 0.0d)
          value = 0.0d;

        // set and reduce editable time serieses
        if (m_simulationDuration != value)
        {
          m_simulationDuration = value;

          foreach (IFOGTimeSeries item in GetItems())
            if (item.TypeObject.TypeOfEditing == tsEditingType.Generator && item is IFOGIntervalTimeSeries)
              ((IFOGIntervalTimeSeries)item).ReduceDurationPattern(value);
        }
      }
    }

    /// <summary>
    /// Copies the list into a new array in list order. A null list yields null, not an empty array.
    /// </summary>
    public virtual IFOGTimeSeries[] GetSpecialTimeSeries(IList<IFOGTimeSeries> seriesList)
    {
      if (seriesList != null)
      {
        IFOGTimeSeries[] arr = new IFOGTimeSeries[seriesList.Count];

        seriesList.CopyTo(arr, 0);

        return arr;
      }

      return null;
    }

    /// <summary>
    /// The base collection builds nothing and returns null whatever the inputs and mode.
    /// </summary>
    public virtual IFOGTimeSeries Generate(
      IFOGTimeSeries originSeries,
      IFOGTimeSeries calibratingSeries,
      fogTimeSeriesGeneratingMode mode)
    {
      return null;
    }

    public virtual void StoreTimeSerie(IFOGTimeSeries timeSerie)
    {
      // not implemented here, used in time series sets undependent from project
    }

    public IFOGSetOfTabData2D GetEmptySetOfTabData2D()
    {
      return new FOGSetOfTabData2D();
    }
    #endregion


    #region interface IFOGSpecificObjectSet Members

    /// <summary>
    /// Builds a series through the subclass factory and gives it a fresh GUID, a random OID not yet
    /// used as a key, a free generated ID and the current simulation step. It then registers the
    /// series through Add(IFOGTimeSeries), which flags it as added. Reading TimeStepSimulation here
    /// also runs GetSimulationTimeParameter.
    /// </summary>
    public int Add(short type)
    {
      IFOGTimeSeries ts = this.CreateTimeSeries();

      ts.GUID = CommonUtils.CreateGUID();
      ts.OID = this.GetNewRandomNumber();
      ts.ID = this.GenerateTimeSeriesID(type);
      ts.TimeStep = this.TimeStepSimulation;
      ts.Type = type;

      return this.Add(ts);
    }

    /// <summary>
    /// A series that was added and then deleted before saving counts for neither IsAdd nor
    /// IsUpdate, but it does count for IsDelete.
    /// </summary>
    public bool IsAdd
    {
      get
      {
        foreach (IFOGTimeSeries timeSeries in m_objects.Values)
          if (timeSeries.IsRowAdded && !timeSeries.IsDeleted)
            return true;

        return false;
      }
    }

    /// <summary>
    /// Added rows are excluded because Insert writes them whole, so this flag covers only rows that
    /// already exist in the database.
    /// </summary>
    public bool IsUpdate
    {
      get
      {
        foreach (IFOGTimeSeries timeSeries in m_objects.Values)
          if (timeSeries.IsUpdated && !timeSeries.IsDeleted && !timeSeries.IsRowAdded)
            return true;

        return false;
      }
    }

    public bool IsDelete
    {
      get
      {
        foreach (IFOGTimeSeries timeSeries in m_objects.Values)
          if (timeSeries.IsDeleted)
            return true;

        return false;
      }
    }

    /// <summary>
    /// Save tests the three flags separately. This combined form is true whenever at least one of
    /// the three passes would run.
    /// </summary>
    public bool IsExistChanges
    {
      get { return IsAdd || IsUpdate || IsDelete; }
    }

    /// <summary>
    /// Includes items flagged deleted until Save removes them from m_objects, so it can exceed the
    /// number of items GetItems yields.
    /// </summary>
    public int Count
    {
      get { return m_objects.Count; }
    }

    /// <summary>
    /// Lazily skips deleted items. Calling Add or Load inside a foreach over this changes the
    /// dictionary and makes the enumeration throw, while Delete only sets a flag and does not.
    /// </summary>
    public IEnumerable<IFOGTimeSeries> GetItems()
    {
      foreach (IFOGTimeSeries timeSeries in m_objects.Values)
        if (!timeSeries.IsDeleted)
          yield return timeSeries;
    }

    public IEnumerable<IFOGTimeSeries> GetItems(short type)
    {
      foreach (IFOGTimeSeries timeSeries in m_objects.Values)
        if (!timeSeries.IsDeleted && timeSeries.Type == type)
          yield return timeSeries;
    }

    /// <summary>
    /// Maps OID to the ToString text of each non-deleted series. OIDs are dictionary keys, so no
    /// entry is overwritten.
    /// </summary>
    public IDictionary<int, string> GetListNames()
    {
      Dictionary<int, string> list = new Dictionary<int, string>();

      foreach (IFOGTimeSeries timeSeries in GetItems())
        list[timeSeries.OID] = timeSeries.ToString();

      return list;
    }

    /// <summary>
    /// Reads IDs from the stored rows, not from memory. Series added but not yet saved are
    /// therefore absent, and ones deleted but not yet saved are still present. Matching ignores
    /// case, so 'ts001' and 'TS001' count once, and null or empty IDs are skipped. Throws when the
    /// project, the element or the ID field is missing.
    /// </summary>
    public IEnumerable<string> GetExistingIds()
    {
      HashSet<string> ids = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

      if (this.m_project == null)
        throw new Exception("Project is null");

      IFogElement tsElement = this.m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
      if (tsElement == null)
        throw new Exception("Time series element is null");

      int idIndex = tsElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
      if (idIndex < 0)
        throw new Exception("Time serie id field is not found");

      // The using block disposes the cursor even when reading a row throws.
      using (FOGCursor cursor = FOGCursor.MakeSearchCursor(tsElement.ESRIFeatureClass, null, true))
        foreach (IFeature tsFeature in cursor.Features)
        {
          // The 'as' cast gives null for a non-string value, and the next check then skips it.
          string id = GdbUtils.GetRowValue(tsFeature, idIndex) as string;
          if (!string.IsNullOrEmpty(id) && !ids.Contains(id))
            ids.Add(id);
        }

      return ids;
    }

    public IDictionary<int, string> GetNamesForType(short type)
    {
      Dictionary<int, string> list = new Dictionary<int, string>();

      foreach (IFOGTimeSeries timeSeries in GetItems(type))
        list[timeSeries.OID] = timeSeries.ToString();

      return list;
    }

    public IFOGSpecificObjectType TypeObject
    {
      get { return this.m_typeObject; }
    }

    public bool IsExistOID(int oid)
    {
      return m_objects.ContainsKey(oid);
    }

    /// <summary>
    /// Uses an exact, case-sensitive match and also counts series flagged deleted, unlike
    /// GetExistingIds, which ignores case.
    /// </summary>
    public bool IsExistID(string id)
    {
      foreach (IFOGTimeSeries timeSeries in m_objects.Values)
        if (timeSeries.ID == id)
          return true;

      return false;
    }

    /// <summary>
    /// Excludes the series with the given OID, so a series keeping its own ID during a rename check
    /// is not reported as a clash.
    /// </summary>
    public bool IsExistAnotherID(int oid, string id)
    {
      foreach (IFOGTimeSeries timeSeries in m_objects.Values)
        if (timeSeries.ID == id && timeSeries.OID != oid)
          return true;

      return false;
    }

    /// <summary>
    /// Returns the first match in dictionary order, deleted items included, or -1 when the ID is
    /// absent.
    /// </summary>
    public int FindOidById(string id)
    {
      foreach (IFOGTimeSeries timeSeries in m_objects.Values)
        if (timeSeries.ID == id)
          return timeSeries.OID;

      return -1;
    }

    /// <summary>
    /// Uses the same search as FindOidById but compares GUIDs, which Add(short) and Load set and
    /// which are stored with each row.
    /// </summary>
    public int FindOIDByGUID(string guid)
    {
      foreach (IFOGTimeSeries timeSeries in m_objects.Values)
        if (timeSeries.GUID == guid)
          return timeSeries.OID;

      return -1;
    }

    /// <summary>
    /// The fallback type 1 applies only when m_typeObject is null. The constructor always sets it,
    /// so its Default is normally used.
    /// </summary>
    public int Add()
    {
      return this.Add(m_typeObject == null ? (short)1 : m_typeObject.Default);
    }

    /// <summary>
    /// An OID that is already a key is replaced with a fresh random one before storing, so an
    /// existing entry is not overwritten, and the returned OID is the one finally used. A null
    /// argument gives -1 and changes nothing.
    /// </summary>
    public int Add(IFOGTimeSeries obj)
    {
      if (obj != null)
      {
        if (m_objects.ContainsKey(obj.OID))
          obj.OID = GetNewRandomNumber();
        obj.IsRowAdded = true;
        m_objects[obj.OID] = obj;
        return obj.OID;
      }

      return -1;
    }

    /// <summary>
    /// Returns null for unknown OIDs, but does return items flagged deleted.
    /// </summary>
    public IFOGTimeSeries Get(int oid)
    {
      IFOGTimeSeries val;

      m_objects.TryGetValue(oid, out val);

      return val;
    }

    /// <summary>
    /// Only flags the item, and Save later removes the row and the entry. Returns true even when
    /// the OID is unknown.
    /// </summary>
    public bool Delete(int oid)
    {
      IFOGTimeSeries val;

      if (m_objects.TryGetValue(oid, out val))
        val.IsDeleted = true;

      return true;
    }

    /// <summary>
    /// Replaces memory with the stored rows: it clears m_objects, then builds one series per
    /// feature, keyed by the feature OID. Any exception is swallowed and gives false, and the
    /// series read before the failure stay in memory. Without a project the collection is left
    /// untouched and false is returned.
    /// </summary>
    public bool Load()
    {
      bool result = false;

      try
      {
        if (m_project != null)
        {
          m_objects.Clear();
          IFogElement fogElement = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
          using (FOGCursor cursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, null, true))
          {
            IFOGTimeSeries timeSeries = null;

            int indexID = fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
            int indexGUID = fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.GUID);
            int indexType = fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE);
            int indexDesc = fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.DESCRIPTION);
            int indexStep = fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_STEP);
            int indexDuration = fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_DURATION);

            foreach (IFeature fogFeature in cursor.Features)
            {
              timeSeries = CreateTimeSeries();
              timeSeries.OID = fogFeature.OID;
              timeSeries.ID = Convert.ToString(GdbUtils.GetRowValue(fogFeature, indexID));
              timeSeries.GUID = Convert.ToString(GdbUtils.GetRowValue(fogFeature, indexGUID));
              // A null type falls back to the type object's Default. A null step falls back to
              // 3600 s (one hour), and a null duration to 86400 s (one day).
              timeSeries.Type = Convert.ToInt16(GdbUtils.GetRowValue(fogFeature, indexType) ?? (object)TypeObject.Default);
              timeSeries.Description = Convert.ToString(GdbUtils.GetRowValue(fogFeature, indexDesc));
              timeSeries.TimeStep = Convert.ToDouble(GdbUtils.GetRowValue(fogFeature, indexStep) ?? (object)TimeSpan.FromHours(1).TotalSeconds);
              timeSeries.TimeDuration = Convert.ToDouble(GdbUtils.GetRowValue(fogFeature, indexDuration) ?? (object)TimeSpan.FromDays(1).TotalSeconds);
              timeSeries.Table.Clear();

              // The shape's points carry time as X and value as Y, matching what CreateGeometry
              // writes. The COM object is released once the rows are copied.
              IPointCollection points = (IPointCollection)fogFeature.ShapeCopy;
              FillTimeSeriesWithData(timeSeries, points);
              CommonUtils.ReleaseComObject(points);

              // The flags are cleared after filling, so loading the table does not count as an
              // edit and a freshly loaded series is unchanged for Save.
              timeSeries.Table.IsUpdated = false;
              timeSeries.IsRowAdded = false;
              timeSeries.IsUpdated = false;
              timeSeries.IsDeleted = false;

              m_objects[timeSeries.OID] = timeSeries;
            }
          }
          result = true;
        }
      }
      catch (Exception )
      {
      }

      return result;
    }

    /// <summary>
    /// Makes a new reference updater for the time series element on each call. Delete feeds it
    /// deleted IDs and Update feeds it old-to-new ID pairs. The passes run in the order delete,
    /// update, insert, and each flag is tested again after the previous pass. Any exception from a
    /// pass is swallowed and gives false, and passes that finished before the failure keep what
    /// they wrote.
    /// </summary>
    public bool Save()
    {
      m_refUpdater = new ForeignReferencesUpdater<string>(m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME]);

      try
      {
        bool IsInsert = false;

        if (IsDelete)
        {
          Delete();
          IsInsert = true;
        }
        if (IsUpdate)
        {
          Update();
          IsInsert = true;
        }
        if (IsAdd)
        {
          Insert();
          IsInsert = true;
        }

        if (IsInsert)
        {
          // References are applied only after all passes have run, so deletions and renames
          // gathered by Delete and Update are pushed together before Changed is raised.
          m_refUpdater.UpdateReferences();
          OnTimeSeriesCollectionChanged();
        }

        return true;
      }
      catch (Exception )
      {
      }

      m_refUpdater = null;

      return false;
    }

    /// <summary>
    /// Creates an application object on each read and asks its extension environment for the
    /// dockable window registered for time series. Any failure gives null.
    /// </summary>
    public IDockableWindow EditorDockableWindow
    {
      get
      {
        try
        {
          IFogApplication app = new FogApplicationFactory().CreateApplication();
          return ((IDockableWindows)app.ExtensionEnvironment).GetDockableWindow<IFOGTimeSeries>(m_project.Structure.Application);
        }
        catch (Exception )
        {        
        }
        return null;
      }
    }

    /// <summary>
    /// Reads the editor stored as user data of that window. A null window makes the call throw
    /// inside the try, so it also yields null.
    /// </summary>
    public IFogSpecificDatasetEditor Editor
    {
      get
      {
        try
        {
          return this.EditorDockableWindow.GetUserData<IFogSpecificDatasetEditor>();
        }
        catch (Exception )
        {        
        }
        return null;
      }
    }

    public IFogSpecificDatasetEditor ModalEditor
    {
      get { return null; }
    }

    #endregion

    #region Protected members

    /// <summary>
    /// Raises Changed only when at least one handler is attached.
    /// </summary>
    protected virtual void OnTimeSeriesCollectionChanged()
    {
      if (this.Changed != null)
        this.Changed();
    }

    /// <summary>
    /// Draws random ints until one is not a key in m_objects, gives up after 100000 draws and then
    /// returns the last draw. Random.Next returns 0 to int.MaxValue - 1, so the OID is never
    /// negative and never equals the -1 used for "not found".
    /// </summary>
    protected int GetNewRandomNumber()
    {
      int newOID = 0;
      const int maxCount = 100000;
      int count = 0;
      Random random = new Random((int)DateTime.Now.Ticks);

      try
      {
        do
        {
          newOID = random.Next();
          count++;
        }
        while (IsExistOID(newOID) && count < maxCount);
      }
      catch (Exception )
      {
      }

      return newOID;
    }

    /// <summary>
    /// Get a free sequential name with prefix for this collection.
    /// This method is necessary to avoid conflictin names while insert child objects into DB.
    /// </summary>
    /// <param name="prefix"></param>
    /// <returns></returns>
    protected string GetFreeName(string prefix)
    {
      // Hands out cached names first and nulls each slot once it is used, so no name is given
      // twice. When none is left, it computes a fresh list, takes slot 0 and nulls it.
      // GetFreeNames is asked for a single name, so each refill is used up at once.
      string result = null;

      if (m_generatedNames != null && m_generatedNames.Count > 0)
      {
        for (int i = 0; i < m_generatedNames.Count; i++)
        {
          result = m_generatedNames[i];

          if (!string.IsNullOrEmpty(result))
          {
            m_generatedNames[i] = null;
            return result;
          }
        }
      }

      m_generatedNames = GetFreeNames(prefix, 1);

      result = m_generatedNames[0];
      m_generatedNames[0] = null;

      return result;
    }

    /// <summary>
    /// Get free sequential names with prefix 
    /// after set of existinsg names of project collection (collection must be filled)
    /// </summary>
    /// <param name="sPrefix">prefix in result names</param>
    /// <param name="iCount">count of result string</param>
    /// <returns>list of string with all set prefix</returns>
    private IList<string> GetFreeNames(string sPrefix, int iCount)
    {
      // Collects every positive number that follows the prefix in known IDs, from memory (deleted
      // items included) and from stored rows, and then fills the lowest gaps. Anything after the
      // first underscore is ignored. For example, with prefix 'ts', the IDs 'ts001', 'TS3_b' and
      // 'ts0' give the numbers 1 and 3 (0 is skipped), so two requested names come out as 'ts002'
      // and 'ts004'.
      List<int> occupiedNumbers = new List<int>();

      try
      {
        //first check in loaded panterns
        foreach (IFOGTimeSeries series in m_objects.Values)
        {
          string str = series.ID;
          if (str.StartsWith(sPrefix, StringComparison.CurrentCultureIgnoreCase))
          {
            str = str.Substring(sPrefix.Length);
            int n = str.IndexOf("_");
            if (n > 0)
              str = str.Substring(0, n);
            int i;
            if (Int32.TryParse(str, out i))
              if (i > 0 && !occupiedNumbers.Contains(i))
                occupiedNumbers.Add(i);
          }
        }
        //second check in DB
        foreach (string id in GetExistingIds())
        {
          var str = id;

          if (str.StartsWith(sPrefix, StringComparison.CurrentCultureIgnoreCase))
          {
            str = str.Substring(sPrefix.Length);
            int n = str.IndexOf("_");
            if (n > 0)
              str = str.Substring(0, n);
            int i;
            if (Int32.TryParse(str, out i))
              if (i > 0 && !occupiedNumbers.Contains(i))
                occupiedNumbers.Add(i);
          }
        }

      }
      catch (Exception )
      {
      }

      occupiedNumbers.Sort();

      int occurances = 0;
      int current = 0;
      List<string> newIds = new List<string>();

      // Ends once iCount unused numbers are found. A count of 0 or less returns an empty list.
      while (occurances < iCount)
      {
        current++;
        if (!occupiedNumbers.Contains(current))
        {
          occurances++;
          // The format '000' pads to three digits: 7 becomes '007', while 1234 stays '1234'.
          newIds.Add(sPrefix + current.ToString("000"));
        }
      }

      return newIds;	
    }

    #endregion

    #region Private members

    /// <summary>
    /// Walks every stored row with an update cursor and deletes those whose in-memory series is
    /// flagged deleted. It first records the row's stored ID in m_refUpdater, so m_refUpdater must
    /// already be set, as Save does. Series that were added and then deleted have no matching row
    /// and are only dropped from memory.
    /// </summary>
    protected void Delete()
    {
      if (m_project != null)
      {
        try
        {
          IFogElement fogElement = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
          using (FOGCursor Cursor = FOGCursor.MakeUpdateCursor(fogElement.ESRIFeatureClass, null))
          {
            IFOGTimeSeries timeSeries = null;
            foreach (IFeature fogFeature in Cursor.Features)
            {
              if (m_objects.TryGetValue(fogFeature.OID, out timeSeries) && timeSeries.IsDeleted)
              {
                // A null stored ID is skipped rather than recorded. Because of the cast, a
                // non-string value would throw and end Save with false.
                string timeSeriesID = (string)GdbUtils.GetRowValue(fogFeature, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID));

                if (timeSeriesID != null)
                  m_refUpdater.AddDeletedValue(timeSeriesID);

                Cursor.DeleteCurrent();
              }
            }
          }
        }
        catch (Exception )
        {
          // Rethrown so that Save sees the failure, skips the later passes and returns false.
          throw;
        }

        // Deleted items leave memory only after the database pass. They stay in memory if that
        // pass threw, since the exception is passed on above.
        List<IFOGTimeSeries> tsValues = new List<IFOGTimeSeries>(m_objects.Values);
        foreach (IFOGTimeSeries series in tsValues)
          if (series.IsDeleted)
            m_objects.Remove(series.OID);
      }
    }

    /// <summary>
    /// Writes every added, non-deleted series through one insert cursor and clears its change flags
    /// afterwards. Entries removed by Delete earlier in Save are no longer in m_objects when this
    /// copy is taken.
    /// </summary>
    protected void Insert()
    {
      if (m_project != null)
      {
        try
        {
          IFogElement fogElement = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
          IFeatureClass featureClass = fogElement.ESRIFeatureClass;
          using (FOGCursor cursor = FOGCursor.MakeInsertCursor(featureClass, true))
          {
            List<IFOGTimeSeries> tsValues = new List<IFOGTimeSeries>(m_objects.Values);
            foreach (IFOGTimeSeries timeSeries in tsValues)
              if (timeSeries.IsRowAdded && !timeSeries.IsDeleted)
              {
                // The entry must be removed under its temporary OID after the insert, because the
                // geodatabase assigns a new OID and the entry is then re-keyed under it. The loop
                // runs over a copy of the values, since the dictionary changes during iteration.
                IFeatureBuffer feature = GdbUtils.CreateFeatureBuffer(featureClass);
                SetObject(fogElement, feature, timeSeries);
                int newOID = cursor.InsertFeature(feature);
                m_objects.Remove(timeSeries.OID);
                timeSeries.OID = newOID;
                timeSeries.IsRowAdded = timeSeries.IsUpdated = timeSeries.Table.IsUpdated = false;
                m_objects[timeSeries.OID] = timeSeries;
              }
          }
        }
        catch (Exception )
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Writes one series at once, outside Save. It makes no reference updates and raises no Changed
    /// event. Errors are swallowed, which leaves the series with its old OID and flags.
    /// </summary>
    protected void Insert(IFOGTimeSeries timeSeries)
    {
      if (timeSeries == null)
        return;

      if (m_project != null)
      {
        try
        {
          IFogElement fogElement = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
          IFeatureClass featureClass = fogElement.ESRIFeatureClass;
          using (FOGCursor cursor = FOGCursor.MakeInsertCursor(featureClass))
          {
            IFeatureBuffer feature = GdbUtils.CreateFeatureBuffer(featureClass);
            SetObject(fogElement, feature, timeSeries);
            timeSeries.OID = cursor.InsertFeature(feature);
            timeSeries.IsRowAdded = timeSeries.IsUpdated = timeSeries.Table.IsUpdated = false;
            m_objects[timeSeries.OID] = timeSeries;
          }
        }
        catch (Exception )
        {
        }
      }
    }

    /// <summary>
    /// Rewrites every stored row whose series is flagged updated. When the stored ID differs from
    /// the in-memory one, it records the pair: renaming 'ts001' to 'ts005' gives
    /// AddNewValue('ts001', 'ts005').
    /// </summary>
    protected void Update()
    {
      try
      {
        IFogElement fogElement = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
        using (FOGCursor Cursor = FOGCursor.MakeUpdateCursor(fogElement.ESRIFeatureClass, null))
        {
          IFOGTimeSeries timeSeries = null;
          foreach (IFeature fogFeature in Cursor.Features)
          {
            if (m_objects.TryGetValue(fogFeature.OID, out timeSeries) && timeSeries.IsUpdated)
            {
              string oldID = (string)GdbUtils.GetRowValue(fogFeature, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID));

              if (oldID != null && !oldID.Equals(timeSeries.ID))
                m_refUpdater.AddNewValue(oldID, timeSeries.ID);

              // A feature from an update cursor also serves as a buffer, so SetObject writes into
              // it in place before UpdateCurrent stores it.
              SetObject(fogElement, (IFeatureBuffer)fogFeature, timeSeries);
              Cursor.UpdateCurrent();
              timeSeries.IsUpdated = timeSeries.Table.IsUpdated = false;
            }
          }
        }
      }
      catch (Exception )
      {
        throw;
      }
    }

    /// <summary>
    /// The type argument is not used here, so every type draws from the same prefix.
    /// </summary>
    protected virtual string GenerateTimeSeriesID(short type)
    {
      // only with prefix 'pattern' to avoid duplicated values time_series_id
      return GetFreeName(Resources.TIME_SERIES_PATTERN);
    }

    /// <summary>
    /// Field indexes are looked up again on each call. Any exception stops the remaining writes
    /// silently, and the caller still inserts or updates the row with the values written so far.
    /// </summary>
    private void SetObject(IFogElement fogElement, IFeatureBuffer featureBuffer, IFOGTimeSeries timeSeries)
    {
      try
      {
        GdbUtils.SetRowValue(featureBuffer, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID), timeSeries.ID);
        GdbUtils.SetRowValue(featureBuffer, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE), timeSeries.Type);
        GdbUtils.SetRowValue(featureBuffer, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.GUID), timeSeries.GUID);
        GdbUtils.SetRowValue(featureBuffer, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.DESCRIPTION), timeSeries.Description);
        GdbUtils.SetRowValue(featureBuffer, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_STEP), timeSeries.TimeStep);
        GdbUtils.SetRowValue(featureBuffer, fogElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_DURATION), timeSeries.TimeDuration);
        featureBuffer.Shape = CreateGeometry(timeSeries.Table);
      }
      catch (Exception )
      {
      }
    }

    /// <summary>
    /// Each point becomes one row: X as time, unchanged, and Y rounded to 3 decimals, so a Y of
    /// 2.71828 is stored as 2.718. A failure stops reading but keeps the rows added so far.
    /// </summary>
    private void FillTimeSeriesWithData(IFOGTimeSeries timeSeries, IPointCollection pointCollection)
    {
      try
      {
        int decimals = 3;

        for (int i = 0; i < pointCollection.PointCount; i++)
        {
          IPoint point = pointCollection.Point[i];
          double x = point.X;
          double y = Math.Round(point.Y, decimals);
          timeSeries.Add(x, y);
        }
      }
      catch (Exception )
      {
      }
    }

    /// <summary>
    /// Builds one point per table row, with time in seconds as X and the first data column as Y, in
    /// the element's spatial reference and without Z. A point that fails to build is added as null.
    /// If anything else throws, the single-point fallback shape is used, and without a project null
    /// is returned.
    /// </summary>
    protected IGeometry CreateGeometry(IFOGTable4TimeSeries table)
    {
      IGeometry geometry = null;
      try
      {
        if (m_project != null)
        {
          ISpatialReference spatialReference = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].ESRISpatialReference;
          List<IPoint> points = new List<IPoint>();

          for (int i = 0, count = table.RowCount; i < count; i++)
          {
            IPoint point = null;

            double time = table.GetTimeInSeconds(i);
            double val = table.GetData(i, 0);
            try
            {
              point = GeometryUtils.CreatePoint(time, val, spatialReference);
              ((IZAware)point).ZAware = false;
            }
            catch (Exception) { }

            points.Add(point);
          }

          geometry = GeometryUtils.CreateMultipoint(points);
          ((IZAware)geometry).ZAware = false;

          // The spatial reference is set by projecting only when the multipoint comes back without
          // one.
          if (geometry.SpatialReference == null)
            GeometryUtils.Project(geometry, spatialReference);

          points.Clear();
        }
      }
      catch (Exception )
      {
        geometry = CreateEmptyGeometry();
      }

      return geometry;
    }

    /// <summary>
    /// Builds a placeholder multipoint with the single point (0, 1), so a row can still get a shape
    /// when the table cannot be converted. Returns null if even this fails or there is no project.
    /// </summary>
    private IGeometry CreateEmptyGeometry()
    {
      IGeometry geometry = null;
      try
      {
        if (m_project != null)
        {
          ISpatialReference spatialReference = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].ESRISpatialReference;
          IPoint[] points = new IPoint[1];

          try
          {
            IPoint point = GeometryUtils.CreatePoint(0.0d, 1.0d, spatialReference);
            ((IZAware)point).ZAware = false;
            points[0] = point;
          }
          catch (Exception) { }

          geometry = GeometryUtils.CreateMultipoint(points);
          ((IZAware)geometry).ZAware = false;

          if (geometry.SpatialReference == null)
            GeometryUtils.Project(geometry, spatialReference);
        }
      }
      catch (Exception )
      {
      }

      return geometry;
    }

    /// <summary>
    /// Supplies the concrete series object. Load calls it for each stored row and Add(short) for
    /// each new item.
    /// </summary>
    abstract protected IFOGTimeSeries CreateTimeSeries();

    /// <summary>
    /// Called before every read of the two simulation time properties. Empty here, so the stored
    /// field values are returned unchanged.
    /// </summary>
    protected virtual void GetSimulationTimeParameter()
    {
    }

    #endregion

  }
}
