/*
 * Parses, validates and rewrites single-line link control statements of three forms: LINK id
 * status AT TIME t, LINK id status AT CLOCKTIME t AM|PM, and LINK id status IF NODE tank
 * ABOVE|BELOW level. It also stores them in a table keyed by link id. An instance is built from
 * raw text or from a statement type plus values. The typed path formats text, and both paths end
 * in InitializeByString, which sets the parsed properties and IsValidStatement token by token.
 * Each table row holds one link id and a text blob of that link's valid statements joined with
 * AppendLine, which ParseStatements splits back into instances. UpdateSystemControlStatements
 * removes matched ids from the caller's dictionary before passing the rest to
 * CreateSystemControlStatements.
 */
namespace FOG.Project.FOG4Epanet
{
    #region Namespace import

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using FOG.Common;
    using FOG.Common.ArcGisSystem;
    using FOG.Interfaces;

    using ESRI.ArcGIS.Geodatabase;

    #endregion
    /// <summary>
    /// Holds one parsed control statement. Its state is set only by the parsing path, and Status,
    /// Setting, TankID and Level return null or 0 whenever IsValidStatement is false, so callers
    /// should check validity before trusting a value.
    /// </summary>
    internal sealed class FOGEpanetControlStatement
    {
        #region Control statement link "Status" switches constants

        /// <summary>
        /// "LinkStatusClosed" determines a switch closed state constant name.
        /// </summary>
        public const String LinkStatusClosed = "CLOSED";
        /// <summary>
        /// "LinkStatusOpen" determines a switch opened state constant name.
        /// </summary>
        public const String LinkStatusOpen = "OPEN";

        #endregion

        #region Control statement node based conditional constants

        /// <summary>
        /// <c>"NodeAboveLevel"</c> determines an above level condition attribute constant.
        /// </summary>
        public const String NodeAboveLevel = "ABOVE";

        /// <summary>
        /// "NodeBelowLelev" determines a below level condition attribute constant.
        /// </summary>
        public const String NodeBelowLelev = "BELOW";

        #endregion

        #region Supplementary private auxiliary structures

        /// <summary>
        /// Each value is the zero-based position of a whitespace-separated token, and
        /// InitializeByString casts its loop index to this enum to choose the check for that token.
        /// For example, in "LINK P1 OPEN AT TIME 3600" the word "AT" sits at index 3, which is
        /// AtOrIf.
        /// </summary>
        private enum fogEpanetStatementToken
        {
            /// <summary>
            /// Link
            /// </summary>
            Link = 0,
            /// <summary>
            /// Link ID (string).
            /// </summary>
            LinkID = 1,
            /// <summary>
            /// Status or Setting.
            /// </summary>
            StatusOrSetting = 2,
            /// <summary>
            /// At or If
            /// </summary>
            AtOrIf = 3,
            /// <summary>
            /// Condition parameter (Node | Time | Clocktime).
            /// </summary>
            ConditionParameter = 4,
            /// <summary>
            /// Condition parameter value. In case of Node - number. In case of Time or Clocktime (seconds or time respectively).
            /// </summary>
            ConditionParameterValue = 5,
            /// <summary>
            /// Extra parameter. In case of Node - Above or below. In case of Clocktime - AM or PM;
            /// </summary>
            ExtraParameter = 6,
            /// <summary>
            /// Level value.
            /// </summary>
            LevelValue = 7
        }

        #endregion

        #region Private attributes

        /// <summary>
        /// Holds the two-word keyword pair "IF NODE", "AT TIME" or "AT CLOCKTIME" chosen while
        /// parsing. Statement writes it back as is, and a null value after the condition token
        /// marks the statement invalid.
        /// </summary>
        private String m_conditionConstant;
        /// <summary>
        /// Holds upper-cased ABOVE or BELOW for node conditions, or AM or PM for clock times. It
        /// stays null for AT TIME statements, which are then written without it.
        /// </summary>
        private String m_extraParameter;
        /// <summary>
        /// Holds the boxed Double tank level for IF NODE statements, or null. The Level getter
        /// returns 0 unless this holds a Double.
        /// </summary>
        private Object m_levelValue;
        /// <summary>
        /// Holds the text last given to InitializeByString, either supplied directly or formatted
        /// from m_parameters.
        /// </summary>
        private String m_rawStatement;

