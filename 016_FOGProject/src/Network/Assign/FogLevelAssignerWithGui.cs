namespace FOG.Project.Network.Assign
{
    using global::FOG.Interfaces;

    using FOG.Common;

    /// <summary>
    /// Класс для работы с назначением высот
    /// </summary>
    public class FogLevelAssignerWithGui : FOG.Interfaces.ILevelAssignerWithGui
    {
        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="extension">
        /// Расширение FOG
        /// </param>
        public FogLevelAssignerWithGui(IFogExtension extension)
        {
            this.Extension = extension;
            // The context is built once here and shared by every workflow this object creates, so
            // all assignments run against the same application.
            this.Context = new ApplicationContext(extension.Application);
        }

        /// <summary>
        /// Контекст приложения
        /// </summary>
        private ApplicationContext Context { get; set; }

        /// <summary>
        /// Расширение FOG
        /// </summary>
        private IFogExtension Extension { get; set; }

        /// <summary>
        /// Назначить отметки ОЗК
        /// </summary>
        /// <param name="caption">
        /// Заголовок
        /// </param>
        public void AdjustManholeTopLevelToGroundLevel(string caption)
        {
            var workflow = new ManholeTopLevelToGroundLevelAssignerWorkflow
                               {
                                   Context = this.Context,
                                   Extension = this.Extension
                               };
            workflow.Assign(caption);
        }

        /// <summary>
        /// Назначить дно люков по отметке земли
        /// </summary>
        /// <param name="caption">
        /// Заголовок
        /// </param>
        public void AdjustManholeBottomLevelToGroundLevel(string caption)
        {
            // Bottom-from-ground, top-from-bottom and bottom-from-top assignments get a height
            // validator; top-from-ground and the manhole/pipe workflows are given none.
            var workflow = new ManholeBottomLevelToGroundLevelAssignerWorkflow
                               {
                                   Context = this.Context,
                                   Extension = this.Extension,
                                   HeightValidator = this.CreateHeightValidator()
                               };
            workflow.Assign(caption);
        }

        /// <summary>
        /// Назначить верх люков по дну
        /// </summary>
        /// <param name="caption">
        /// Заголовок
        /// </param>
        public void AdjustManholeTopLevelToBottomLevel(string caption)
        {
            var workflow = new ManholeTopLevelToBottomLevelAssignerWorkflow
                               {
                                   Context = this.Context,
                                   Extension = this.Extension,
                                   HeightValidator = this.CreateHeightValidator()
                               };
            workflow.Assign(caption);
        }

        /// <summary>
        /// Назначить дно люков по верху
        /// </summary>
        /// <param name="caption">
        /// Заголовок
        /// </param>
        public void AdjustManholeBottomLevelToTopLevel(string caption)
        {
            var workflow = new ManholeBottomLevelToTopLevelAssignerWorkflow
                               {
                                   Context = this.Context,
                                   Extension = this.Extension,
                                   HeightValidator = this.CreateHeightValidator()
                               };
            workflow.Assign(caption);
        }

        /// <summary>
        /// Назначить люки по трубам
        /// </summary>
        /// <param name="caption">
        /// Заголовок
        /// </param>
        public void AdjustManholeLevelsToPipeLevels(string caption)
        {
            var workflow = new ManholeLevelsToPipeLevelsAssignerWorkflow
                               {
                                   Context = this.Context,
                                   Extension = this.Extension
                               };
            workflow.Assign(caption);
        }

        /// <summary>
        /// Назначит трубы по люкам
        /// </summary>
        /// <param name="caption">
        /// Заголовок
        /// </param>
        public void AdjustPipeLevelsToManholeLevels(string caption)
        {
            var workflow = new PipeLevelsToManholeLevelsAssignerWorkflow
                               {
                                   Context = this.Context,
                                   Extension = this.Extension
                               };
            workflow.Assign(caption);
        }

        /// <summary>
        /// Создать валидатор высоты
        /// </summary>
        /// <returns>
        /// Возвращает валидатор высоты
        /// </returns>
        protected virtual IHeightValidator CreateHeightValidator()
        {
            // Subclasses override this to change which heights are rejected; a new validator is
            // created for each assignment call.
            return new HeightValidator();
        }

        /// <summary>
        /// Тип, описывающу проверку конкретной высоты
        /// </summary>
        protected class HeightValidator : IHeightValidator
        {
            /// <summary>
            /// Проверяет, корректна ли высота
            /// </summary>
            /// <param name="height">
            /// Значение высоты
            /// </param>
            /// <returns>
            /// Возвращает значение, указывающее, корректна ли высота
            /// </returns>
            public virtual bool IsHeightInvalid(double height)
            {
                // NaN, zero and any negative height count as invalid, so a level of exactly 0 is
                // rejected as well.
                return double.IsNaN(height) || (height <= 0d);
            }
        }
    }
}
