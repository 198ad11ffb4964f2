namespace FOG.Project.ProjectCore
{
    using FOG.Common;
    using FOG.Common.ArcGisSystem.Events;
    using FOG.Interfaces;

    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Editor;

    /// <summary>
    /// Фабрика эмиттеров, позволяющая декорировать события от своего собственного контекста
    /// </summary>
    public class FogOwnContextEventFactory : IFogContextEventFactory
    {
        /// <summary>
        /// Создает эмиттер событий, связанных с объектным классом
        /// </summary>
        /// <param name="objectClass">Объектный класс, события которого нужно создать</param>
        /// <returns> Эмиттер событий объектного класса</returns>
        /// <remarks>
        /// 1) конечный результат зависит от реализации объектного класса
        /// 2) метод не проверяет входные параметры - контроль возлагается на вызывающий код</remarks>
        public IFogObjectClassEvents CreateObjectClassEventsEmitter(IObjectClass objectClass)
        {
            // Each call builds a new emitter over the given object class; nothing is shared or
            // cached, so the caller owns and releases each result.
            return new FogObjectClassEvents(objectClass);
        }

        /// <summary>
        /// Создает экземпляр эмиттера событий, связанных с редакторо
        /// </summary>
        /// <param name="editor">Экземпляр редактора</param>
        /// <param name="extension">Контекст фоговского экстеншена</param>
        /// <returns>Объект, реализующий контракт <see cref="FogEditorEvents"/></returns>
        /// <remark>
        /// 1) Конечный результат определяется реализацией эмиттера событий
        /// заложенных в экстеншен;
        /// 2) Проверка входных параметров возлагается на вызывающий код </remark>
        public IFogEditorEvents CreateEditorEventsEmitter(IEditor editor, IFogExtension extension)
        {
            // Null arguments are passed straight to the emitter; this factory validates nothing.
            return new FogEditorEvents(editor, extension);
        }

        /// <summary>
        /// Создает экземпляр эмиттера событий, связанных с приложением
        /// </summary>
        /// <param name="document">Контекст текущего документа</param>
        /// <returns>Объект, реализующий контракт <see cref="FogDocumentEvents"/></returns>
        /// <remark>
        /// 1) Конечный результат определяется реализацией эмиттера событий
        /// заложенных в экстеншен;
        /// 2) Проверка входных параметров возлагается на вызывающий код </remark>
        public IFogDocumentEvents CreateDocumentEventsEmitter(IDocument document)
        {
            // Emitters are created from the application's own document events, with no dependence
            // on the legacy extension.
            return new FogContextDocumentEvents(document);
        }

        /// <summary>
        /// Создает экземпляр эмиттера событий, связанных с видом активной карты
        /// </summary>
        /// <param name="document">Контекст текущего документа</param>
        /// <returns>Объект, реализующий контракт <see cref="FogActiveViewEvents"/></returns>
        /// <remark>
        /// 1) Конечный результат определяется реализацией эмиттера событий
        /// заложенных в экстеншен;
        /// 2) Проверка входных параметров возлагается на вызывающий код </remark>
        public IFogActiveViewEvents CreateActiveViewEventsEmitter(IDocument document)
        {
            // A new emitter is returned per call, so two calls with the same document give
            // independent subscribers.
            return new FogContextActiveViewEvents(document);
        }
    }
}