        /// <summary>
        /// Holds the values given to the typed constructor or the Parameters setter, in the order
        /// the format strings of InitializeByParameters expect.
        /// </summary>
        private Object[] m_parameters;

        #endregion

        /// <summary>
        /// Initialize an instance of Control statement.
        /// </summary>
        public FOGEpanetControlStatement()
        {
        }

        /// <summary>
        /// Initialize an instance of Control statement.
        /// </summary>
        /// <param name="statementType">Statement type&#160;<seealso cref="EpanetControlStatementType"/>.</param>
        /// <param name="statementData">Statement parameters <seealso cref="EpanetControlStatementType"/>.</param>
        public FOGEpanetControlStatement(EpanetControlStatementType statementType, params Object[] statementData)
        {
            // StatementType must be set before InitializeByParameters runs, because it selects the
            // format string. Parsing then sets it again from the condition keywords.
            StatementType = statementType;
            m_parameters = statementData;
            InitializeByParameters();
        }

        /// <summary>
        /// Initialize an instance of Control statement.
        /// </summary>
        /// <param name="statement">Raw String.</param>
        public FOGEpanetControlStatement(String statement)
        {
            // Parsing happens at once. Text that does not parse throws nothing; it only leaves
            // IsValidStatement false.
            m_rawStatement = statement;
            InitializeByString();
        }

        /// <summary>
        /// <c>"Statement"</c> sets/gets statement instance string based controls.
        /// </summary>
        /// <value>
        /// Returns <see cref="string"/>.
        /// </value>
        public String Statement
        {
            get
            {
                // An invalid statement is written as null, not as partial text.
                if (IsValidStatement is false)
                {
                    return null;
                }
                // Builds a normalized line instead of returning the raw text: keywords are
                // upper-cased, runs of whitespace become single spaces, and settings and levels
                // use the invariant culture. Null slots format as empty text, and TrimEnd drops
                // the trailing spaces they leave. For example, "link P1 open at   time 3600"
                // becomes "LINK P1 OPEN AT TIME 3600".
                return String.Format("LINK {0} {1} {2} {3} {4} {5}",
                                    LinkID,
                                    StatusOrSetting is Double ? Setting.ToString(NumberFormatInfo.InvariantInfo) : Status,
                                    m_conditionConstant,
                                    ConditionParameter,
                                    m_extraParameter,
                                    m_levelValue != null ? Level.ToString(NumberFormatInfo.InvariantInfo) : null).TrimEnd();
            }
            set
            {
                // Clear wipes the previous parse, so no value from an older, longer statement
                // survives when the new text has fewer tokens.
                Clear();
                m_rawStatement = value;
                InitializeByString();
            }
        }

        /// <summary>
        /// <c>"Type"</c> gets current instance statement type <seealso cref="EpanetControlStatementType"/>.
        /// </summary>
        /// <value>
        /// Returns <see cref="EpanetControlStatementType"/>.
        /// </value>
        public EpanetControlStatementType StatementType
        {
            // When the instance is built from a string, this keeps its default value until a
            // recognized condition keyword sets it.
            get;
            private set;
        }

        /// <summary>
        /// <c>"LinkID"</c> gets current instance statement LinkID.
        /// </summary>
        /// <value>
        /// Returns <see cref="string"/>.
        /// </value>
        public String LinkID
        {
            // Keeps the letter case of the source text; only the keywords are normalized.
            get;
            private set;
        }

        /// <summary>
        /// <c>"StatusOrSetting"</c> gets current instance statement status or setting value.
        /// </summary>
        /// <value>
        /// Returns <see cref="string"/> or <see cref="double"/>.
        /// </value>
        public Object StatusOrSetting
        {
            get;
            private set;
        }

        /// <summary>
        /// <c>"Status"</c> gets current instance statement status value.
        /// </summary>
        /// <value>
        /// Can return <see cref="string"/> value.
        /// This property will return null if StatusOrSetting is double value.
        /// </value>
        public String Status
        {
            get
            {
                // Returns null both for invalid statements and for numeric settings. For example,
                // "LINK P1 0.8 AT TIME 60" gives Status null and Setting 0.8.
                if (IsValidStatement is false || (StatusOrSetting is String) is false)
                {
                    return null;
                }
                return StatusOrSetting as String;
            }
        }

