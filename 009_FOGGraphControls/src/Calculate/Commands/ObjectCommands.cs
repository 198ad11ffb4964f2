/*
 * Provides the read and write operations that a longitudinal profile graph uses on a dataset's
 * ground, manhole and pipe levels, and builds interpolation lines from them. Every read goes
 * through the change mode in m_typeMode: Add reads the "Changed" copies of a level and its status,
 * and Replace reads the original values. Every write goes to the "Changed" copies, is rounded to
 * LevelPrecision and marks the status Manual. The interpolator builders use the same getters, so
 * the mode also decides which values are plotted, and levels whose status is Defect are left out.
 */
using System;

using FOG.GraphControls.Calculate.Interpolators;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;



    namespace FOG.GraphControls.Calculate.Commands
    {
    /// <summary>
    /// Holds the dataset, the change mode, the project type and the rounding precision. Subclasses
    /// set m_typeMode, because the constructors here do not assign it.
    /// </summary>
    internal abstract class ObjectCommands
        {

		#region Построение интерполяторов

        /// <summary>
        /// Построение линии интерполяции по точкам поверхности земли.
        /// </summary>
        public LineInterpolator GetGroundLevelInterpolator()
        {
            // Every ground point is added as stored, with no status filter and no exception
            // handling, unlike the manhole and pipe builders below.
            LineInterpolator line = new LineInterpolator();
            IGroundLevelObject groundLevel = m_dataSet.GroundLevel;
            line.Clear();
            for (int i = 0; i < groundLevel.Count; i++)
            {
                line.Add(groundLevel[i]);
            }
            return line;
        }

        /// <summary>
        /// Построение линии интерполяции по отметкам верша колодцев.
        /// </summary>
        public LineInterpolator GetTopManholeInterpolator()
        {
            LineInterpolator line = new LineInterpolator();
            IManholeArray manholes = m_dataSet.Manholes;
            try
            {
                line.Clear();
                for (int i = 0; i < manholes.Count; i++)
                {
                    IManholeObject manhole = manholes[i];
                    // A manhole whose top status is Defect in the current mode adds no point, so
                    // the line passes straight from the neighbouring manholes. Each point is the
                    // manhole's FixUpX paired with its top level.
                    if (GetTopLevelStatusManhole(manhole) != fogMeasurementTypes.Defect)
                        line.Add(new Point2D(manhole.FixUpX, GetTopLevelManhole(manhole)));
                }
            }
            catch (Exception) { }
            return line;
        }

        /// <summary>
        /// Построение линии интерполяции по отметкам дна колодцев.
        /// </summary>
        public LineInterpolator GetBottomManholeInterpolator()
        {
            LineInterpolator line = new LineInterpolator();
            IManholeArray manholes = m_dataSet.Manholes;
            try
            {
                line.Clear();
                for (int i = 0; i < manholes.Count; i++)
                {
                    IManholeObject manhole = manholes[i];
                    // This has the same filtering as the top line, but it checks and reads the
                    // bottom level and its status.
                    if (GetBottomLevelStatusManhole(manhole) != fogMeasurementTypes.Defect)
                        line.Add(new Point2D(manhole.FixUpX, GetBottomLevelManhole(manhole)));
                }
            }
            catch (Exception) { }
            return line;
        }

        /// <summary>
        /// Построение линий интерполяции по верху труб.
        /// </summary>
        /// <returns>Массив линий интерполяции.</returns>
        public InterruptedLineInterpolator GetTopPipeInterpolator()
        {
            InterruptedLineInterpolator line = new InterruptedLineInterpolator();
            try
            {
                line.Clear();
                // Each pipe adds up to two points: its start at FixUpX with the "from" top level,
                // and its end at FixUpNextX with the "to" top level. Each end is skipped
                // separately when its own status is Defect.
                foreach (var pipe in m_dataSet.Pipes)
                {
                    if (GetFromLevelStatusPipe(pipe) != fogMeasurementTypes.Defect)
                        line.Add(new Point2D(pipe.FixUpX, GetFromLevelTopPipe(pipe)));
                    if (GetToLevelStatusPipe(pipe) != fogMeasurementTypes.Defect)
                        line.Add(new Point2D(pipe.FixUpNextX, GetToLevelTopPipe(pipe)));
                }
            }
            catch (Exception) { }
            return line;
        }

        /// <summary>
        /// Построение линий интерполяции по низу труб.
        /// </summary>
        /// <returns>Массив линий интерполяции.</returns>
        public InterruptedLineInterpolator GetBottomPipeInterpolator()
        {
            InterruptedLineInterpolator line = new InterruptedLineInterpolator();
            try
            {
                line.Clear();
                foreach (var pipe in m_dataSet.Pipes)
                {
                    // This uses the same pairing of ends as the top pipe line, but with the bottom
                    // levels of each end.
                    if (GetFromLevelStatusPipe(pipe) != fogMeasurementTypes.Defect)
                        line.Add(new Point2D(pipe.FixUpX, GetFromLevelBottomPipe(pipe)));
                    if (GetToLevelStatusPipe(pipe) != fogMeasurementTypes.Defect)
                        line.Add(new Point2D(pipe.FixUpNextX, GetToLevelBottomPipe(pipe)));
                }
            }
            catch (Exception) { }
            return line;
        }

        #endregion

        /// <summary>
        /// No range is checked here. Round applies only values from 0 through 15, so the default of
        /// -1 leaves values unrounded.
        /// </summary>
        public int LevelPrecision { get => m_levelPrecision; set => m_levelPrecision = value; }

        #region Команды модификации

        public void ChangeTopLevelManhole(IManholeObject manhole, double newValue)
        {
            // In a Hydraulic project, a manhole whose first structure is a reservoir keeps its top
            // level. Its top follows the bottom in ChangeBottomLevelManhole instead. The cast to
            // IFogNetworkPathManhole is evaluated only after the Hydraulic check passes.
            if (m_engineType == ProjectTypes.Hydraulic && ((IFogNetworkPathManhole)manhole).Structures.Count > 0 && ((IFogNetworkPathManhole)manhole).Structures[0].Type == StructureConstants.Reservoirs.ELEMENT_NAME)
            {
                return;
            }


            // A Difinite status locks the level. The status is read through the current mode, but
            // the value is always written to the Changed fields.
            if (GetTopLevelStatusManhole(manhole) != fogMeasurementTypes.Difinite)
            {
                manhole.ChangedTopLevel = Round(newValue);
                manhole.ChangedTopLevelStatus = fogMeasurementTypes.Manual;
            }
        }

        /// <summary>
        /// The status is written directly, with no lock check. This can set Difinite and so block
        /// later ChangeTopLevelManhole calls.
        /// </summary>
        public void ChangeTopLevelStatusManhole(IManholeObject manhole, fogMeasurementTypes newValue)
        {
            manhole.ChangedTopLevelStatus = newValue;
        }

        public void ChangeBottomLevelManhole(IManholeObject manhole, double newValue)
        {
            if (GetBottomLevelStatusManhole(manhole) != fogMeasurementTypes.Difinite)
            {
                manhole.ChangedBottomLevel = Round(newValue);
                manhole.ChangedBottomLevelStatus = fogMeasurementTypes.Manual;
                // For a reservoir manhole in a Hydraulic project, the top is set to the new
                // bottom. For example, a bottom of 101.234 makes both the top and the bottom
                // 101.234, and both are marked Manual.
                if (m_engineType == ProjectTypes.Hydraulic && ((IFogNetworkPathManhole)manhole).Structures.Count > 0 && ((IFogNetworkPathManhole)manhole).Structures[0].Type == StructureConstants.Reservoirs.ELEMENT_NAME)
                {
                    manhole.ChangedTopLevel = manhole.ChangedBottomLevel;
                    manhole.ChangedTopLevelStatus = fogMeasurementTypes.Manual;
                }
            }
        }

        public void ChangeBottomLevelStatusManhole(IManholeObject manhole, fogMeasurementTypes newValue)
        {
            manhole.ChangedBottomLevelStatus = newValue;
        }

        /// <summary>
        /// Проверка отметки низа трубы относительно отметки колодца в который она входит.
        /// </summary>
        /// <param name="pipe">Труба.</param>
        /// <param name="pipeLevel">Отметка трубы в промежуточных (мнимых) колодцах.</param>
        /// <param name="manhole">Колодец.</param>
        /// <returns>Признак прохождения проверки (true - проверка пройдена; false - проверка не пройдена).</returns>
        public bool ValidatePipeLevelAgainstManhole(IPipeObject pipe, double pipeLevel, IManholeObject manhole)
        {
            try
            {
                // The check fails when the manhole bottom lies above the pipe's adjusted bottom.
                // For example, a bottom of 100.0 with pipeLevel 99.8 and DeltaBottom 0.1 gives
                // 99.9 < 100.0, so the result is false. A manhole level whose status is Defect is
                // not checked.
                if (GetBottomLevelStatusManhole(manhole) != fogMeasurementTypes.Defect && GetBottomLevelManhole(manhole) > pipeLevel + pipe.DeltaBottom)
                    return false;

                // The check also fails when the manhole top lies below pipeLevel plus DeltaTop.
                if (GetTopLevelStatusManhole(manhole) != fogMeasurementTypes.Defect && GetTopLevelManhole(manhole) < pipeLevel + pipe.DeltaTop)
                    return false;
            }
            catch { }

            // The result is true when both checks pass, when both levels are Defect, or when
            // reading a level threw an exception.
            return true;
        }

        public void ChangeFromLevelPipe(IPipeObject pipe, double newValue, bool forceAssign)
        {
            // When forceAssign is true, the Difinite lock is skipped and the level is overwritten
            // even if the status is Difinite.
            if (forceAssign || GetFromLevelStatusPipe(pipe) != fogMeasurementTypes.Difinite)
            {
                pipe.FromLevelChanged = Round(newValue);
                pipe.FromLevelStatusChanged = fogMeasurementTypes.Manual;
            }
        }

        public void ChangeFromLevelTopPipe(IPipeObject pipe, double newValue)
        {
            // The top and bottom of the pipe's "from" end share one status,
            // FromLevelStatusChanged. Changing either one marks the whole end Manual.
            if (GetFromLevelStatusPipe(pipe) != fogMeasurementTypes.Difinite)
            {
                pipe.FromLevelTopChanged = Round(newValue);
                pipe.FromLevelStatusChanged = fogMeasurementTypes.Manual;
            }
        }

        public void ChangeFromLevelBottomPipe(IPipeObject pipe, double newValue)
        {
            if (GetFromLevelStatusPipe(pipe) != fogMeasurementTypes.Difinite)
            {
                pipe.FromLevelBottomChanged = Round(newValue);
                pipe.FromLevelStatusChanged = fogMeasurementTypes.Manual;
            }
        }

        public void ChangeFromLevelStatusPipe(IPipeObject pipe, fogMeasurementTypes newValue)
        {
            pipe.FromLevelStatusChanged = newValue;
        }

        /// <summary>
        /// This mirrors ChangeFromLevelPipe for the "to" end, but subclasses can only call it from
        /// inside.
        /// </summary>
        protected void ChangeToLevelPipe(IPipeObject pipe, double newValue, bool forceAssign)
        {
            if (forceAssign || GetToLevelStatusPipe(pipe) != fogMeasurementTypes.Difinite)
            {
                pipe.ToLevelChanged = Round(newValue);
                pipe.ToLevelStatusChanged = fogMeasurementTypes.Manual;
            }
        }

        public void ChangeToLevelTopPipe(IPipeObject pipe, double newValue)
        {
            // The "to" end's top and bottom share ToLevelStatusChanged, in the same way as the
            // "from" end.
            if (GetToLevelStatusPipe(pipe) != fogMeasurementTypes.Difinite)
            {
                pipe.ToLevelTopChanged = Round(newValue);
                pipe.ToLevelStatusChanged = fogMeasurementTypes.Manual;
            }
        }

        public void ChangeToLevelBottomPipe(IPipeObject pipe, double newValue)
        {
            if (GetToLevelStatusPipe(pipe) != fogMeasurementTypes.Difinite)
            {
                pipe.ToLevelBottomChanged = Round(newValue);
                pipe.ToLevelStatusChanged = fogMeasurementTypes.Manual;
            }
        }

        public void ChangeToLevelStatusPipe(IPipeObject pipe, fogMeasurementTypes newValue)
        {
            pipe.ToLevelStatusChanged = newValue;
        }

        #endregion

        #region Команды запроса данных из модели
        
        //--- Колодец ---

        public double GetTopLevelManhole(IManholeObject manhole)
        {
            double value = 0;
            // In a mode other than Add or Replace, the result stays 0. Each level getter below
            // follows the same pattern.
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = manhole.ChangedTopLevel;
                    break;
                case ChangesMode.Replace:
                    value = manhole.TopLevel;
                    break;
            }
            return value;
        }

        public fogMeasurementTypes GetTopLevelStatusManhole(IManholeObject manhole)
        {
            // Defect is the starting value, so in a mode other than Add or Replace every level
            // reads as Defect. The interpolators then skip it, and the Change methods treat it as
            // unlocked.
            fogMeasurementTypes value = fogMeasurementTypes.Defect;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = manhole.ChangedTopLevelStatus;
                    break;
                case ChangesMode.Replace:
                    value = manhole.TopLevelStatus;
                    break;
            }
            return value;
        }

        public double GetBottomLevelManhole(IManholeObject manhole)
        {
            double value = 0;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = manhole.ChangedBottomLevel;
                    break;
                case ChangesMode.Replace:
                    value = manhole.BottomLevel;
                    break;
            }
            return value;
        }

        public fogMeasurementTypes GetBottomLevelStatusManhole(IManholeObject manhole)
        {
            fogMeasurementTypes value = fogMeasurementTypes.Defect;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = manhole.ChangedBottomLevelStatus;
                    break;
                case ChangesMode.Replace:
                    value = manhole.BottomLevelStatus;
                    break;
            }
            return value;
        }

        //--- Труба ---

        public double GetFromLevelPipe(IPipeObject pipe)
        {
            double value = 0;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.FromLevelChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.FromLevel;
                    break;
            }
            return value;
        }

        public double GetFromLevelTopPipe(IPipeObject pipe)
        {
            double value = 0;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.FromLevelTopChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.FromLevelTop;
                    break;
            }
            return value;
        }

        public double GetFromLevelBottomPipe(IPipeObject pipe)
        {
            double value = 0;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.FromLevelBottomChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.FromLevelBottom;
                    break;
            }
            return value;
        }

        /// <summary>
        /// This status covers the pipe's FromLevel, FromLevelTop and FromLevelBottom values
        /// together.
        /// </summary>
        public fogMeasurementTypes GetFromLevelStatusPipe(IPipeObject pipe)
        {
            fogMeasurementTypes value = fogMeasurementTypes.Defect;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.FromLevelStatusChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.FromLevelStatus;
                    break;
            }
            return value;
        }

        public double GetToLevelPipe(IPipeObject pipe)
        {
            double value = 0;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.ToLevelChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.ToLevel;
                    break;
            }
            return value;
        }
        
        public double GetToLevelTopPipe(IPipeObject pipe)
        {
            double value = 0;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.ToLevelTopChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.ToLevelTop;
                    break;
            }
            return value;
        }

        public double GetToLevelBottomPipe(IPipeObject pipe)
        {
            double value = 0;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.ToLevelBottomChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.ToLevelBottom;
                    break;
            }
            return value;
        }

        /// <summary>
        /// This status covers the ToLevel, ToLevelTop and ToLevelBottom values of the pipe's "to"
        /// end.
        /// </summary>
        public fogMeasurementTypes GetToLevelStatusPipe(IPipeObject pipe)
        {
            fogMeasurementTypes value = fogMeasurementTypes.Defect;
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    value = pipe.ToLevelStatusChanged;
                    break;
                case ChangesMode.Replace:
                    value = pipe.ToLevelStatus;
                    break;
            }
            return value;
        }

        #endregion

        /// <summary>
        /// Выполнить операцию.
        /// </summary>
        public void Change()
        {
            switch (m_typeMode)
            {
                case ChangesMode.Add:
                    break;
                case ChangesMode.Replace:
                    break;
            }
        }


		#region Внутренние методы

        /// <summary>
        /// Rounds with Math.Round to m_levelPrecision decimal places when that value is from 0
        /// through 15, which is the range Math.Round accepts for digits. For example, a precision
        /// of 2 turns 12.3456 into 12.35, and a precision of -1 returns 12.3456 unchanged.
        /// </summary>
        protected double Round(double value)
        {
            if ((m_levelPrecision > -1) && (m_levelPrecision <= 15))
            {
                return Math.Round(value, m_levelPrecision);
            }
            else
            {
                return value;
            }
        }

        #endregion

		#region Переменные

		/// <summary>
		/// Режим изменений.
		/// </summary>
		protected ChangesMode m_typeMode;

		/// <summary>
		/// Набор данных.
		/// </summary>
		protected ILongitudinalProfileDataset m_dataSet;

		/// <summary>
		/// Тип расчета
		/// </summary>
		protected ProjectTypes m_engineType = (ProjectTypes)(-1);

        /// <summary>
        /// Точность начертания отметок
        /// </summary>
         int m_levelPrecision = -1;
        #endregion

		/// <summary>
		/// Only the dataset is stored here. m_engineType keeps its default cast from -1, and the
		/// reservoir rules apply only when it equals ProjectTypes.Hydraulic.
		/// </summary>
		public ObjectCommands(ILongitudinalProfileDataset constructDataSet)
		{
			m_dataSet = constructDataSet;
		}

		public ObjectCommands(ILongitudinalProfileDataset constructDataSet, ProjectTypes engineType)
			:
			this(constructDataSet)
		{
			// The engine type is set after the chained constructor has stored the dataset. It
			// enables the Hydraulic reservoir rules in the manhole level changes.
			this.m_engineType = engineType;
		}
		}
    }
