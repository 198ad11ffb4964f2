using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Extension.Network;
using Fog.Extension.Network.Design;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Network.Design
{
    /// <summary>
    /// Для реализации создания сетей труб в редакторе.
    /// </summary>
    /// <remarks>
    /// Для начала создания объекта должна быть добавлена первая труба.
    /// Все точки и трубы стоятся в Единой системе координат проекта (Vfs). При этом
    /// нужна дополнительная работа для обеспечения отображения в MapsSpatialReference.
    /// Это будет работать правильно, если не используется виртуальная система координат.
    /// </remarks>
    internal class PipeNetwork : IDisposable
    {
        /// <summary>
        /// Spatial reference that pipe vertices are stored in. Floating and submitted pipe points
        /// are projected into it, independently of the map's display reference.
        /// </summary>
        private readonly ISpatialReference m_pipeSpatialReference;

        /// <summary>
        /// Spatial reference that manhole locations are stored in. It can differ from the pipe
        /// reference, so each kind of point is projected on its own.
        /// </summary>
        private readonly ISpatialReference m_manholeSpatialReference;

        public PipeNetwork(ISpatialReference pipeSpatialReference,
                           ISpatialReference manholeSpatialReference)
        {
            m_pipeSpatialReference = pipeSpatialReference;
            m_manholeSpatialReference = manholeSpatialReference;
            // Invariant kept by the submit and rollback methods: once started, ManholeCount ==
            // PipeCount + 1. For example, 3 manholes go with 2 pipes.
            NewManholes = new List<IManholeToCreate>();
            NewPipes = new List<IPipeToCreateEdit>();
            DrawPipes = true;
        }

        private IList<IManholeToCreate> NewManholes { get; set; }

        private IList<IPipeToCreateEdit> NewPipes { get; set; }

        internal IWeakMapCooperationContext MapContext { get; set; }

        public ISpatialReference MapSpatialReference
        {
            // MapContext must be assigned before anything that projects to the map, including
            // drawing and the compatible-point helpers.
            get { return MapContext.MapSpatialReference; }
        }

        public IPipeToCreateEdit FloatingPipe { get; set; }

        public INewManholeToCreate FloatingManhole { get; set; }

        /// <summary>
        /// Необходимо ли отображать геометрию труб в методе
        /// DrawNetwork()
        /// </summary>
        public bool DrawPipes { get; set; }

        #region Results

        /// <summary>
        /// Получение результирующих точек.
        /// </summary>
        /// <remarks>
        /// Метод работает в предположении, что построение завершено соединением
        /// дополнительно к исходным данным еще одной последней трубы, которая инициализируется
        /// при создании существующего экземпляра класса.
        /// </remarks>
        public IList<IManholeToCreate> GetResultantManholes()
        {
            // Returns the live list, so later submits, rollbacks and DeleteAll change what the
            // caller holds.
            return NewManholes;
        }

        /// <summary>
        /// Получение результатов по трубам.
        /// </summary>
        /// <remarks>
        /// Метод работает в предположении, что построение завершено соединением
        /// дополнительно к исходным данным еще одной последней трубы, которая инициализируется
        /// при создании существующего экземпляра класса.
        /// </remarks>
        public IEnumerable<IPipeToCreate> GetResultantPipes()
        {
            // Cast is lazy and runs over NewPipes each time the result is enumerated.
            return NewPipes.Cast<IPipeToCreate>();
        }

        #endregion Results

        #region Движение

        public void MoveFloatingPoint(IPoint mapPoint)
        {
            // Until a pipe with at least one segment exists, only the manhole marker follows the
            // pointer. A new floating manhole is created on every move.
            if ((FloatingManhole == null) || (FloatingPipe == null) || (FloatingPipe.SegmentsCount == 0))
            {
                // Рисуем пока только местоположение мены без трубы
                InitializeFloatingManhole(mapPoint);
                return;
            }
            
            /* Очень тонкий блок:
             * Компенсация 2 факторов: копирование с одного графического слоя на другой несет  неточности
             *  еще раз с ними перепроектируем в VFS. 
             * Важность в том, чтобы движение выше выполнялось только в одном слое гео объектов НЕ СМЕШИВАЯ СЛОИ.
             * */
            var manholeMoved = GetManholeCompatiblePoint(mapPoint);
            var pipeMoved = GetPipeCompatiblePoint(mapPoint);

            ((IManholeToCreateEdit) FloatingManhole).Location = manholeMoved;
            // ChangeLastPoint moves the loose end of the rubber-band segment.
            FloatingPipe.ChangeLastPoint(pipeMoved);
        }

        private void AddLineForFloatingPipe(IPoint fromPoint, IPoint toPoint)
        {
            var line = GeometryUtils.CreateLine(fromPoint, toPoint);
            FloatingPipe.AddSegment((ISegment) line);
        }

        /// <summary>
        /// Внедрение текущей точки как промежуточной вершины трубы: должно использоваться для
        /// добавления поворотных точек, имеющих целью разбить существующую трубу на части.
        /// </summary>
        /// <exception cref="InvalidOperationException"><see cref="NotStarted"/></exception>
        public void SubmitFloatingPointAsIntermediateForFloatingPipe()
        {
            // Intermediate vertices need an existing start manhole. This check comes before
            // validation, so an empty network gets the specific message.
            if (NotStarted)
            {
                throw new InvalidOperationException(Resources.CANT_START_NETWORK_WITH_INTERMEDIATE_POINT);
            }
            ValidateFloatingConstructionForUsage();

            var previous = GeometryUtils.CreateCopy(FloatingManhole.Location);
            previous = GetPipeCompatiblePoint(previous);

            // Разбиваем существующий сегмент двумя прокладками без геометрии: чтобы построение далее продолжалось
            AddLineForFloatingPipe(previous, previous);
        }

        /// <summary>
        /// Проверить можно ли зафиксировать текущий выбор как колодец.
        /// </summary>
        public bool CanSubmitAsManholeIfLastEqualPointIs(int lastSnappedManholeIndex)
        {
            // Если имеют место снаппинг с предыдущей колодцем и нет ни одного сегмента:
            // Этот запрет позволяет предотвратить ошибку ArcGis Нельзя создавать пути в сети 
            // с единственной нулевой длины трубой

            // Поэтому в существующей сети можно выполнить данное ограничение:
            if (lastSnappedManholeIndex >= 0 && (lastSnappedManholeIndex == (ManholeCount - 1)) && FloatingPipe.SegmentsCount < 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Внедрение текущей точки и пиши как конечной вершины существующей трубы: должно
        /// использоваться для добавления конечных точек для труб.
        /// </summary>
        /// <param name="snappedManholeIndex">Если existingIndex больше нуля, то проверка <see cref="ManholeCount"/>
        ///  должна быть выполнена вызывающей стороной.</param>
        /// <exception cref="InvalidOperationException">
        /// <see cref="ValidateFloatingPipeForUsage"/>
        /// <see cref="ValidateFloatingManholeForUsage"/>
        /// </exception>
        public void SubmitFloatingPointAsManhole(int snappedManholeIndex)
        {
            // Captured before NewManholes.Add changes the counts. With 0 manholes this is false,
            // so the first submitted manhole starts the network and no pipe is added.
            bool startedBeforeManhole = Started;
            ValidateFloatingManholeForUsage();
            if (startedBeforeManhole)
            {
                ValidateFloatingPipeForUsage();
            }
            IManholeToCreate manhole = FloatingManhole;
            // For a snapped target, a reference carrying CollectionIndex is stored in place of the
            // floating manhole object. Its location is still the floating one.
            if (snappedManholeIndex >= 0)
            {
                manhole = new ManholeToCreateReference(FloatingManhole.Location)
                              {
                                  CollectionIndex = snappedManholeIndex
                              };
            }

            NewManholes.Add(manhole);
            if (startedBeforeManhole)
            {
                NewPipes.Add(FloatingPipe);
            }
            // The next floating manhole and pipe start at the point just submitted, so consecutive
            // pipes share this manhole's position.
            InitializeFloatingPoint(FloatingManhole.Location);
        }

        #endregion Движение

        /// <summary>
        /// Начать построение с задания начального колодца
        /// </summary>
        /// <param name="manhole">Колодец дожен быть инициализирован праильными координатами
        /// и системой координат в единой верт.  системе координат</param>
        public void SubmitStartManhole(IManholeToCreate manhole)
        {
            // Allowed only on an empty network, which includes one emptied by DeleteAll.
            if (NewManholes.Count > 0)
            {
                throw new InvalidOperationException("Manholes collection is already not empty");
            }
            NewManholes.Add(manhole);
            InitializeFloatingPoint(manhole.Location);
        }

        /// <summary>
        /// Перенос текущей точки на заданное местоположение: данная операция может понадобиться
        /// для устранения округлений до числа отрисовки экрана, которые производил ArcGis при
        /// перемещении на экране.
        /// </summary>
        /// <param name="mapPoint"></param>
        private void InitializeFloatingPoint(IPoint mapPoint)
        {
            InitializeFloatingManhole(mapPoint);
            // Both are rebuilt from the same map point, each projected into its own reference.
            InitializeFloatingPipe(mapPoint);
        }

        /// <summary>
        /// Инициализация новой трубы, которая переносится вслед за движением мыши или другого
        /// указательного устройства.
        /// </summary>
        /// <param name="mapPoint"></param>
        private void InitializeFloatingPipe(IPoint mapPoint)
        {
            // Труба инициализируется от текущего положения мыши:
            var lastMapTube = GetPipeCompatiblePoint(mapPoint);

            // A fresh pipe object is used, so the one already added to NewPipes is not touched by
            // later moves.
            FloatingPipe = new PipeToCreate();

            // Предыдущая конечная становитсяв VFS начальная:
            var previousFvsPipe = GeometryUtils.CreateCopy(lastMapTube);
            // The first segment has zero length, from the point to itself. SegmentsCount becomes 1
            // and MoveFloatingPoint then stretches it.
            AddLineForFloatingPipe(previousFvsPipe, lastMapTube);
        }


        /// <summary>
        /// Иициализация местоположения плавающего колодца на заданную точку геометр объекта.
        /// </summary>
        /// <param name="mapPoint"></param>
        private void InitializeFloatingManhole(IPoint mapPoint)
        {
            var  manholeCompatiblePoint = GetManholeCompatiblePoint(mapPoint);
            FloatingManhole = new NewManholeToCreate(manholeCompatiblePoint);
        }

        private void ValidateFloatingManholeForUsage()
        {
            if ((FloatingManhole == null) || (FloatingManhole.Location == null))
            {
                throw new InvalidOperationException("Floating manhole is invalid");
            }
        }

        private void ValidateFloatingPipeForUsage()
        {
            if ((FloatingPipe == null) || (FloatingPipe.SegmentsCount == 0))
            {
                throw new InvalidOperationException("Floating pipe is invalid");
            }
        }

        private void ValidateFloatingConstructionForUsage()
        {
            ValidateFloatingManholeForUsage();
            ValidateFloatingPipeForUsage();
        }

        /// <summary>
        /// Отмена последней точки в построении сети.
        /// </summary>
        public void RallbackLastPoint()
        {
            // With at most the rubber-band segment left, undo goes back past the last submitted
            // manhole. Otherwise only the last intermediate vertex is dropped.
            if ((FloatingPipe == null) || (FloatingPipe.SegmentsCount <= 1))
            {
                // Два случая: нет плавающей трубы, когда она еще не создана, но
                // текущая Task ожидает "перехват" либо последняя труба на этом может быть отвергнута

                if (PipeCount > 0)
                {
                    // Read before RemoveAt, so both use the same PipeCount - 1. For example, with
                    // 2 manholes and 1 pipe, the pipe becomes floating again and the counts drop
                    // to 1 and 0.
                    var lastPipe = GetPipeEdit(PipeCount - 1);
                    ((IManholeToCreateEdit) FloatingManhole).Location = lastPipe.GetLastPointCopy();
                    FloatingPipe = lastPipe;
                    NewPipes.RemoveAt(PipeCount - 1);
                }
                else
                {
                    // With no pipes left, MoveFloatingPoint goes back to moving only the marker.
                    FloatingPipe = null;
                }

                // Guarded so that undo on an empty network does nothing to the list.
                if (ManholeCount > 0)
                {
                    NewManholes.RemoveAt(ManholeCount - 1);
                }
            }
            else
            {
                FloatingPipe.RemoveLast();
                ((IManholeToCreateEdit) FloatingManhole).Location = FloatingPipe.GetLastPointCopy();
            }
        }

        /// <summary>
        /// Найти индекс последнего существующего элемента, используемого для построения сети и
        /// удовлетворяющего внедрению текущей точки в виде конечной трубы.
        /// </summary>
        /// <param name="mapPoint">Размещение с помощью мыши в запутанной системе координат карты.</param>
        public int FindExistingManholeIndexForSnapping(IPoint mapPoint, double snappingTolerance)
        {
            // The circle is built around a point calibrated to the manhole reference, and the
            // polygon is then projected into that same reference as the candidates.
            var searchPoint = GeometryUtils.CreateCopy(mapPoint);
            GeometryUtils.Calibrate(searchPoint, m_manholeSpatialReference);
            var polygonAroundPoint = GeometryUtils.CreateCirclePolygon(searchPoint,
                                                                       snappingTolerance);
            GeometryUtils.Project(polygonAroundPoint, m_manholeSpatialReference);
            var manholePoint = ((IRelationalOperator) polygonAroundPoint);
            // Scans from index 0, so the lowest matching index wins. The result is -1 when no
            // manhole lies inside.
            for (int i = 0; i < ManholeCount; i++)
            {
                // Получесние geometry необходимо: потому что допуские из свойств геометрии используются как абсолютные.
                var manholeGeometry = GetManholeCompatiblePoint(GetManholeGeometry(i));
                if (manholePoint.Contains(manholeGeometry))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Обеспечивает получение индекса последней трубы, указывающей на колодец соответствующий
        /// заданному.
        /// </summary>
        /// <param name="existingIndex">
        /// Неотрицательный индекс существующего элемента в сети, к которому подцепил
        /// floating колодец мы начинаем искать альтернативное начало.
        /// </param>
        public int FindLastReferenceToExistingManholeIndex(int existingIndex)
        {
            // An out-of-range index gives -1, the same value used for "no snap".
            if ((existingIndex < 0) || (existingIndex >= ManholeCount))
            {
                return -1;
            }

            // Scans from the end, so the newest reference to existingIndex wins. For example, with
            // [A, B, ref(0)] and index 0 the result is 2. With no reference, existingIndex itself
            // is returned.
            for (int i = ManholeCount - 1; i >= 0; i--)
            {
                var manhole = GetManhole(i);
                if ((manhole is IManholeToCreateReference) && (((IManholeToCreateReference) manhole).CollectionIndex == existingIndex))
                {
                    return i;
                }
            }

            return existingIndex;
        }

        public IPoint SnapToExistingManhole(IPoint mapPoint, int index)
        {
            // A negative index means no snap, and the input instance is returned unchanged.
            if (index < 0)
            {
                return mapPoint;
            }
            var snapGeometry = GetManholeGeometry(index);
            // The result is expressed in the pointer's spatial reference, not in the manhole
            // storage reference.
            return GeometryUtils.Project(GeometryUtils.CreateCopy(snapGeometry),
                                         mapPoint.SpatialReference);
        }

        public int ManholeCount
        {
            get { return NewManholes.Count; }
        }

        public int PipeCount
        {
            get { return NewPipes.Count; }
        }

        /// <summary>
        /// Получить определенный трубы.
        /// </summary>
        /// <param name="index">Индекс [0; PipesCount]</param>
        public IPolyline GetPipeGeometry(int index)
        {
            // Valid indexes run from 0 to PipeCount - 1. The list indexer throws
            // ArgumentOutOfRangeException outside that range.
            var pipe = GetPipe(index);
            return pipe.AsPolyline();
        }

        public IPipeToCreate GetPipe(int index)
        {
            // Relies on every stored edit object also implementing IPipeToCreate.
            return (IPipeToCreate) NewPipes[index];
        }

        private IPipeToCreateEdit GetPipeEdit(int index)
        {
            return NewPipes[index];
        }


        private IManholeToCreate GetManhole(int index)
        {
            return NewManholes[index];
        }

        /// <summary>
        /// Получение координат определенного колодца.
        /// </summary>
        /// <param name="index">Индекс [0; ManholeCount]</param>
        public IPoint GetManholeGeometry(int index)
        {
            return GetManhole(index).Location;
        }

        public IPoint GetLastManholeGeometry()
        {
            // An empty network gives index -1, and the list indexer throws.
            return GetManholeGeometry(ManholeCount - 1);
        }

        public void DeleteAll()
        {
            NewManholes.Clear();
            NewPipes.Clear();
            // FloatingManhole is kept, so the marker is still drawn after clearing.
            FloatingPipe = null;
        }

        public void Dispose()
        {
            // After Dispose, any member that touches the lists throws NullReferenceException.
            NewManholes = null;
            NewPipes = null;
            FloatingManhole = null;
            FloatingPipe = null;
        }

        /// <summary>
        /// Отобразить сеть в соответствии с назначенными условными мерами.
        /// </summary>
        public void DrawNetwork(IMapCooperationContext mapContext)
        {
            mapContext.UpdateScreen();

            if (DrawPipes)
            {
                // Представление ожидаемого появления труб на карте:
                foreach (var pipe in NewPipes.Cast<IPipeToCreate>())
                {
                    DrawPipe(pipe, mapContext);
                }

                // The floating pipe is drawn after the submitted ones. DrawPipe returns early when
                // it is null.
                DrawPipe((IPipeToCreate) FloatingPipe, mapContext);
            }

            // Представление ожидаемого появления колодцев
            foreach (var manhole in NewManholes)
            {
                DrawManhole(manhole, mapContext);
            }

            // Примечание: здесь "плавающий" колодец  нужен для тех команд, которые используют его
            // геометрию как вспомогательную точку (вычисление сложности при отображении лотков.)
            DrawManhole(FloatingManhole, mapContext);
        }

        private void DrawManhole(IManholeToCreate manhole, IMapCooperationContext mapContext)
        {
            if ((manhole != null) && (manhole.Location != null))
            {
                // Projection is applied to a copy, not to manhole.Location, which stays in the
                // manhole reference.
                var p = GeometryUtils.CreateCopy(manhole.Location);
                var locationInMaps = GeometryUtils.Project(p, MapSpatialReference);
                mapContext.DrawGeometryInActiveView(locationInMaps,
                                                    mapContext.ManholeSymbol);
            }
        }

        private void DrawPipe(IPipeToCreate pipe, IMapCooperationContext mapContext)
        {
            if (pipe == null)
            {
                return;
            }

            var p = pipe.AsPolyline();
            if (p != null)
            {
                var geometryCopy = GeometryUtils.CreateCopy(p);
                var geometryInMaps = GeometryUtils.Project(geometryCopy, MapSpatialReference);
                mapContext.DrawGeometryInActiveView(geometryInMaps,
                                                    mapContext.PipeSymbol);
            }
        }

        /// <summary>
        /// Приводит заданную точку к координатам точки, которые должны будут быть использованы
        /// для создания колодца, в формате системы координат для хранения колодцев независимо от
        /// проецирования при отображении карты.
        /// </summary>
        /// <remarks>
        /// Метод важен в том, что исключает сообщение об ошибке Не удалось создать сеть,
        /// поскольку Geometry не правильно спроектирована или не существует при сохранении сети.
        /// </remarks>
        /// <param name="point"></param>
        /// <returns></returns>
        private IPoint GetManholeCompatiblePoint(IGeometry point)
        {
            var manholeCompatiblePoint = (IPoint) GeometryUtils.Project(GeometryUtils.CreateCopy(point),
                                                                m_manholeSpatialReference);
            // Calibration is applied only when the input shares the map's FactoryCode. Two
            // references with equal codes count as the same system here.
            if (point.SpatialReference.FactoryCode == MapSpatialReference.FactoryCode)
            {
                GeometryUtils.Calibrate(manholeCompatiblePoint, MapSpatialReference);
            }
            return manholeCompatiblePoint;
        }

        /// <summary>
        /// Приводит заданную точку к координатам точки, которые должны будут быть использованы
        /// для создания трубы, в формате системы координат для хранения труб независимо от
        /// проецирования при отображении карты.
        /// </summary>
        /// <remarks>
        /// Метод важен в том, что исключает сообщение об ошибке Не удалось создать сеть,
        /// поскольку Geometry не правильно спроектирована или не существует при сохранении сети.
        /// </remarks>
        private IPoint GetPipeCompatiblePoint(IGeometry point)
        {
            var pipeCompatiblePoint = (IPoint)GeometryUtils.Project(GeometryUtils.CreateCopy(point), 
                                                                        m_pipeSpatialReference);

            // Same rule as for manholes, applied to the pipe reference.
            if (point.SpatialReference.FactoryCode == MapSpatialReference.FactoryCode)
            {
                GeometryUtils.Calibrate(pipeCompatiblePoint, MapSpatialReference);
            }

            return pipeCompatiblePoint;
        }

        #region Зависимые вычисления

        /// <summary>
        /// Отсутствие всяких начатых этапов построения.
        /// </summary>
        public bool NotStarted
        {
            // True before the first manhole and again after a rollback or DeleteAll removes them
            // all.
            get { return ManholeCount == 0; }
        }

        /// <summary>
        /// Описание построенной сети формально корректно: есть пара созданных колодец-труба.
        /// </summary>
        public bool IsValid
        {
            // Example: 3 manholes and 2 pipes are valid. 3 manholes and 3 pipes are not.
            get { return (ManholeCount == (PipeCount + 1)); }
        }

        /// <summary>
        /// Построение начато: есть созданная труба либо единственный начальный колодец.
        /// </summary>
        public bool Started
        {
            // A lone start manhole counts as started. Once a pipe exists, the manhole count no
            // longer matters.
            get { return ((PipeCount > 0) || (ManholeCount == 1)); }
        }

        /// <summary>
        /// Проверка допустимости создания пути.
        /// </summary>
        public bool EnoughToCreatePath
        {
            get
            {
                // The smallest path is 2 manholes joined by 1 pipe.
                return (ManholeCount >= 2) && (PipeCount >= 1);
            }
        }

        #endregion
    }
}