        /// <summary>
        /// <c>"Setting"</c> gets current instance statement setting value if statement setting value is not a string value.
        /// </summary>
        /// <value>
        /// Can return <see cref="Double"/> value.
        /// This property will return 0 if StatusOrSetting is String value.
        /// </value>
        public Double Setting
        {
            get
            {
                // Also returns 0 for OPEN or CLOSED statements, so a result of 0 alone does not
                // tell a zero setting from a status.
                if (IsValidStatement is false || (StatusOrSetting is Double) is false)
                {
                    return 0;
                }
                return Convert.ToDouble(StatusOrSetting);
            }
        }

        /// <summary>
        /// <c>"ConditionParameter"</c> gets current instance statement condition paramater value.
        /// </summary>
        /// <value>
        /// Can return <see cref="String"/> (TankIo) or <see cref="Double"/> (Clock/Time).
        /// </value>
        public Object ConditionParameter
        {
            // Holds a String node id for IF NODE, a boxed Int32 for AT TIME, or an "HH:mm" String
            // for AT CLOCKTIME.
            get;
            private set;
        }

        /// <summary>
        /// <c>"TankID"</c> gets current instance statement tank ID value if statement is based on tank node.
        /// </summary>
        /// <value>
        /// Can return <see cref="String"/> TankIo if statement is node based, otherwise - null.
        /// This property will return null if StatementType is OnClockTime or OnTime
        /// </value>
        public String TankID
        {
            get
            {
                // Clock-time conditions also store a String (the "HH:mm" time), so the statement
                // type checks are what keep that value from being reported as a tank id.
                if (IsValidStatement is false || StatementType is EpanetControlStatementType.AtClockTime || StatementType is EpanetControlStatementType.AtTime || (ConditionParameter is String) is false)
                {
                    return null;
                }
                return ConditionParameter as String;
            }
        }

        /// <summary>
        /// <c>"Level"</c> gets current instance statement level value if statement is based on tank node.
        /// </summary>
        /// <value>
        /// Can return <see cref="Double"/> if statement is node based.
        /// This property will return 0 if StatementType is OnClockTime or OnTime
        /// </value>
        public Double Level
        {
            get
            {
                // Only IF NODE statements parse a level, so the type checks and the Double test
                // return 0 in every other case.
                if (IsValidStatement is false || StatementType is EpanetControlStatementType.AtClockTime || StatementType is EpanetControlStatementType.AtTime || (m_levelValue is Double) is false)
                {
                    return 0;
                }
                return Convert.ToDouble(m_levelValue);
            }

        }

        /// <summary>
        /// <c>"IsValidStatement"</c> gets current statement state.
        /// </summary>
        /// <value>
        /// Returns <see cref="bool"/> value that determines current statement state is valid or not.
        /// </value>
        public Boolean IsValidStatement
        {
            // Only parsing and Clear change this value; callers cannot mark a statement valid
            // directly.
            get;
            private set;
        }

        /// <summary>
        /// "Paramaters" sets/gets statement controls based statement parameters.
        /// </summary>
        /// <value>
        /// Can be an array of constructor parameters.
        /// </value>
        public Object[] Parameters
        {
            get
            {
                return m_parameters;
            }
            set
            {
                // Clear keeps StatementType, which InitializeByParameters needs to pick its format
                // string. Everything else is rebuilt from the new array.
                Clear();
                m_parameters = value;
                InitializeByParameters();
            }
        }

        /// <summary>
        /// "IsValid" checks whether a statement is valid.
        /// </summary>
        /// <param name="statement">"statement" raw statement string.</param>
        /// <returns>
        /// Returns <see cref="bool"/>.
        /// </returns>
        public static Boolean IsValid(String statement)
        {
            // Builds a throwaway instance and reports only its validity; nothing is kept.
            return new FOGEpanetControlStatement(statement).IsValidStatement;
        }

        /// <summary>
        /// "IsValid" checks whether a statement is valid.
        /// </summary>
        /// <param name="statementType">"statementType" statement type.</param>
        /// <param name="statementData">"statementData" statement parameters.</param>
        /// <returns>
        /// Returns <see cref="bool"/>.
        /// </returns>
        public static Boolean IsValid(EpanetControlStatementType statementType, params Object[] statementData)
        {
            // Goes through the typed path, so the values are first formatted into text and then
            // checked by the same parser as raw strings.
            return new FOGEpanetControlStatement(statementType, statementData).IsValidStatement;
        }

