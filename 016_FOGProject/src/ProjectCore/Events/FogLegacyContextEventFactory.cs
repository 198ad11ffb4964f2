using Fog.LegacySupport.Intefaces;

namespace FOG.Project.ProjectCore.Events
{
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.Editor;
    using ESRI.ArcGIS.Geodatabase;

    using System;

    using FOG.Interfaces;

    /// <summary>
    /// Фабрика эмиттеров события для декорирования событий легаси экстеншена
    /// </summary>
    public class FogLegacyContextEventFactory : IFogContextEventFactory
    {
        /// <summary>
        /// Фабрика эмиттеров событий
        /// </summary>
        private IFogLegacyContextEventFactory m_legacyEventEmitterFactory;

        /// <summary>
        /// Создает экземпляр FogLegacyContextEventFactory
        /// </summary>
        /// <param name="application"> Приложегие</param>
        public FogLegacyContextEventFactory(IApplication application)
        {
            // Construction fails with InvalidOperationException unless the legacy extension is
            // present and provides a factory, so this type can only be used next to it.
            this.Initialize(application);
        }

        /// <summary>
        /// Выполняет инициализацию фабрики эмиттеров событий
        /// </summary>
        /// <param name="application">Приложение</param>
        /// <exception cref="InvalidOperationException">Исключение возникает:
        /// 1) при попытке инициализации без фогова легаси экстеншена;
        /// 2) при попытке инициализации когда фогов легаси экстеншен не реализует IFogLegacyExtension ;
        /// 3) при попытке инициализации когда фогов легаси экстеншен не предоставляет фабрику эмиттеров</exception>
        private void Initialize(IApplication application)
        {
            // Fixed class ID of the legacy extension; the lookup below returns null if that
            // extension is not loaded.
            UID legacyExtensionUID = new UIDClass { Value = "{F3B0AF79-94A3-46CA-A738-905BA0815382}" };

            IExtension legacyExtension = application.FindExtensionByCLSID(legacyExtensionUID);
            if (legacyExtension == null)
            {
                throw new InvalidOperationException("No legacy extension is found");
            }

            // Checked before the cast below so a wrong extension type gives a clear message
            // instead of InvalidCastException.
            if (!(legacyExtension is IFogLegacyExtension))
            {
                throw new InvalidOperationException("Legacy extension must implement IFogLegacyExtension");
            }

            this.m_legacyEventEmitterFactory = ((IFogLegacyExtension)legacyExtension).EventFactory;
            // A null factory is rejected here so the create methods can use it without checks.
            if (this.m_legacyEventEmitterFactory == null)
            {
                throw new InvalidOperationException("Legacy extension does not provide not null event factory");
            }
        }

        /// <summary>
        /// Создает эмиттер событий, связанных с объектным классом
        /// </summary>
        /// <param name="objectClass">Объектный класс, события которого нужно создать</param>
        /// <returns> Эмиттер событий объектного класса</returns>
        /// <remarks>
        /// 1) конечный результат зависит от реализации m_legacyEventEmitterFactory
        /// 2) метод не проверяет входные параметры - контроль возлагается на вызывающий код</remarks>
        public IFogObjectClassEvents CreateObjectClassEventsEmitter(IObjectClass objectClass)
        {
            IFogObjectClassEventsEmitter emitter = this.m_legacyEventEmitterFactory.CreateObjectClassEventsEmitter(objectClass);
            // Each legacy emitter is wrapped to expose the common event interface; the wrapper is
            // new on every call and is not cached.
            return new FogObjectClassLegacyEvents(emitter);
        }

        /// <summary>
        /// Создает экземпляр эмиттера событий, связанных с редактором
        /// </summary>
        /// <param name="editor">Экземпляр редактора</param>
        /// <param name="extension"> Экземпляр контекста фоговского экстеншена</param>
        /// <returns>Объект, реализующий контракт <see cref="FogEditorLegacyEvents"/></returns>
        /// <remark>
        /// 1) Конечный результат определяется реализацией эмиттера событий
        /// заложенных в экстеншен;
        /// 2) Проверка входных параметров возлагается на вызывающий код </remark>
        public IFogEditorEvents CreateEditorEventsEmitter(IEditor editor, IFogExtension extension)
        {
            IFogEditorEventsEmitter eventEmitter = this.m_legacyEventEmitterFactory.CreateEditorEventsEmitter(editor);
            // The editor is passed again alongside the emitter, so the wrapper has both the legacy
            // emitter and the editor.
            return new FogEditorLegacyEvents(eventEmitter, extension, editor);
        }

        /// <summary>
        /// Создает экземпляр эмиттера событий, связанных с приложением
        /// </summary>
        /// <param name="document">Текущий документ</param>
        /// <returns>Объект, реализующий контракт <see cref="FogDocumentEvents"/></returns>
        /// <remark>
        /// 1) Конечный результат определяется реализацией эмиттера событий
        /// заложенных в экстеншен;
        /// 2) Проверка входных параметров возлагается на вызывающий код </remark>
        public IFogDocumentEvents CreateDocumentEventsEmitter(IDocument document)
        {
            IFogDocumentEventsEmitter eventEmitter =
                m_legacyEventEmitterFactory.CreateDocumentEventsEmitter(document);
            return new FogDocumentLegacyEvents(eventEmitter);
        }

        /// <summary>
        /// Создает экземпляр эмиттера событий, связанных с видом активной карты
        /// </summary>
        /// <param name="document">Текущий документ</param>
        /// <returns>Объект, реализующий контракт <see cref="FogActiveViewEvents"/></returns>
        /// <remark>
        /// 1) Конечный результат определяется реализацией эмиттера событий
        /// заложенных в экстеншен;
        /// 2) Проверка входных параметров возлагается на вызывающий код </remark>
        public IFogActiveViewEvents CreateActiveViewEventsEmitter(IDocument document)
        {
            IFogActiveViewEventsEmitter eventEmitter =
                m_legacyEventEmitterFactory.CreateActiveViewEventsEmitter(document);
            return new FogActiveViewLegacyEvents(eventEmitter);
        }
    }
}