        /// <summary>
        /// Turns a stored text blob back into instances, one per line, and drops lines that do not
        /// parse without raising an error. It returns null for null or empty input, and an empty
        /// array when no line is valid.
        /// </summary>
        public static FOGEpanetControlStatement[] ParseStatements(String statements)
        {
            FOGEpanetControlStatement[] retVal = null;
            if (String.IsNullOrEmpty(statements) is false)
            {
                List<FOGEpanetControlStatement> list = new List<FOGEpanetControlStatement>();
                // Splitting on each newline character with RemoveEmptyEntries means a CR LF pair
                // yields no empty line. This matches the AppendLine separators that the Create and
                // Update methods write.
                String[] splitedStatements = statements.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                FOGEpanetControlStatement tmpStatement;
                foreach (String subStatement in splitedStatements)
                {
                    tmpStatement = new FOGEpanetControlStatement(subStatement);
                    if (tmpStatement.IsValidStatement)
                    {
                        list.Add(tmpStatement);
                    }
                }
                retVal = list.ToArray();
            }
            return retVal;
        }

        public static void DeleteSystemControlStatements(IFogStructure structure, String linkId)
        {
            // Wraps the single id in an array and uses the list overload.
            DeleteSystemControlStatements(structure, new String[] { linkId });
        }

        /// <summary>
        /// Deletes every control row whose id field matches one of linkIds.
        /// </summary>
        public static void DeleteSystemControlStatements(IFogStructure structure, IEnumerable<String> linkIds)
        {
            if (structure is null)
            {
                throw new ArgumentNullException("structure");
            }
            // An empty list returns before any filter or cursor is made, so no rows are touched.
            if (linkIds.Any() is false)
            {
                return;
            }
            #region Input

            IFogElement element = structure[EpanetStructureConstants.SimpleControls.ELEMENT_NAME];

            // initialize query filter with defined where clause
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty,
                FogQueryConstructor.IdFieldInList(element,
                    EpanetStructureConstants.SimpleControls.CONTROL_ID, linkIds));

            // iterate through rows
            using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(element.ESRITable, queryFilter))
            {
                // Each row the update cursor yields is deleted in place; the row variable itself
                // is not otherwise used.
                foreach (IRow row in cursor.Rows)
                {
                    cursor.DeleteCurrent();
                }
            }
            // The filter is released only after the using block has disposed the cursor that read
            // with it.
            CommonUtils.ReleaseComObject(queryFilter);

            #endregion
        }

        /// <summary>
        /// Inserts one row for a single link that holds all its valid statements. linkID only gates
        /// the call; the id written to the row is the LinkID of the first valid statement.
        /// </summary>
        public static void CreateSystemControlStatements(ICalveNia project, String linkID, FOGEpanetControlStatement[] statements)
        {
            #region Input

            // A null project, an empty id, or a null or empty array makes the method return
            // without writing anything.
            if (project is null is false && String.IsNullOrEmpty(linkID) is false && statements is null is false && statements.Length > 0)
            {
                #endregion

                IFogElement element = project.Structure[EpanetStructureConstants.SimpleControls.ELEMENT_NAME];

                IFogField linkIDField = element.Fields[EpanetStructureConstants.SimpleControls.CONTROL_ID];
                IFogField statementsField = element.Fields[EpanetStructureConstants.SimpleControls.STATEMENTS];

                ITable table = element.ESRITable;

                using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(table, true))
                {
                    IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(table);
                    try
                    {
                        StringBuilder statementsBuilder = new StringBuilder();
                        foreach (FOGEpanetControlStatement statement in statements)
                        {
                            if (statement.IsValidStatement)
                            {
                                // An empty builder means this is the first valid statement, so it
                                // supplies the row's id and needs no leading line break. Later
                                // statements are separated by AppendLine.
                                if (statementsBuilder.Length is 0)
                                {
                                    GdbUtils.SetRowValue(rowBuffer, linkIDField.ESRIIndex, statement.LinkID);
                                }
                                else
                                {
                                    statementsBuilder.AppendLine();
                                }
                                statementsBuilder.Append(statement.Statement);
                            }
                        }
                        // If no statement is valid, a row is still inserted, with empty statements
                        // text and no id value written.
                        GdbUtils.SetRowBlobValue(rowBuffer, statementsField.ESRIIndex, statementsBuilder.ToString());
                        insertCursor.InsertRow(rowBuffer);
                    }
                    catch
                    {
                        CommonUtils.ReleaseComObject(rowBuffer);
                        throw;
                    }
                    // The row buffer is released in the catch or after it, so it is freed whether
                    // or not the insert succeeded.
                    CommonUtils.ReleaseComObject(rowBuffer);
                    rowBuffer = null;
                }
            }
        }

        /// <summary>
        /// <c>"CreateSystemStatements"</c> inserts the specified data structure.
        /// </summary>
        /// <param name="project">Project.</param>
        /// <param name="data">System controls data.</param>
        public static void CreateSystemControlStatements(ICalveNia project, IDictionary<String, FOGEpanetControlStatement[]> data)
        {
            #region Input

            if (project is not null && data is not null && data.Count > 0)
            {
                #endregion

                IFogElement element = project.Structure[EpanetStructureConstants.SimpleControls.ELEMENT_NAME];

                ITable table = element.ESRITable;

                // One insert cursor and one row buffer serve all groups; the buffer is refilled
                // for each group and inserted once per group.
                using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(table))
                {
                    IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(table);
                    try
                    {
                        // Field positions are looked up once, before the loop.
                        Int32 linkIDIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.SimpleControls.CONTROL_ID);
                        Int32 statementsIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.SimpleControls.STATEMENTS);
                        StringBuilder statementsBuilder;
                        // The dictionary keys are not read; each row's id comes from the
                        // statements themselves.
                        foreach (FOGEpanetControlStatement[] statements in data.Values)
                        {
                            if (statements is not null && statements.Length != 0)
                            {
                                statementsBuilder = new StringBuilder();
                                // Resetting the id to null stops the previous group's id from
                                // staying in the reused buffer when this group has no valid
                                // statement.
                                GdbUtils.SetRowValue(rowBuffer, linkIDIndex, null);
                                foreach (FOGEpanetControlStatement statement in statements)
                                {
                                    if (statement.IsValidStatement)
                                    {
                                        if (statementsBuilder.Length is 0)
                                        {
                                            GdbUtils.SetRowValue(rowBuffer, linkIDIndex, statement.LinkID);
                                        }
                                        else
                                        {
                                            statementsBuilder.AppendLine();
                                        }
                                        statementsBuilder.Append(statement.Statement);
                                    }
                                }
                                GdbUtils.SetRowBlobValue(rowBuffer, statementsIndex, statementsBuilder.ToString());
                                // Inserts one row per non-empty array; null or empty arrays
                                // produce no row.
                                insertCursor.InsertRow(rowBuffer);
                            }
                        }
                    }
                    catch
                    {
                        CommonUtils.ReleaseComObject(rowBuffer);
                        throw;
                    }
                    CommonUtils.ReleaseComObject(rowBuffer);
                    rowBuffer = null;
                }
            }
        }

        /// <summary>
        /// <c>"UpdateSystemStatements"</c> updates System controls attributes.
        /// </summary>
        /// <param name="project">Project.</param>
        /// <param name="data">System controls data.</param>
        /// <param name="insertNonexistentData"><c>"insertNonexistentData"</c> determines should non-existent data be inserted.</param>
        public static void UpdateSystemControlStatements(ICalveNia project, IDictionary<String, FOGEpanetControlStatement[]> data, Boolean insertNonexistentData)
        {
            #region Input

            if (project is not null && data is not null && data.Count > 0)
            {
                #endregion

                IFogElement element = project.Structure[EpanetStructureConstants.SimpleControls.ELEMENT_NAME];

                // A null filter makes the cursor visit every row of the table.
                using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(element.ESRITable, null))
                {
                    Int32 linkIDIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.SimpleControls.CONTROL_ID);
                    Int32 statementsIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.SimpleControls.STATEMENTS);
                    String linkID;
                    FOGEpanetControlStatement[] statements;
                    StringBuilder statementBuilder;
                    foreach (IRow row in updateCursor.Rows)
                    {
                        linkID = GdbUtils.GetRowValue(row, linkIDIndex) as String;
                        statements = null;
                        // Matching uses the dictionary's own key comparer. Rows with an empty id,
                        // or with no entry or an empty array, are left unchanged.
                        if (String.IsNullOrEmpty(linkID) is false && data.TryGetValue(linkID, out statements) && statements is not null && statements.Length > 0)
                        {
                            statementBuilder = new StringBuilder();
                            foreach (FOGEpanetControlStatement statement in statements)
                            {
                                if (statement.IsValidStatement)
                                {
                                    if (statementBuilder.Length is 0)
                                    {
                                        // The id field is rewritten with the first valid
                                        // statement's LinkID, which can differ in letter case from
                                        // the stored id when the dictionary compares without case.
                                        GdbUtils.SetRowValue(row, linkIDIndex, statement.LinkID);
                                    }
                                    else
                                    {
                                        statementBuilder.AppendLine();
                                    }
                                    statementBuilder.Append(statement.Statement);
                                }
                            }                            
                            // If every statement is invalid, the row keeps its id but its
                            // statements text becomes empty.
                            GdbUtils.SetRowBlobValue(row, statementsIndex, statementBuilder.ToString());
                            updateCursor.UpdateCurrent();
                            // Removing the matched id changes the caller's dictionary. A later row
                            // with the same id is then left unchanged, and after the loop only ids
                            // that no row matched remain.
                            data.Remove(linkID);
                        }
                    }
                }

                // The remaining entries are the ones no row matched, so inserting them does not
                // duplicate a row that was just updated.
                if (insertNonexistentData && data.Count > 0)
                {
                    //Create data
                    CreateSystemControlStatements(project, data);
                }
            }
        }

        /// <summary>
        /// Reads every row that has an id into a dictionary keyed by that id, parsing each row's
        /// stored text into statements.
        /// </summary>
        public static IDictionary<String, FOGEpanetControlStatement[]> GetAllSystemStatements(ICalveNia project)
        {
            IDictionary<String, FOGEpanetControlStatement[]> retVal = null;
            if (project is not null)
            {
                // Keys compare case-insensitively under the current culture, so "P1" and "p1"
                // share one entry.
                retVal = new Dictionary<String, FOGEpanetControlStatement[]>(StringComparer.CurrentCultureIgnoreCase);

                IFogElement element = project.Structure[EpanetStructureConstants.SimpleControls.ELEMENT_NAME];

                // The filter selects rows whose id column, found by its database field name, is
                // not null, so rows without an id are never read.
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty,
                        String.Format("({0} IS NOT NULL)",
                            element.Fields.FindESRIName(EpanetStructureConstants.SimpleControls.CONTROL_ID)));

                using (FOGCursor searchCursor = FOGCursor.MakeSearchCursor(element.ESRITable, queryFilter, true))
                {
                    Int32 linkIDIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.SimpleControls.CONTROL_ID);
                    Int32 statementsIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.SimpleControls.STATEMENTS);
                    String linkID;
                    String statements;
                    foreach (IRow row in searchCursor.Rows)
                    {
                        linkID = GdbUtils.GetRowValue(row, linkIDIndex) as String;
                        statements = GdbUtils.GetRowBlobValueAsString(row, statementsIndex);
                        // When several rows carry the same id, only the first one read is kept.
                        if (linkID is not null && retVal.ContainsKey(linkID) is false)
                        {
                            // The value is null when the stored text is null or empty, since
                            // ParseStatements returns null for such input.
                            retVal.Add(linkID, ParseStatements(statements));
                        } 
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);
            }
            // Returns null only when project is null; otherwise the dictionary may be empty.
            return retVal;
        }

        /// <summary>
        /// Walks the whitespace-separated tokens by position and ANDs each check into
        /// IsValidStatement, so once a token fails the statement stays invalid. A full node line
        /// has eight tokens, LINK id status IF NODE tank ABOVE|BELOW level. A time line ends after
        /// its value, and a clock-time line needs its AM or PM token.
        /// </summary>
        private void InitializeByString()
        {
            IsValidStatement = String.IsNullOrEmpty(m_rawStatement) is false;
            if (IsValidStatement)
            {
                // A null separator array splits on every whitespace character, and
                // RemoveEmptyEntries folds repeated spaces or tabs into one break.
                String[] splitted = m_rawStatement.Split((Char[])null, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < splitted.Length; i++)
                {
                    // The trimmed token is written back into the array, because later positions
                    // compare against earlier tokens.
                    String trimmedToken = splitted[i] = splitted[i].Trim();
                    try
                    {
                        // Positions past LevelValue become undefined enum values that match no
                        // case, so extra trailing tokens are ignored.
                        fogEpanetStatementToken currentToken = (fogEpanetStatementToken)Enum.ToObject(typeof(fogEpanetStatementToken), i);
                        switch (currentToken)
                        {
                            case fogEpanetStatementToken.Link:
                                IsValidStatement &= AreStringsEqual("link", trimmedToken);
                                break;
                            case fogEpanetStatementToken.LinkID:
                                {
                                    IsValidStatement &= String.IsNullOrEmpty(trimmedToken) is false;
                                    LinkID = trimmedToken;
                                    break;
                                }
                            case fogEpanetStatementToken.StatusOrSetting:
                                {
                                    Double doubleValue;
                                    Boolean tokenParsed = Double.TryParse(trimmedToken, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out doubleValue);
                                    // For example, "0.75" becomes the Double 0.75 and "open"
                                    // becomes the String "OPEN". The upper-cased text is stored
                                    // even when it is not a valid status.
                                    StatusOrSetting = tokenParsed ? doubleValue : (Object)trimmedToken.ToUpperInvariant();
                                    // Any number passes; text must be OPEN or CLOSED, compared
                                    // without regard to case.
                                    IsValidStatement &= tokenParsed ? tokenParsed : AreStringsEqual(LinkStatusClosed, trimmedToken) || AreStringsEqual(LinkStatusOpen, trimmedToken);
                                    break;
                                }
                            case fogEpanetStatementToken.AtOrIf:
                                IsValidStatement &= AreStringsEqual("at", trimmedToken) || AreStringsEqual("if", trimmedToken);

                                break;
                            case fogEpanetStatementToken.ConditionParameter:
                                {
                                    // The previous token pairs the keywords: IF is accepted only
                                    // with NODE, and AT only with TIME or CLOCKTIME. So "IF TIME"
                                    // leaves m_conditionConstant null and the statement invalid.
                                    if (AreStringsEqual(splitted[i - 1], "if"))
                                    {
                                        if (AreStringsEqual("node", trimmedToken))
                                        {
                                            StatementType = EpanetControlStatementType.IfNode;
                                            m_conditionConstant = "IF NODE";
                                        }
                                    }
                                    else if (AreStringsEqual(splitted[i - 1], "at"))
                                    {
                                        if (AreStringsEqual("time", trimmedToken))
                                        {
                                            StatementType = EpanetControlStatementType.AtTime;
                                            m_conditionConstant = "AT TIME";
                                        }
                                        else if (AreStringsEqual("clocktime", trimmedToken))
                                        {
                                            StatementType = EpanetControlStatementType.AtClockTime;
                                            m_conditionConstant = "AT CLOCKTIME";
                                        }
                                    }
                                    IsValidStatement &= String.IsNullOrEmpty(m_conditionConstant) is false;

                                    break;
                                }
                            case fogEpanetStatementToken.ConditionParameterValue:
                                {
                                    // The condition keyword just before this token decides how the
                                    // value is read.
                                    if (AreStringsEqual("node", splitted[i - 1]))
                                    {
                                        // Any text is accepted as the node id.
                                        ConditionParameter = trimmedToken;
                                    }
                                    else if (AreStringsEqual("time", splitted[i - 1]))
                                    {
                                        Int32 intValue;
                                        // A time value must be a whole number, such as "3600"; it
                                        // is stored as a boxed Int32.
                                        Boolean tokenParsed = Int32.TryParse(trimmedToken, out intValue);
                                        ConditionParameter = tokenParsed ? intValue : (Object)null;
                                        IsValidStatement &= tokenParsed;
                                    }
                                    else if (AreStringsEqual("clocktime", splitted[i - 1]) && i + 1 < splitted.Length) //Check for out of bounds error
                                    {
                                        // The clock time is parsed together with the following AM
                                        // or PM token. For example, "10:30" and "PM" give the
                                        // stored String "22:30" in 24-hour form, and the date part
                                        // of the parsed value is discarded.
                                        DateTime dateTime;
                                        // DateTime.TryParse uses the invariant culture, so whether a
                                        // clock time is accepted does not depend on the machine's
                                        // regional settings.
                                        Boolean tokenParsed = DateTime.TryParse(trimmedToken + " " + splitted[i + 1].Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime);
                                        ConditionParameter = tokenParsed ? dateTime.ToString("HH:mm") : null;
                                    }
                                    // If no branch assigned a value, for example a clock time with
                                    // no token after it, ConditionParameter stays null and the
                                    // statement becomes invalid.
                                    IsValidStatement &= ConditionParameter is not null;

                                    break;
                                }
                            case fogEpanetStatementToken.ExtraParameter:
                                {
                                    // Two places back is the condition keyword; in "... IF NODE T1
                                    // ABOVE 20" the token two before ABOVE is NODE. A seventh
                                    // token after an AT TIME value reaches the else branch and
                                    // makes the statement invalid.
                                    if (AreStringsEqual(splitted[i - 2], "node"))
                                    {
                                        IsValidStatement &= AreStringsEqual(NodeAboveLevel, trimmedToken) || AreStringsEqual(NodeBelowLelev, trimmedToken);
                                        m_extraParameter = trimmedToken.ToUpperInvariant();
                                    }
                                    else if (AreStringsEqual(splitted[i - 2], "clocktime"))
                                    {
                                        IsValidStatement &= AreStringsEqual("am", trimmedToken) || AreStringsEqual("pm", trimmedToken);
                                        m_extraParameter = trimmedToken.ToUpperInvariant();
                                    }
                                    else
                                    {
                                        m_extraParameter = null;
                                        IsValidStatement = false;
                                    }

                                    break;
                                }
                            case fogEpanetStatementToken.LevelValue:
                                {
                                    Double doubleValue;
                                    Boolean tokenParsed = Double.TryParse(trimmedToken, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out doubleValue);
                                    // The level is read with the invariant culture, so "20.5"
                                    // means twenty and a half on any machine.
                                    m_levelValue = tokenParsed ? doubleValue : (Object)null;
                                    IsValidStatement &= tokenParsed;
                                    break;
                                }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while checking a token marks the statement invalid, and
                        // the loop still goes on through the remaining tokens.
                        IsValidStatement = false;
                    }
                }
            }
        }

        /// <summary>
        /// "InitializeByParameters" sets control statement instance parameters.
        /// </summary>
        private void InitializeByParameters()
        {
            // With a null array nothing is formatted or parsed, so IsValidStatement keeps its
            // previous value, which is false after construction or Clear.
            if (m_parameters is not null)
            {
                // A format string with more placeholders than supplied values throws, and the
                // exception is swallowed; m_rawStatement then stays null and parsing marks the
                // statement invalid. Values beyond the placeholders are ignored by String.Format.
                try
                {
                    // A StatementType that matches no case also leaves m_rawStatement null, so the
                    // statement ends up invalid.
                    switch (StatementType)
                    {
                        case EpanetControlStatementType.IfNode:
                            // Takes the values link id, status or setting, node id, ABOVE or
                            // BELOW, and level. For example, {"P1", "CLOSED", "T1", "BELOW", 5}
                            // gives "LINK P1 CLOSED IF NODE T1 BELOW 5".
                            m_rawStatement = String.Format("LINK {0} {1} IF NODE {2} {3} {4}", m_parameters);
                            break;
                        case EpanetControlStatementType.AtTime:
                            // Takes the values link id, status or setting, and the whole-number
                            // time.
                            m_rawStatement = String.Format("LINK {0} {1} AT TIME {2}", m_parameters);
                            break;
                        case EpanetControlStatementType.AtClockTime:
                            // Takes the values link id, status or setting, clock time, and AM or
                            // PM.
                            m_rawStatement = String.Format("LINK {0} {1} AT CLOCKTIME {2} {3}", m_parameters);
                            break;
                    }
                }
                catch (Exception)
                {}
                // Formatted text goes through the same parser as raw strings, so both ways of
                // building a statement share one set of checks.
                InitializeByString();
            }
        }

        private Boolean AreStringsEqual(String left, String right)
        {
            // Keywords are compared without regard to case, using an ordinal comparison, so "link",
            // "Link" and "LINK" are all accepted.
            return String.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Resets every parsed value except StatementType, which the Parameters setter still needs
        /// after this call.
        /// </summary>
        private void Clear()
        {
            LinkID = null;
            StatusOrSetting = null;
            m_conditionConstant = null;
            ConditionParameter = null;
            m_extraParameter = null;
            m_levelValue = null;
            m_rawStatement = null;
            m_parameters = null;
            IsValidStatement = false;
        }
    }
}
