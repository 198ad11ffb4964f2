/*
 * Keeps one project object backed by a geodatabase row: it loads the row into a cached copy, holds
 * the values in a property repository, and writes changes back through insert, update and delete
 * cursors according to its status. The protected constructors bind the group, extension and
 * structure element first, then start from an existing row or as a new child of a parent object.
 * Init, reached only through InitReplacingNulls or InitKeepingNulls, loads the properties added by
 * AddProperty, finds the parent and copies values the parent owns. Later edits go out to
 * associated objects, object groups and the WinForms controls held in m_controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project
{
    /// <summary>
    /// Базовый класс для всех объектов проекта.
    /// </summary>
    public abstract class FogObject : 
        IFogObject, 
        IFOGDynamicObject, 
        IFogObjectEvents, 
        IFogObjectBroadcastableEvents, 
        IFogStructureEvents, 
        IFOGAdvancedValidation, 
        IFogObjectInitialize, 
        IFogRowProvider
    {
        /// <summary>
        /// Factory for the object's editing control. CreateAndStoreNewControl calls it once per
        /// request, so one object can own several controls at once. A result that is not a WinForms
        /// Control is dropped and null is returned.
        /// </summary>
        protected abstract IFogObjectControl InstantiateControl();

        /// <summary>
        /// Cached copy of the table record. The constructors fill it from the ESRI row,
        /// GetStoredValue reads from it, and the insert and save paths push property values into it
        /// before copying it to a row buffer with ToRowBuffer.
        /// </summary>
        public IFogRow Row { get; private set; }

        /// <summary>
        /// Every control created by CreateAndStoreNewControl. Value broadcasts, hiding, showing,
        /// closing and disposing all loop over this list. The broadcast loops cast each entry to
        /// IFogObjectControl.
        /// </summary>
        protected List<Control> m_controls = new List<Control>();
        /// <summary>
        /// Name of the parent group. When it is empty, GetParentByParentGroupName returns null
        /// without a lookup. Otherwise it is the key used in AssociatedGroupDescriptions by
        /// GetParentObjectId and UpdateValueAtParent.
        /// </summary>
        private string m_parentGroup = string.Empty;
        /// <summary>
        /// Working geometry, separate from Row.Shape. It is written to the feature only by SaveData
        /// when m_isGeometryChanged is set, or by the insert path.
        /// </summary>
        private IGeometry m_geometry;        
        /// <summary>
        /// Set only by the Geometry setter when a truly different geometry is assigned, and cleared
        /// after a save or a reload. While it is set, UpdateEsriObjectRef leaves m_geometry alone,
        /// so a pending edit survives a row refresh.
        /// </summary>
        private bool m_isGeometryChanged;
        /// <summary>
        /// Holds every property of the object. The three views below filter it by the interface
        /// type of each property's value source.
        /// </summary>
        private readonly UnifiedPropertiesRepository m_properties = new UnifiedPropertiesRepository();
        /// <summary>
        /// Structure element for the object's group, taken from the project structure by group
        /// name. It supplies fields, the ESRI table or feature class, row creation and unique ID
        /// generation. CanHaveGeometry allows it to be null.
        /// </summary>
        private IFogElement m_element;

        /// <summary>
        /// Created per object from the extension's application. It is used for map refresh, as the
        /// owner window of the info dialogs, and to show error messages.
        /// </summary>
        protected ApplicationContext m_appContext;
        /// <summary>
        /// When a subclass sets this to true, SetValueNoValidation skips the association preload
        /// across all groups before it assigns a value.
        /// </summary>
        protected bool m_setValueIsAssociationSafe = false;
        /// <summary>
        /// False after the private constructor. In this class it is only read back through
        /// UsesOidAsId.
        /// </summary>
        protected bool m_usesOidAsId;

        /// <summary>
        /// Словарь имен параметров, которые используются при валидации каждого объекта по этому полю.
        /// </summary>
        protected Dictionary<string, IList<string>> m_parameterDependencies;

        /// <summary>
        /// Ничего не делающий конструктор,
        /// обеспечивающий проставку изначальных параметров.
        /// </summary>
        private FogObject()
        {
            // Every protected constructor chains here through this(), so these defaults hold until
            // the row initialization replaces them. Existing-row init sets Cached and the key;
            // new-dependent init sets New and a generated or inherited key.
            Status = FogObjectStatus.None;
            ID = string.Empty;
            m_usesOidAsId = false;
        }

        /// <summary>
        /// Конструктор класса 
        /// </summary>
        /// <param name="parentGroup">Имя группы родительского объекта.</param>
        /// <param name="feature">Объект feature для инициализации.</param>
        /// <param name="objectGroup">Группа, к которой принадлежит объект.</param>
        /// <param name="project">Активный проект из репозитория.</param>
        protected FogObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : this()
        {
            // The binding has to come first, because InitializeAsExistingObject reads m_element
            // and Group.KeyField. The feature is passed to the IRow overload, since IFeature is a
            // row.
            InitializeGlobalObjectsBinding(parentGroup, objectGroup, project);
            InitializeAsExistingObject(feature);
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="parentGroup">Имя родительской группы</param>
        /// <param name="row">Новая запись в базе данных</param>
        /// <param name="objectGroup">Группа, к которой принадлежит объект.</param>
        /// <param name="project">Активный проект из репозитория.</param>
        protected FogObject(string parentGroup, IRow row, IFogObjectGroup objectGroup, ICalveNia project)
            : this()
        {
            InitializeGlobalObjectsBinding(parentGroup, objectGroup, project);
            // Same order as the feature constructor. For a table element CanHaveGeometry is false,
            // so the row is never cast to IFeature.
            InitializeAsExistingObject(row);
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="parentObject">Родительский объект.</param>
        /// <param name="objectGroup">Группа, к которой принадлежит объект.</param>
        /// <param name="project">Активный проект из репозитория.</param>
        protected FogObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project)
            : this()
        {
            // Checked before anything else, because the parent's group name is needed to set up
            // the binding.
            if (parentObject == null)
            {
                throw new ArgumentNullException("parentObject");
            }

            // The parent group name comes from the parent object itself. This keeps m_parentGroup
            // equal to Parent's group, which UpdateValueAtParent relies on when it decides how to
            // find the parent ID.
            InitializeGlobalObjectsBinding(parentObject.Group.GroupName, objectGroup, project);
            InitializeAsNewDependentObject(parentObject);
        }

        /// <summary>
        /// Инициализация конекста приложения.
        /// </summary>
        /// <param name="parentGroup">Имя группы родительского объекта.</param>
        /// <param name="objectGroup">Группа объекта.</param>
        /// <param name="project">Проект объектов.</param>
        private void InitializeGlobalObjectsBinding(string parentGroup, IFogObjectGroup objectGroup, ICalveNia project)
        {
            m_parentGroup = parentGroup;
            Group = objectGroup;
            // The Project and Structure properties later resolve through this extension's project
            // repository rather than through the project argument.
            Extension = project.ConfigurationManager.Extension;

            m_appContext = new ApplicationContext(Extension.Application);

            // The structure indexer is keyed by group name. The result may be null, which
            // CanHaveGeometry takes into account.
            m_element = project.Structure[Group.GroupName];
        }

        /// <summary>
        /// Определяет, будет ли объект иметь графическое представление.
        /// </summary>
        private bool CanHaveGeometry
        {
            get
            {
                // True only when an element exists and it is a feature class. Table elements
                // therefore keep m_geometry null.
                return m_element != null && m_element.IsFeatureClass;
            }
        }

        /// <summary>
        /// Инициализация объекта из существующего объекта проекта.
        /// </summary>
        /// <param name="row">Существующий объект.</param>
        private void InitializeAsExistingObject(IRow row)
        {
            // The cached row is created with the source OID first and then loaded from the ESRI
            // row's buffer. This is why OID and IsAlreadyExistingObject work from Row alone
            // afterwards.
            Row = m_element.CreateRow(row.OID);
            Row.FromRowBuffer(row);

            if (CanHaveGeometry)
            {
                // The shape is read only for feature-class elements, where the incoming row is a
                // feature.
                m_geometry = GeometryUtils.CreateCopy((row as IFeature).Shape);
            }

            // Rows loaded from the dataset start as Cached. Store and Reset both branch on this
            // status.
            Status = FogObjectStatus.Cached;

            object valueKey = Row[Group.KeyField];
            // A null key value gives a null ID, not the empty string set by the private
            // constructor.
            ID = valueKey == null ? null : valueKey.ToString();
        }

        /// <summary>
        /// Инициализация объекта, если это новый объект, подчиненный родителю.
        /// </summary>
        /// <param name="parentObject">Родитель объекта.</param>
        private void InitializeAsNewDependentObject(IFogObject parentObject)
        {
            // Parent is assigned right away because CreateNewUniqueId and the geometry derivation
            // below read it.
            Row = m_element.CreateNewRow();
            Parent = parentObject;

            if (m_element != null)
            {
                Status = FogObjectStatus.New;
                // A group limited to one object per parent reuses the parent's ID. For example,
                // MaxCountObjects 1 under parent "P7" gives ID "P7". Any other limit asks the
                // element for a new unique ID.
                ID = Group.MaxCountObjects == 1 ? parentObject.ID : CreateNewUniqueId();
                if (m_element.IsFeatureClass)
                {
                    // The initial shape is derived by the group from the parent's geometry. The
                    // insert path derives it again when the object is stored.
                    m_geometry = Group.CreateGeometryFromParentObject(Parent.Geometry, m_parentGroup);
                }
            }
        }

        /// <summary>
        /// Создание нового идентификатора объекта.
        /// </summary>
        /// <returns>Новый идентификатор.</returns>
        private string CreateNewUniqueId()
        {
            // Builds the prefix from the parent's key value, an underscore, the lower-cased first
            // letter of this group's name and an underscore. For example, parent key "A12" and
            // group "Valve" give "A12_v_". The element then generates an ID from that prefix.
            string filterValue = string.Format(
                "{0}_{1}_",
                ((IFOGDynamicObject)Parent).GetValue(Parent.Group.KeyField),
                Group.GroupName.Substring(0, 1).ToLower());

            return m_element.GetNewUniqueId(filterValue);
        }

        /// <summary>
        /// Инициализация объекта с заменой нулевых значений значениями по умолчанию.
        /// </summary>
        protected void InitReplacingNulls()
        {
            // Null stored fields take the field's default value, and an exception while reading a
            // field also falls back to that default.
            Init(true);
        }

        /// <summary>
        /// Инициализация объекта без обновления нулевых значений.
        /// </summary>
        protected void InitKeepingNulls()
        {
            // Stored nulls stay null, and errors while reading the row are not caught.
            Init(false);
        }

        /// <summary>
        /// Собственно инициализация всего
        /// </summary>
        /// <param name="setDeafultInsteadOfNull">Что делать, если поле пустое? True - брать значение по полю по умолчанию, False - не обрабатывать это,
        /// значение останется Null, и если поле содержит Null, значение останется null - т.е. игнорируем значения по умолчанию.</param>
        private void Init(bool setDeafultInsteadOfNull)
        {
            // Both getters share the signature (property name, default), so
            // LoadOrdinaryValuesAndDefaults does not depend on the mode chosen here.
            Func<string, object, object> valueGetter;

            if (setDeafultInsteadOfNull)
            { 
                valueGetter = TryGetStoredValue; 
            }
            else
            {
                valueGetter = (string propertyName, object defaultValue) => GetStoredValue(propertyName);
            }

            // Order matters here. Local values load first. A new object then pushes its ID into
            // the key property, overriding any loaded key. Only after that is the parent resolved
            // and its values copied, because external and shared properties need Parent.
            LoadOrdinaryValuesAndDefaults(valueGetter);

            if (Status == FogObjectStatus.New)
            {
                InitializeNewlyCreatedObject();
            }

            if (Parent == null)
            {
                // Objects built from existing rows get no Parent from their constructor, so it is
                // looked up through the parent group and this object's link field.
                Parent = GetParentByParentGroupName();
            }

            if (Parent != null)
            {
                // The parent creates a control for this object in its matching tab before the
                // parent-owned values are copied. Because OnObjectValueChanged also updates
                // m_controls, the new control receives those values.
                AddObjectControlToParentTab();

                UpdateParentOwnedData();
            }
        }

        /// <summary>
        /// Добавляет новое свойство.
        /// </summary>
        /// <param name="property">Новое свойство.</param>
        protected void AddProperty(IObjectProperty property)
        {
            // The repository decides how a repeated name is handled. Properties must be added
            // before Init runs, or they are not loaded.
            m_properties.AddProperty(property);
        }

        /// <summary>
        /// Возвращает свойство по имени.
        /// </summary>
        /// <param name="name">Имя свойства.</param>
        /// <returns>Свойство.</returns>
        private IObjectProperty GetProperty(string name)
        {
            return m_properties.GetProperty(name);
        }

        /// <summary>
        /// Все свойства объекта.
        /// </summary>
        private IEnumerable<IObjectProperty> AllProperties
        {
            get
            {
                return m_properties;
            }
        }

        /// <summary>
        /// Свойства, которые инициализируются локально: из GDB.
        /// </summary>
        protected IEnumerable<IObjectProperty> LocallyInitializedProperties
        {
            get
            {
                // Secondary-key value sources appear both here and in
                // ExternallyInitializedProperties, as the checks in
                // UpdatePropertiesAndControlsByCacheRow and UpdateExternalDataOwnedByNotParent
                // show.
                return m_properties.OfValueSource<ILocalFieldValueSource>();
            }
        }

        /// <summary>
        /// Свойства из других объектов, полученные непосредственно.
        /// </summary>
        protected IEnumerable<IObjectProperty> ExternallyInitializedProperties
        {
            get
            {
                return m_properties.OfValueSource<IExternalPropertyValueSource>();
            }
        }

        /// <summary>
        /// Свойства, являющиеся общими в нескольких объектах, которые полученны из других объектов, в этом случае 
        /// объект может поменять значения в других и выдаватьих из этого свойства.
        /// </summary>
        protected IEnumerable<IObjectProperty> SharedProperties
        {
            get
            {
                return m_properties.OfValueSource<ISharedPropertyValueSource>();
            }
        }

        /// <summary>
        /// Проверка, есть ли данное свойство в наборе полей.
        /// </summary>
        /// <param name="propertyName">Имя проверяемого свойства.</param>
        /// <returns>Да или нет.</returns>
        protected bool HasProperty(string propertyName)
        {
            return m_properties.ContainsProperty(propertyName);
        }

        /// <summary>
        /// Инициализация нового объекта.
        /// </summary>
        private void InitializeNewlyCreatedObject()
        {
            // A new object counts as modified from the start. OnObjectValueChanged writes the new
            // ID into the key property and any existing controls.
            IsModified = true;

            OnObjectValueChanged(Group.KeyField, ID);
        }


        /// <summary>
        /// Starts from the field's plain default value and replaces it with a converted value only
        /// when the field has a domain and the default is not null.
        /// </summary>
        private static object GetFieldDefaultValue(IFogField field)
        {
            object result = field.DefaultValue;
            if (MustTakeDefaultValueFromDomain(field))
            {
                result = GetDefaultValueForDomian(field);
            }

            return result;
        }

        private static object GetDefaultValueForDomian(IFogField field)
        {
            object result = field.DefaultValue;

            // Conversion happens only when the field type equals the domain's field type;
            // otherwise the raw default is returned. Example: a Double field with default "2"
            // gives 2.0. A type not listed, such as GUID, gives null. Convert parses strings with
            // the current culture.
            if (field.ESRIFieldType == field.ESRIDomain.FieldType)
            {
                switch (field.ESRIFieldType)
                {
                    case esriFieldType.esriFieldTypeDate:
                        result = Convert.ToDateTime(result);
                        break;
                    case esriFieldType.esriFieldTypeDouble:
                        result = Convert.ToDouble(result);
                        break;
                    case esriFieldType.esriFieldTypeInteger:
                    case esriFieldType.esriFieldTypeOID:
                        result = Convert.ToInt32(result);
                        break;
                    case esriFieldType.esriFieldTypeSingle:
                        result = Convert.ToSingle(result);
                        break;
                    case esriFieldType.esriFieldTypeSmallInteger:
                        result = Convert.ToInt16(result);
                        break;
                    case esriFieldType.esriFieldTypeString:
                        result = Convert.ToString(result);
                        break;
                    default:
                        result = null;
                        break;
                }
            }

            return result;
        }

        private static bool MustTakeDefaultValueFromDomain(IFogField field)
        {
            // A null or DBNull default, as CommonUtils.IsNull judges it, skips domain conversion
            // even when the field has a domain.
            return field.ESRIDomain != null && !CommonUtils.IsNull(field.DefaultValue);
        }

        /// <summary>
        /// Иницилизация обычных значений: строк, чисел, доменов.
        /// </summary>
        /// <param name="valueGetter">
        /// Способ определения значения поля по имени свойства и значению по умолчанию.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void LoadOrdinaryValuesAndDefaults(Func<string, object, object> valueGetter)
        {
            // Only properties backed by a local field are read here. A field name the element does
            // not know leaves that property untouched.
            foreach (IObjectProperty property in LocallyInitializedProperties)
            {
                ILocalFieldValueSource localFieldValueSource = (ILocalFieldValueSource)property.ValueSource;
                IFogField field = m_element.Fields[localFieldValueSource.FieldName];
                if (field != null)
                {
                    // DefaultValue is set first because valueGetter receives it as the fallback
                    // for this same property.
                    property.DefaultValue = GetFieldDefaultValue(field);
                    property.Value = valueGetter(property.Name, property.DefaultValue);
                }
            }
        }

        /// <summary>
        /// Обновление данных, которые принадлежат родительскому объекту.
        /// </summary>
        private void UpdateParentOwnedData()
        {
            // External values are copied before shared ones. Where both touch the same property
            // name, the shared copy is the one that remains.
            UpdateExternalDataOwnedByParent();
            UpdateSharedDataOwnedByParent();
        }

        /// <summary>
        /// Обновление данных, которые принадлежат родительскому объекту.
        /// </summary>
        private void UpdateExternalDataOwnedByParent()
        {
            // Only external properties whose source group is the parent's group are copied. They
            // go through OnObjectValueChanged, so controls update too.
            foreach (IExternalProperty property in ExternallyInitializedProperties)
            {
                if (property.ValueSource is IExternalPropertyValueSource)
                {
                    IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
                    if (Parent.Group.GroupName == valueSource.GroupName)
                    {
                        OnObjectValueChanged(property.Name, ((IFOGDynamicObject)Parent).GetValue(valueSource.PropertyName));
                    }
                }
            }
        }

        /// <summary>
        /// Обновление данных, которые принадлежат не родительскому объекту.
        /// </summary>
        public void UpdateExternalDataOwnedByNotParent()
        {
            // Covers the external properties the parent does not supply. Secondary-key sources are
            // skipped. The value comes from the first object that GetAssociatedObjects returns for
            // the source group, which may query the dataset. If no object is found, the property
            // keeps its value.
            foreach (IExternalProperty property in ExternallyInitializedProperties)
            {
                if (property.ValueSource is IExternalPropertyValueSource)
                {
                    IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
                    if (!(valueSource is ISecondaryKeyPropertyValueSource))
                    {
                        if (Parent == null || Parent.Group.GroupName != valueSource.GroupName)
                        {
                            IFogObject externalObject = GetAssociatedObjects(valueSource.GroupName).FirstOrDefault();
                            if (externalObject != null)
                            {
                                OnObjectValueChanged(property.Name, ((IFOGDynamicObject)externalObject).GetValue(valueSource.PropertyName));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Обновление общих данных, которые принадлежат родительскому объекту: вдруг какое свойство переходит на этот объект.
        /// </summary>
        private void UpdateSharedDataOwnedByParent()
        {
            // Every mirror link pointing at the parent's group copies the parent's value. When
            // several links match, the last one wins.
            foreach (IExternalProperty property in SharedProperties)
            {
                if (property.ValueSource is ISharedPropertyValueSource)
                {
                    ISharedPropertyValueSource valueSource = (ISharedPropertyValueSource)property.ValueSource;
                    foreach (IExternalPropertyLink data in valueSource.MirrorLinks)
                    {
                        if (Parent.Group.GroupName == data.GroupName)
                        {
                            OnObjectValueChanged(property.Name, ((IFOGDynamicObject)Parent).GetValue(data.PropertyName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Добавление контрола объекта на соответствующую вкладку родителя.
        /// </summary>
        private void AddObjectControlToParentTab()
        {
            Parent.AddExternalObjectControlToCorrespondentTab(this);
        }

        /// <summary>
        /// Получение экземпляра объекта, который предоставляет внешние данные - родительский объект.
        /// </summary>
        /// <returns>Кэшированный экземпляр.</returns>
        private IFogObject GetParentByParentGroupName()
        {
            // An object with no parent group has no parent, and no lookup takes place.
            if (string.IsNullOrEmpty(m_parentGroup))
            {
                return null;
            }

            // Both a known parent group and a non-empty ID are needed; otherwise no parent is
            // returned.
            string parentId = GetParentObjectId();
            IFogObjectGroup parentGroup = Group.GroupFactory.GetGroup(m_parentGroup);

            if (parentGroup != null && !string.IsNullOrEmpty(parentId))
            {
                return parentGroup.GetObject(parentId);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Возвращает ID родительского объекта.
        /// </summary>
        /// <returns>ID родительского объекта.</returns>
        private string GetParentObjectId()
        {
            // ReSharper disable PossibleNullReferenceException
            IAssociatedGroupDescription parentDescription = Group.AssociatedGroupDescriptions[m_parentGroup];
            // ReSharper restore PossibleNullReferenceException
            string addressedField = parentDescription.GetField(0);
            string parentId;

            // The first field pair of the parent association decides the ID. If the link field is
            // this group's own key, the parent has the same ID, which matches the
            // one-object-per-parent rule. Otherwise the link field's current value is used,
            // falling back to an already set Parent. The string cast throws for non-string values.
            if (addressedField == Group.KeyField)
            {
                parentId = ID;
            }
            else
            {
                parentId = (string)GetValue(addressedField);

                if (parentId == null && Parent != null)
                {
                    parentId = Parent.ID;
                }
            }

            return parentId;
        }

        /// <summary>
        /// Расширение, с которым связан данный объект.
        /// </summary>
        public IFogExtension Extension { get; private set; }

        /// <summary>
        /// Текущий проект.
        /// </summary>
        public ICalveNia Project
        {
            get
            {
                // Resolved on every call through the extension's repository, so it follows
                // whichever project is current.
                return Extension.ProjectRepository.CurrentProject;
            }
        }

        /// <summary>
        /// Объекта структуры проекта, в которой обрабатывается данный объект.
        /// </summary>
        public IFogStructure Structure
        {
            get
            {
                return Project.Structure;
            }
        }

        /// <summary>
        /// Родительский объект.
        /// </summary>
        public IFogObject Parent { get; protected set; }

        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        public int OID
        {
            get
            {
                // -1 marks a row that is missing, new or deleted. FullName and the cursor filters
                // use this value.
                if (IsAlreadyExistingObject)
                {
                    return Row.OID;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Идентификатор ключа объекта.
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// Свойство определяет, был ли модифицирован текущий объект.
        /// </summary>
        public bool IsModified { get; protected set; }

        /// <summary>
        /// Группа, к которой принадлежит объект.
        /// </summary>
        public IFogObjectGroup Group { get; protected set; }

        /// <summary>
        /// Статус объекта.
        /// </summary>
        public FogObjectStatus Status { get; private set; }

        /// <summary>
        /// Полное имя объекта.
        /// </summary>
        public IFOGObjectName FullName
        {
            get
            {
                // Built from both ID and OID, so a new object's name carries OID -1.
                return Group.CreateObjectName(ID, OID);
            }
        }

        /// <summary>
        /// Usage OID as ID (key) of object
        /// </summary>
        public bool UsesOidAsId
        {
            get
            {
                return m_usesOidAsId;
            }
        }

        /// <summary>
        /// Является ли соответствующий объект существующим.
        /// </summary>
        protected bool IsAlreadyExistingObject
        {
            get
            {
                // True only for a cached row that is neither New nor Deleted. SaveData,
                // StoreDependentExternalData and the delete path in Store do nothing for other
                // rows.
                return 
                    Row != null && 
                    Row.RowStatus != FogRowStatuses.New && 
                    Row.RowStatus != FogRowStatuses.Deleted;
            }
        }

        /// <summary>
        /// Коллекция объектов, ассоциированных с данным объектом.
        /// </summary>
        /// <param name="groupName">Имя группы или путь из имён групп через точку.</param>
        /// <returns>Список ассоциированных объектов.</returns>
        public IList<IFogObject> GetAssociatedObjects(string groupName)
        {
            // Follows a dot-separated path such as "Valve.Sensor". If the first part is this
            // group, the tail is resolved from this object. If it is an associated group, matching
            // rows give IDs, and each loaded object resolves the tail. An unknown group gives an
            // empty list. IDs are not de-duplicated.
            List<IFogObject> result = new List<IFogObject>();

            NamesPathIterator namesPath = new NamesPathIterator(".")
            {
                PathString = groupName
            };

            string targetGroupName = namesPath.GetNextPart();
            string targetGroupNamePath = namesPath.GetTail();

            if (Group.GroupName == targetGroupName)
            {
                if (string.IsNullOrEmpty(targetGroupNamePath))
                {
                    result.Add(this);
                }
                else
                {
                    result.AddRange(GetAssociatedObjects(targetGroupNamePath));
                }
            }
            else if (Group.AssociatedGroupDescriptions.ContainsKey(targetGroupName))
            {
                IAssociatedGroupDescription description = Group.AssociatedGroupDescriptions[targetGroupName];
                List<string> ids = new List<string>();

                // Each field pair of the association is queried separately, and their ID lists are
                // concatenated.
                for (int i = 0; i < description.FieldAssociationsCount; i++)
                {
                    string localFieldName = description.GetField(i);
                    string targetFieldName = description.GetAssociatedField(i);

                    IFogElement element = Structure[targetGroupName];

                    if (element != null)
                    {
                        // Rows with a negative OID are skipped unless the object is New. A new
                        // object falls back to the current property value when its cached row has
                        // no stored link value.
                        if (Row.OID >= 0 || Status == FogObjectStatus.New)
                        {
                            object associationValue = GetStoredValue(localFieldName);
                            if (associationValue == null && Status == FogObjectStatus.New)
                            {
                                associationValue = GetValue(localFieldName);
                            }

                            if (associationValue != null)
                            {
                                IFogObjectGroup targetObjectGroup = Project.Structure.ObjectGroupFactory.GetGroup(targetGroupName);
                                List<string> nextIds = CollectAssociatedIds(element, targetObjectGroup, targetFieldName, associationValue);
                                ids.AddRange(nextIds);
                            }
                        }
                    }
                }

                if (ids.Count > 0)
                {
                    IFogObjectGroup associationObjectGroup = 
                        Project.Structure.ObjectGroupFactory.GetGroup(targetGroupName);

                    // All matching IDs are loaded in one batch before the per-ID GetObject calls.
                    // An ID that still yields no object is skipped.
                    associationObjectGroup.PreloadObjects(ids);

                    foreach (string targetId in ids)
                    {
                        IFogObject targetObject = associationObjectGroup.GetObject(targetId);

                        if (targetObject != null)
                        {
                            if (string.IsNullOrEmpty(targetGroupNamePath))
                            {
                                result.Add(targetObject);
                            }
                            else
                            {
                                result.AddRange(targetObject.GetAssociatedObjects(targetGroupNamePath));
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collect IDs of associated object.
        /// </summary>
        /// <param name="element">Element source.</param>
        /// <param name="objectGroup">Object group to search objects.</param>
        /// <param name="associatedField">Field for association.</param>
        /// <param name="value">Value of associated field to compare with.</param>
        /// <returns>Collected identifiers.</returns>
        private static List<string> CollectAssociatedIds(
            IFogElement element, 
            IFogObjectGroup objectGroup, 
            string associatedField, 
            object value)
        {
            // The field list is limited to the association field and the target key, which are the
            // only values the loop reads.
            var fieldsList = FOGCursor.MakeFieldsList(
                element, 
                true,
                false,
                associatedField, objectGroup.KeyField);

            // Matches the field's ESRI name against the value as a quoted string, with single
            // quotes doubled. For example, O'Brien becomes 'O''Brien'.
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                fieldsList, 
                String.Format("{0}='{1}'", element.Fields.FindESRIName(associatedField), Convert.ToString(value).Replace("'", "''")));

            List<string> ids = new List<string>();

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(
                element,
                queryFilter,
                true))
            {
                // Rows with a null or empty key are skipped. The cursor is disposed by the using
                // block, and the query filter is released after it.
                foreach (IRow row in cursor.Rows)
                {
                    string id = element.GetRowValue<string>(row, objectGroup.KeyField);
                    if (!String.IsNullOrEmpty(id))
                    {
                        ids.Add(id);
                    }
                }
            }

            CommonUtils.ReleaseComObject(queryFilter);

            return ids;
        }

        /// <summary>
        /// Коллекция ассоциированных объектов без самого объекта.
        /// </summary>
        /// <param name="sGroupName">Имя группы или путь из имён групп через точку.</param>
        /// <returns>Список ассоциированных объектов.</returns>
        public virtual IList<IFogObject> GetGeometricallyLinkedObjects(string sGroupName)
        {
            IList<IFogObject> result = GetAssociatedObjects(sGroupName);
            // Removes only the first occurrence. If the path reaches this object more than once,
            // later copies stay in the list.
            result.Remove(this);

            return result;
        }

        protected bool HasAssociatedObjects
        {
            get
            {
                // Only child groups that name this group as their parent are checked, and only
                // among objects already requested in memory under this object's ID. Children
                // marked ToDelete do not count.
                foreach (IFogObjectGroup group in Group.AssociatedGroups)
                {
                    if (group != null && group.ParentGroupName == Group.GroupName)
                    {
                        IFogObject associatedObject = group.FindObjectAmongAlreadyRequested(ID);

                        if (associatedObject != null && associatedObject.Status != FogObjectStatus.ToDelete)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Определяет наличие ассоциированных объектов и перечисленных в переменном списке.
        /// </summary>
        /// <param name="associatedGroupNames">Названия ассоциированных объектов, объекты которых надо проверить.</param>
        /// <returns>Да или нет.</returns>
        public bool HasAnyAssociationFromList(params string[] associatedGroupNames)
        {
            // The group checks this object's full name against each listed group in turn. The
            // first group with at least one associated name returns true.
            FogGroupObjectNamesList fullName = new FogGroupObjectNamesList() { FullName };
            foreach (string associatedGroupName in associatedGroupNames)
            {
                if (Group.GetAssociatedNames(fullName, associatedGroupName).Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public virtual bool HasOwnControl
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Создание и добавление к объекту нового контрола.
        /// </summary>
        /// <returns>Новый контрол.</returns>
        public Control CreateAndStoreNewControl()
        {
            // Each call builds a fresh control, applies every property's value to it and records
            // it in m_controls. An object already marked for deletion gets a hidden control.
            IFogObjectControl control = InstantiateControl();

            Control realControl = control as Control;
            if (realControl == null)
            {
                return null;
            }

            // The object is deleted, hide control.
            if (Status == FogObjectStatus.ToDelete)
            {
                realControl.Visible = false;
            }

            foreach (IObjectProperty property in AllProperties)
            {
                InitializePropertyControl(control, property);
            }

            // Runs only after all properties have been applied to the control.
            control.AfterInit();

            m_controls.Add(realControl);

            return realControl;
        }

        private void InitializePropertyControl(IFogObjectControl objectControl, IObjectProperty property)
        {
            // The control first sets itself up for the property and the structure. The value is
            // then applied; an exception here is swallowed, so the remaining properties still get
            // initialized.
            objectControl.InitializePropertyControl(property, Structure);
            string name = property.Name;
            object value = property.Value;
            property.Value = value;

            try
            {
                ((IFogObjectControlImpl)objectControl).ApplyValueToControl(name, property.Value);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disposes controls that are no longer hosted on any form. They are collected first,
        /// because removing items from m_controls while enumerating it would throw. Any exception
        /// ends the pass silently.
        /// </summary>
        public void DeleteOrphanControls()
        {
            try
            {
                List<Control> disposeList = new List<Control>();
                foreach (Control control in m_controls)
                {
                    if (control.FindForm() == null)
                    {
                        disposeList.Add(control);
                    }
                }
                foreach (Control control in disposeList)
                {
                    control.Dispose();
                    m_controls.Remove(control);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Сброс всех значений объекта к значениям от мирового.
        /// </summary>
        public virtual void Reset()
        {
            // Associated one-to-one objects are reset first. Then a Cached object reloads; a
            // ToDelete object shows its controls again, reloads and becomes Cached; a New object
            // loses its controls and becomes None. Calculated values reset last. Any exception
            // skips the remaining steps.
            try
            {
                ResetAssociatedObjects();

                if (Status == FogObjectStatus.Cached)
                {
                    LoadDataFromCacheAndUpdateCacheByFeature();
                }
                else if (Status == FogObjectStatus.ToDelete)
                {
                    foreach (Control control in m_controls)
                    {
                        control.Visible = true;
                    }
                    LoadDataFromCacheAndUpdateCacheByFeature();
                    Status = FogObjectStatus.Cached;
                }
                else if (Status == FogObjectStatus.New)
                {
                    DeleteAllControls();
                    Status = FogObjectStatus.None;
                }

                ResetCalculatedValues();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Перезагрузка значений, хранящихся в таблице.
        /// </summary>
        public void ReloadValuesFromFeature()
        {
            // Rereads the dataset row before loading properties, so the values shown come from the
            // database. Reset uses the opposite order.
            UpdateCacheByFeatureAndLoadDataFromCache();
        }

        /// <summary>
        /// Сохраниние информации об объекте.
        /// </summary>
        public virtual bool Store()
        {
            // The status picks the action. Cached saves the row. ToDelete disposes the controls
            // and removes the row if it exists. New inserts a row and reads it back. In every case
            // IsModified is cleared and true is returned.
            if (Status == FogObjectStatus.Cached)
            {
                SaveData();
            }
            else if (Status == FogObjectStatus.ToDelete)
            {
                Status = FogObjectStatus.None;
                DeleteAllControls();

                if (IsAlreadyExistingObject)
                {
                    DeleteObjectFromDataset();
                }
            }
            else if (Status == FogObjectStatus.New)
            {
                // Status becomes None before the insert. It becomes Cached only if the inserted
                // row can be read back by its OID.
                Status = FogObjectStatus.None;

                int objectId = InsertNewObjectIntoDataset();

                IFogRow newRow = ReadFromFeatureClassByOid(objectId);

                if (newRow != null)
                {
                    // The ID comes from the key property's current value, and the cached row then
                    // takes the freshly stored values.
                    ID = (string)GetValue(Group.KeyField);
                    Status = FogObjectStatus.Cached;
                    Row.FromFogRow(newRow);
                }

                m_appContext.DefaultMapContext.Refresh();
            }

            IsModified = false;

            return true;
        }

        private IFogRow ReadFromFeatureClassByOid(int objectId)
        {
            // Returns null when no row has that OID.
            IRow esriRow = GdbUtils.GetRow(m_element.ESRITable, objectId);
            IFogRow resultRow = null;
            if (esriRow != null)
            {
                resultRow = m_element.CreateRow(esriRow.OID);
                resultRow.FromRowBuffer(esriRow);
            }

            return resultRow;
        }

        private int InsertNewObjectIntoDataset()
        {
            if (m_element.IsFeatureClass)
            {
                return InsertNewFeatureIntoFeatureClass();
            }
            else
            {
                return InsertNewRowIntoTable();
            }
        }

        public void CopyValuesToBuffer(IFeatureBuffer buffer)
        {
            Row.ToRowBuffer(buffer);
        }

        /// <summary>
        /// Геометрия объекта.
        /// </summary>
        public IGeometry Geometry
        {
            get
            {
                return m_geometry;
            }
            set
            {
                // Assigning a geometry equal to the current one, including its polyline start
                // point, neither replaces it nor sets the change flag.
                if (!IsAbsoluteEqualGeometries(m_geometry, value))
                {
                    m_geometry = value;
                    m_isGeometryChanged = true;
                }
            }
        }

        /// <summary>
        /// Сравнение геометрий с учётом начальной точки линии.
        /// </summary>
        /// <param name="left">Первая геометрия.</param>
        /// <param name="right">Вторая геометрия.</param>
        /// <returns>Совпадают ли геометрии.</returns>
        private static bool IsAbsoluteEqualGeometries(IGeometry left, IGeometry right)
        {
            // When GeometryUtils.Equals reports a match, a non-empty polyline must also start at
            // the same point, so a reversed line counts as different. Example: (0,0)-(5,0) against
            // (5,0)-(0,0) fails on the start X, 0 against 5. Two NaN Z values count as equal.
            if (!GeometryUtils.Equals(left, right))
            {
                return false;
            }

            if (left.GeometryType == esriGeometryType.esriGeometryPolyline && !left.IsEmpty)
            {
                IPoint leftStart = ((IPolyline)left).FromPoint;
                IPoint rightStart = ((IPolyline)right).FromPoint;

                bool sameZ = leftStart.Z == rightStart.Z || (double.IsNaN(leftStart.Z) && double.IsNaN(rightStart.Z));
                return leftStart.X == rightStart.X && leftStart.Y == rightStart.Y && sameZ;
            }

            return true;
        }

        /// <summary>
        /// Перемещение собственной геометрии вслед за геометрически связанным объектом.
        /// </summary>
        /// <param name="linkObject">Связанный объект.</param>
        /// <param name="newLinkObjectGeometry">Новая геометрия связанного объекта.</param>
        /// <param name="oldOwnGeometry">Собственная геометрия, которая изменяется.</param>
        public void MoveGeometryByLinkObject(IFogObject linkObject, IGeometry newLinkObjectGeometry, IGeometry oldOwnGeometry)
        {
            // Changes oldOwnGeometry in place and returns nothing. A group that has no geometric
            // link to this one, or a shape combination not handled for the link type, leaves it
            // unchanged.
            string linkGroupName = linkObject.Group.GroupName;

            if (!Group.GeometricallyLinkTypes.ContainsKey(linkGroupName))
            {
                return;
            }

            esriGeometryType ownShapeType = m_element.ESRIFeatureClass.ShapeType;
            esriGeometryType linkShapeType = Structure[linkGroupName].ESRIFeatureClass.ShapeType;
            // Throws if either group's element is not a feature class, since both shape types are
            // read first.
            fogGeometricallyLinkType linkType = Group.GeometricallyLinkTypes[linkGroupName];

            bool ownIsPoint = ownShapeType == esriGeometryType.esriGeometryPoint;
            bool ownIsLine = ownShapeType == esriGeometryType.esriGeometryPolyline;
            bool linkIsPoint = linkShapeType == esriGeometryType.esriGeometryPoint;
            bool linkIsLine = linkShapeType == esriGeometryType.esriGeometryPolyline;

            switch (linkType)
            {
                case fogGeometricallyLinkType.fgltCoincidence:
                    if (ownIsPoint && linkIsPoint)
                    {
                        // A point coinciding with a point takes only the new X and Y; Z stays as
                        // it was.
                        IPoint ownPoint = (IPoint)oldOwnGeometry;
                        IPoint linkPoint = (IPoint)newLinkObjectGeometry;
                        ownPoint.X = linkPoint.X;
                        ownPoint.Y = linkPoint.Y;
                    }
                    break;

                case fogGeometricallyLinkType.fgltMiddlePoint:
                    // The own point is written with the position at ratio 0.5 along the new line,
                    // which is its midpoint by length.
                    if (ownIsPoint && linkIsLine)
                    {
                        ((IPolyline)newLinkObjectGeometry).QueryPoint(
                            esriSegmentExtension.esriNoExtension, 0.5, true, (IPoint)oldOwnGeometry);
                    }
                    break;

                case fogGeometricallyLinkType.fgltEndPoint:
                    if (ownIsPoint && linkIsLine)
                    {
                        // There are three cases here: a point follows a line end, a line end
                        // follows a point, or a line end follows the nearest end of another line.
                        MovePointToNearestLineEnd(linkObject, newLinkObjectGeometry, oldOwnGeometry);
                    }
                    else if (ownIsLine && linkIsPoint)
                    {
                        MoveNearestLineEndToPoint(linkObject, newLinkObjectGeometry, oldOwnGeometry);
                    }
                    else if (ownIsLine && linkIsLine)
                    {
                        MoveNearestLineEndToLineEnd(linkObject, newLinkObjectGeometry, oldOwnGeometry);
                    }
                    break;
            }
        }

        private IGeometry CopyInSpatialReference(IGeometry geometry, ISpatialReference spatialReference)
        {
            // The geometry is copied before it is projected into the target reference, so the
            // projection does not act on this object's stored geometry.
            return GeometryUtils.Project(GeometryUtils.CreateCopy(geometry), spatialReference);
        }

        /// <summary>
        /// The end is chosen from the old geometries, both projected into the new line's reference,
        /// and the point moves to that end of the new line. Example: point (1,0) with old line
        /// (0,0)-(10,0) gives distances 1 and 9, so it moves to the new line's start. A tie picks
        /// the end.
        /// </summary>
        private void MovePointToNearestLineEnd(IFogObject linkObject, IGeometry newLinkObjectGeometry, IGeometry oldOwnGeometry)
        {
            ISpatialReference spatialReference = newLinkObjectGeometry.SpatialReference;
            IPoint ownPoint = (IPoint)CopyInSpatialReference(Geometry, spatialReference);
            IPolyline oldLinkLine = (IPolyline)CopyInSpatialReference(linkObject.Geometry, spatialReference);
            IPolyline newLinkLine = (IPolyline)newLinkObjectGeometry;

            bool isNearerToStart = 
                GeometryUtils.GetDistanceBetweenTwoPoints(ownPoint, oldLinkLine.FromPoint) < 
                GeometryUtils.GetDistanceBetweenTwoPoints(ownPoint, oldLinkLine.ToPoint);

            IPoint target = isNearerToStart ? newLinkLine.FromPoint : newLinkLine.ToPoint;

            IPoint movedPoint = (IPoint)oldOwnGeometry;
            movedPoint.X = target.X;
            movedPoint.Y = target.Y;
        }

        /// <summary>
        /// Whichever end of this line was nearer to the linked point's old position is replaced by
        /// the new point. A tie replaces the end.
        /// </summary>
        private void MoveNearestLineEndToPoint(IFogObject linkObject, IGeometry newLinkObjectGeometry, IGeometry oldOwnGeometry)
        {
            ISpatialReference spatialReference = newLinkObjectGeometry.SpatialReference;
            IPoint oldLinkPoint = (IPoint)CopyInSpatialReference(linkObject.Geometry, spatialReference);
            IPolyline ownLine = (IPolyline)CopyInSpatialReference(Geometry, spatialReference);
            IPolyline movedLine = (IPolyline)oldOwnGeometry;

            if (GeometryUtils.GetDistanceBetweenTwoPoints(oldLinkPoint, ownLine.FromPoint) < 
                GeometryUtils.GetDistanceBetweenTwoPoints(oldLinkPoint, ownLine.ToPoint))
            {
                movedLine.FromPoint = (IPoint)newLinkObjectGeometry;
            }
            else
            {
                movedLine.ToPoint = (IPoint)newLinkObjectGeometry;
            }
        }

        private void MoveNearestLineEndToLineEnd(IFogObject linkObject, IGeometry newLinkObjectGeometry, IGeometry oldOwnGeometry)
        {
            ISpatialReference spatialReference = newLinkObjectGeometry.SpatialReference;
            IPolyline oldLinkLine = (IPolyline)CopyInSpatialReference(linkObject.Geometry, spatialReference);
            IPolyline ownLine = (IPolyline)CopyInSpatialReference(Geometry, spatialReference);
            IPolyline newLinkLine = (IPolyline)newLinkObjectGeometry;
            IPolyline movedLine = (IPolyline)oldOwnGeometry;

            // Index 0 pairs the old link start with the own start, 1 the link start with the own
            // end, 2 the link end with the own start, and 3 both ends. Example: own line
            // (10,0)-(20,0) and old link (0,0)-(9,0) give distances 10, 20, 1 and 11. Index 2
            // wins, so the own start moves to the new link end.
            double[] distances = new double[]
            {
                GeometryUtils.GetDistanceBetweenTwoPoints(oldLinkLine.FromPoint, ownLine.FromPoint),
                GeometryUtils.GetDistanceBetweenTwoPoints(oldLinkLine.FromPoint, ownLine.ToPoint),
                GeometryUtils.GetDistanceBetweenTwoPoints(oldLinkLine.ToPoint, ownLine.FromPoint),
                GeometryUtils.GetDistanceBetweenTwoPoints(oldLinkLine.ToPoint, ownLine.ToPoint)
            };

            switch (GetMinPosition(distances))
            {
                case 0:
                    movedLine.FromPoint = GeometryUtils.CreateCopy(newLinkLine.FromPoint);
                    break;
                case 1:
                    movedLine.ToPoint = GeometryUtils.CreateCopy(newLinkLine.FromPoint);
                    break;
                case 2:
                    movedLine.FromPoint = GeometryUtils.CreateCopy(newLinkLine.ToPoint);
                    break;
                case 3:
                    movedLine.ToPoint = GeometryUtils.CreateCopy(newLinkLine.ToPoint);
                    break;
            }
        }

        /// <summary>
        /// Индекс минимального значения в массиве.
        /// </summary>
        /// <param name="values">Значения.</param>
        /// <returns>Индекс минимального значения или -1.</returns>
        private static int GetMinPosition(double[] values)
        {
            // Only a strictly smaller value replaces the minimum, so ties keep the first index. An
            // empty or all-NaN array gives -1, and then no end is moved.
            int minPosition = -1;
            double minValue = double.MaxValue;

            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] < minValue)
                {
                    minValue = values[i];
                    minPosition = i;
                }
            }

            return minPosition;
        }

        /// <summary>
        /// Добавляет новый объект с геометрией в класс объектов.
        /// </summary>
        /// <returns>Идентификатор добавленной записи, значение поля OBJECTID.</returns>
        private int InsertNewFeatureIntoFeatureClass()
        {
            // Current property values are copied into Row and then into the buffer. The shape is
            // taken from m_geometry, projected to the feature class. The dataset hook runs before
            // the insert, and the new OID is returned.
            IFeatureClass featureClass = m_element.ESRIFeatureClass;

            int newObjectId;

            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(featureClass))
            {
                IFeatureBuffer newFeature = GdbUtils.CreateFeatureBuffer(featureClass);

                foreach (var property in LocallyInitializedProperties)
                {
                    ILocalFieldValueSource source = (ILocalFieldValueSource)property.ValueSource;
                    Row[source.FieldName] = property.Value;
                }

                Row.ToRowBuffer(newFeature);

                IFogObject parent = Parent;
                if (parent != null)
                {
                    // The geometry is derived again from the parent's current geometry, so a
                    // parent that moved after this object was created is reflected in the stored
                    // shape.
                    m_geometry = Group.CreateGeometryFromParentObject(parent.Geometry, parent.Group.GroupName);
                }

                newFeature.Shape = GeometryUtils.Project(GeometryUtils.CreateCopy(m_geometry), featureClass);

                // The updater sees the complete buffer, attributes and shape included, before it
                // is inserted.
                Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(newFeature, featureClass);

                newObjectId = cursor.InsertFeature(newFeature);

                CommonUtils.ReleaseComObject(newFeature);
            }

            return newObjectId;
        }

        /// <summary>
        /// Same steps as the feature insert, without a shape.
        /// </summary>
        private int InsertNewRowIntoTable()
        {
            ITable table = m_element.ESRITable;

            int newObjectId;

            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(table))
            {
                IRowBuffer newRow = GdbUtils.CreateRowBuffer(table);

                foreach (var property in LocallyInitializedProperties)
                {
                    ILocalFieldValueSource source = (ILocalFieldValueSource)property.ValueSource;
                    Row[source.FieldName] = property.Value;
                }

                Row.ToRowBuffer(newRow);

                // объект без геометрии
                m_geometry = null;

                Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingRow(newRow, table);

                newObjectId = cursor.InsertRow(newRow);

                CommonUtils.ReleaseComObject(newRow);
            }

            return newObjectId;
        }

        /// <summary>
        /// The row is found by OID through an update cursor. The deletion hook runs before the row
        /// is removed. If no row matches, nothing happens.
        /// </summary>
        private void DeleteObjectFromDataset()
        {
            ITable objectTable = m_element.ESRITable;

            // Builds a where clause such as "OBJECTID=42" from the table's OID field name and this
            // object's OID.
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, objectTable.OIDFieldName + "=" + OID);

            using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(objectTable, queryFilter))
            {
                if (updateCursor.GetNext())
                {
                    if (m_element.IsFeatureClass)
                    {
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnDeletingFeature(updateCursor.CurrentFeature);
                    }
                    else
                    {
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnDeletingRow(updateCursor.CurrentRow);
                    }
                    updateCursor.DeleteCurrent();
                }
            }

            CommonUtils.ReleaseComObject(queryFilter);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "callingObjectId")]
        public virtual void StoreDependentExternalData(string callingGroup, string callingObjectId)
        {
            // Called from another object's SaveAssociatedObjects with that object's group and ID.
            // New, deleted or missing rows are skipped.
            if (!IsAlreadyExistingObject)
            {
                return;
            }

            ITable dataTable = m_element.ESRITable;

            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, dataTable.OIDFieldName + "=" + OID);
            using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(dataTable, queryFilter))
            {
                if (updateCursor.GetNext())
                {
                    foreach (IObjectProperty property in ExternallyInitializedProperties)
                    {
                        IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)(property.ValueSource);
                        if (valueSource.GroupName == callingGroup)
                        {
                            // A non-secondary-key external value from the calling group is always
                            // written. A secondary-key value is written only when its stored key
                            // equals the caller's ID.
                            if (!(property.ValueSource is ISecondaryKeyPropertyValueSource) || string.Equals(callingObjectId, (string)GetStoredValue(property.Name)))
                            {
                                GdbUtils.SetRowValue(updateCursor.CurrentRow, m_element, property.Name, property.Value);
                            }
                        }
                    }

                    foreach (IObjectProperty property in SharedProperties)
                    {
                        ISharedPropertyValueSource valueSource = (ISharedPropertyValueSource)(property.ValueSource);
                        foreach (IExternalPropertyLink data in valueSource.MirrorLinks)
                        {
                            // A shared value is written only for a mirror link to the caller's
                            // group, and only when the stored value equals the caller's ID.
                            if (data.GroupName == callingGroup && string.Equals(callingObjectId, (string)GetStoredValue(property.Name)))
                            {
                                m_element.SetRowValue(updateCursor.CurrentRow, property.Name, property.Value);
                            }
                        }
                    }

                    if (m_element.IsFeatureClass)
                    {
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingFeature(updateCursor.CurrentFeature);
                    }
                    else
                    {
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingRow(updateCursor.CurrentRow);
                    }
                    // The change hook runs before the update, and the ID is then refreshed from
                    // the stored key. Afterwards UpdateEsriObjectRef reloads Row from the table.
                    updateCursor.UpdateCurrent();

                    ID = (string)GetStoredValue(Group.KeyField);
                }
            }

            UpdateEsriObjectRef();

            CommonUtils.ReleaseComObject(queryFilter);
        }

        /// <summary>
        /// Удаление всех контролов объекта.
        /// </summary>
        private void DeleteAllControls()
        {
            // Each control is detached from its container before it is disposed, and the list is
            // then emptied.
            foreach (Control ctrl in m_controls)
            {
                ctrl.Parent = null;
                ctrl.Dispose();
            }

            m_controls.Clear();
        }

        /// <summary>
        /// Сохранение данных по объекту.
        /// </summary>
        private void SaveData()
        {
            // Only existing rows are saved. Associated objects write their dependent values first,
            // then this row is updated from the current property values.
            if (!IsAlreadyExistingObject)
            {
                return;
            }

            SaveAssociatedObjects();

            ITable dataTable = m_element.ESRITable;

            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                string.Empty,
                dataTable.OIDFieldName + "=" + OID);

            using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(dataTable, queryFilter))
            {
                if (updateCursor.GetNext())
                {
                    foreach (var property in LocallyInitializedProperties)
                    {
                        ILocalFieldValueSource source = (ILocalFieldValueSource)(property.ValueSource);
                        Row[source.FieldName] = property.Value;
                    }

                    Row.ToRowBuffer(updateCursor.CurrentRow);

                    // The shape is written only after a real geometry change, projected into the
                    // feature class.
                    if (m_isGeometryChanged && CanHaveGeometry)
                    {
                        updateCursor.CurrentFeature.Shape = 
                            GeometryUtils.CopyAndProject(m_geometry, (IFeatureClass)dataTable);
                    }

                    if (m_element.IsFeatureClass)
                    {
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingFeature(updateCursor.CurrentFeature);
                    }
                    else
                    {
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingRow(updateCursor.CurrentRow);
                    }
                    // Afterwards the geometry flag is cleared, the cached row is marked Stored,
                    // the ID is taken from the key property, and Row is reread from the table.
                    updateCursor.CurrentRow.Store();

                    m_isGeometryChanged = false;
                    Row.RowStatus = FogRowStatuses.Stored;
                    ID = (string)GetValue(Group.KeyField);
                }
            }

            CommonUtils.ReleaseComObject(queryFilter);

            UpdateEsriObjectRef();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SaveAssociatedObjects()
        {
            // For each field pair of each described association, rows matching this object's link
            // value are queried. Only associated objects already in memory and modified are asked
            // to store their dependent data, given this group and ID. A failure on one row is
            // traced and the loop continues.
            foreach (IFogObjectGroup associatedGroup in Group.AssociatedGroups)
            {
                IAssociatedGroupDescription associationDescription;

                if (associatedGroup != null && 
                    Group.AssociatedGroupDescriptions.TryGetValue(associatedGroup.GroupName, out associationDescription))
                {
                    IFogElement element = Structure[associatedGroup.GroupName];
                    if (element != null)
                    {
                        for (int i = 0; i < associationDescription.FieldAssociationsCount; i++)
                        {
                            string localFieldName = associationDescription.GetField(i);
                            string targetFieldName = associationDescription.GetAssociatedField(i);

                            if (Row.OID >= 0 || Status == FogObjectStatus.New)
                            {
                                object associationValue = GetStoredValue(localFieldName);
                                if (associationValue == null && Status == FogObjectStatus.New)
                                {
                                    associationValue = GetValue(localFieldName);
                                }

                                if (associationValue != null)
                                {
                                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                                        string.Empty,
                                        string.Format(
                                            "{0}='{1}'",
                                            element.Fields.FindESRIName(targetFieldName),
                                            Convert.ToString(associationValue).Replace("'", "''")));

                                    foreach (IRow associatedRow in GdbUtils.GetRows(element.ESRITable, queryFilter, true))
                                    {
                                        try
                                        {
                                            object associatedId = GdbUtils.GetRowValue(associatedRow, element, associatedGroup.KeyField);
                                            string id = associatedId == null ? null : associatedId.ToString();

                                            IFogObject associatedObject = associatedGroup.FindObjectAmongAlreadyRequested(id);

                                            if (associatedObject != null && associatedObject.IsModified)
                                            {
                                                associatedObject.StoreDependentExternalData(Group.GroupName, ID);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            Trace.WriteLine(e.ToString());
                                        }
                                    }

                                    CommonUtils.ReleaseComObject(queryFilter);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only one-to-one associations are reset. Each related object that is in memory and
        /// modified gets its target link field set back to this object's link value. Errors, such
        /// as a key that is not a string, are ignored per row.
        /// </summary>
        private void ResetAssociatedObjects()
        {
            foreach (IFogObjectGroup associatedGroup in Group.AssociatedGroups)
            {
                IAssociatedGroupDescription associationDescription;

                if (associatedGroup != null && 
                    Group.AssociatedGroupDescriptions.TryGetValue(associatedGroup.GroupName, out associationDescription) &&
                    associationDescription.AssociatedType == fogGroupAssociationType.fgaOneToOne)
                {
                    for (int i = 0; i < associationDescription.FieldAssociationsCount; i++)
                    {
                        string localFieldName = associationDescription.GetField(i);
                        string targetFieldName = associationDescription.GetAssociatedField(i);

                        IFogElement element = Structure[associatedGroup.GroupName];

                        if (element != null)
                        {
                            if (Row.OID >= 0 || Status == FogObjectStatus.New)
                            {
                                object associationValue = GetStoredValue(localFieldName);
                                if (associationValue == null && Status == FogObjectStatus.New)
                                {
                                    associationValue = GetValue(localFieldName);
                                }

                                if (associationValue != null)
                                {
                                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                                        string.Empty,
                                        String.Format(
                                            "{0}='{1}'", 
                                            element.Fields.FindESRIName(targetFieldName),
                                            Convert.ToString(associationValue).Replace("'", "''")));

                                    foreach (IRow associatedRow in GdbUtils.GetRows(element.ESRITable, queryFilter, true))
                                    {
                                        try
                                        {
                                            string associatedId = (string)GdbUtils.GetRowValue(
                                                associatedRow, 
                                                element.Fields.FindESRIIndex(associatedGroup.KeyField));
                                            IFogObject associatedObject = 
                                                associatedGroup.FindObjectAmongAlreadyRequested(associatedId);

                                            if (associatedObject != null && associatedObject.IsModified)
                                            {
                                                ((IFogObjectBroadcastableEvents)associatedObject).OnObjectValueChanged(targetFieldName, associationValue);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    CommonUtils.ReleaseComObject(queryFilter);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty hook that Reset calls last. Subclasses override it to recalculate derived values.
        /// </summary>
        protected virtual void ResetCalculatedValues()
        {
        }

        /// <summary>
        /// Перечитать все значения из проекта.
        /// </summary>
        private void LoadDataFromCacheAndUpdateCacheByFeature()
        {
            // Rows whose OID is 0 are left as they are.
            if (Row.OID == 0)
            {
                return;
            }

            // Properties and controls are loaded from the cached Row before it is refreshed from
            // the table. Reset relies on this to restore the values read at the last load or save.
            UpdatePropertiesAndControlsByCacheRow();

            UpdateEsriObjectRef(); 
        }

        private void UpdateCacheByFeatureAndLoadDataFromCache()
        {
            if (Row.OID == 0)
            {
                return;
            }

            UpdateEsriObjectRef();

            UpdatePropertiesAndControlsByCacheRow();
        }

        private void UpdatePropertiesAndControlsByCacheRow()
        {
            // IsModified is recomputed from scratch. Only properties whose stored value, or
            // default, differs from the current one are changed and broadcast to controls.
            IsModified = false;
            foreach (IObjectProperty property in LocallyInitializedProperties)
            {
                ILocalFieldValueSource localFieldValueSource = (ILocalFieldValueSource)property.ValueSource;
                object value = TryGetStoredValue(localFieldValueSource.FieldName, property.DefaultValue);

                if (!Equals(value, property.Value))
                {
                    // A secondary-key property stores a key into another group. If that object is
                    // in memory and its referenced property already equals this property's value,
                    // the value is kept and the object is marked modified.
                    if (property.ValueSource is ISecondaryKeyPropertyValueSource)
                    {
                        IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)(property.ValueSource);
                        IFogObject externalObject = Group
                            .GroupFactory
                            .GetGroup(valueSource.GroupName)
                            .FindObjectAmongAlreadyRequested((String)value);

                        if (externalObject != null)
                        {
                            String externalValue = 
                                (String)((IFOGDynamicObject)externalObject).GetValue(valueSource.PropertyName);

                            if (String.Equals(externalValue, (String)property.Value))
                            {
                                IsModified = true;
                                continue;
                            }

                            // The object is also marked modified when the stored key differs from
                            // the referenced object's current value.
                            IsModified |= !String.Equals((String)value, externalValue);
                            value = externalValue;
                        }
                    }

                    property.Value = value;

                    BroadcastSetValueControls(property.Name, value);
                }
            }

            if (m_element.IsFeatureClass)
            {
                // For feature classes the working geometry is replaced from Row.Shape, and the
                // change flag is cleared in all cases.
                m_geometry = GeometryUtils.CreateCopy(Row.Shape);
            }

            m_isGeometryChanged = false;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1062:Validate arguments of public methods", 
            MessageId = "dataClass.GetRow(System.Int32)")]
        private void UpdateEsriObjectRef()
        {
            // Rereads the table row for this OID into Row. The working geometry is replaced only
            // when no edit is pending.
            IRow esriRow = GdbUtils.GetRow(m_element.ESRITable, OID);

            Row.FromRowBuffer(esriRow);

            if (m_element.IsFeatureClass && !m_isGeometryChanged)
            {
                m_geometry = GeometryUtils.CreateCopy(Row.Shape);
            }
        }

        /// <summary>
        /// Взятие значения из хранилища, если нет, то возвращает значение
        /// по умолчанию.
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <param name="defaultValue">Значение по умолчанию.</param>
        /// <returns>Полученное значение.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Must not react for exceptions.")]
        private object TryGetStoredValue(string fieldName, object defaultValue)
        {
            try
            {
                // A stored null and a read exception both give the default value.
                return GetStoredValue(fieldName) ?? defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Получение хранимого значения из записи.
        /// </summary>
        /// <param name="propertyName">Имя поля.</param>
        /// <returns>Значение.</returns>
        public object GetStoredValue(string propertyName)
        {
            // Reads the cached Row, not the property. A value set through SetValue shows here only
            // after a save or a reload.
            return Row[propertyName];
        }
        public Nullable<T> GetNullableStoredValue<T>(string propertyName) where T : struct
        {
            object storedValue = GetStoredValue(propertyName);
            // Converts the stored value through the ToNullableType extension.
            return storedValue.ToNullableType<T>();
        }

        public T GetStoredValue<T>(string propertyName) where T : class
        {
            object storedValue = GetStoredValue(propertyName);
            return storedValue.ToType<T>();
        }


        /// <summary>
        /// Получение значения поля.
        /// </summary>
        /// <param name="propertyName">Имя поля.</param>
        /// <returns>Значение.</returns>
        public virtual object GetValue(string propertyName)
        {
            // An unknown name gives null instead of throwing.
            if (HasProperty(propertyName))
            {
                return GetProperty(propertyName).Value;
            }
            else
            {
                return null;
            }
        }

        public Nullable<T> GetNullableValue<T>(string propertyName) where T : struct
        {
            object valueObject = GetValue(propertyName);
            return valueObject.ToNullableType<T>();
        }
        public T GetValue<T>(string propertyName) where T : class
        {
            object valueObject = GetValue(propertyName);
            return valueObject.ToType<T>();
        }

        /// <summary>
        /// Предоставляет зависимости параметров при валидации одного параметра от других.
        /// </summary>
        /// <remarks>
        /// Использовать метод AddDependencyForValidation.
        /// </remarks>
        /// <returns>Структура зависимостей.</returns>
        protected virtual Dictionary<string, IList<string>> GetParameterDependenciesForValidation()
        {
            // The base class declares no dependencies. Unless a subclass overrides this,
            // CollectAdditionalObjectsForValidation returns null for every name.
            Dictionary<string, IList<string>> parameterDependencies = new Dictionary<string, IList<string>>();
            return parameterDependencies;
        }

        /// <summary>
        /// Strinctly associates parameter with its validation dependencies.
        /// </summary>
        /// <param name="parameterDependencies">Dependency collection - dictionary.</param>
        /// <param name="name">Name of helding parametr.</param>
        /// <param name="currentDependencies">Names of all dependent parameters.</param>
        protected void AddDependencyForValidation(Dictionary<string, IList<string>> parameterDependencies, string name, 
            params string[] currentDependencies)
        {
            // The names are copied into a new list, a null array gives an empty list, and an
            // existing entry for the name is replaced.
            List<string> dependencies = new List<string>();
            if (currentDependencies != null)
            {
                foreach (var dependency in currentDependencies)
                {
                    dependencies.Add(dependency);
                }
            }

            parameterDependencies[name] = dependencies;
        }


        /// <summary>
        /// Each listed name depends on the others. Example: [A,B,C] with excludeSelf gives A:[B,C],
        /// B:[A,C], C:[A,B]. Without excludeSelf every name maps to the same list instance, itself
        /// included.
        /// </summary>
        protected void AddMutualDependenciesForValidation(Dictionary<string, IList<string>> parameterDependencies, bool excludeSelf, List<string> currentDependenciesList)
        {
            if (currentDependenciesList != null)
            {
                for (int iPos = 0; iPos < currentDependenciesList.Count; iPos++)
                {
                    List<string> customDependenciesList;

                    if (excludeSelf)
                    {
                        customDependenciesList = new List<string>(currentDependenciesList);
                        customDependenciesList.RemoveAt(iPos);
                    }
                    else
                    {
                        customDependenciesList = currentDependenciesList;
                    }

                    parameterDependencies[currentDependenciesList[iPos]] = customDependenciesList;
                }
            }
        }


        /// <summary>
        /// Перегрузка вызова.
        /// </summary>
        /// <param name="fogObject">Объект для привязки.</param>
        /// <param name="complexNameParts">Части полного имени.</param>
        /// <param name="indexToStart">Начальный индекс для части полного имени.</param>
        /// <returns>Список ассоциированных значений.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1062:Validate arguments of public methods", 
            MessageId = "fogObject.GetAssociatedObjects(System.String)")]
        private List<object> GetAssociatedValues(IFogObject fogObject, string[] complexNameParts, int indexToStart)
        {
            // For the parts [Valve, Diameter] from index 0, the objects associated through Valve
            // are found, and each one's Diameter is collected into one flat list. An empty part or
            // an index past the end gives an empty list.
            List<object> associatedValues = new List<object>();

            if (complexNameParts.Length > indexToStart && complexNameParts[indexToStart] != string.Empty)
            {
                if (indexToStart == complexNameParts.Length - 1)
                {
                    associatedValues.Add(((IFOGDynamicObject)fogObject).GetValue(complexNameParts[indexToStart]));
                }
                else
                {
                    IList<IFogObject> associatedObjects = fogObject.GetAssociatedObjects(complexNameParts[indexToStart]);

                    foreach (IFogObject associatedObject in associatedObjects)
                    {
                        associatedValues.AddRange(GetAssociatedValues(associatedObject, complexNameParts, indexToStart + 1));
                    }
                }
            }

            return associatedValues;
        }

        /// <summary>
        /// <para>Сбор значений связанных объектов для валидации.</para>
        /// </summary>
        /// <param name="sName">Имя проверяемого параметра.</param>
        /// <param name="value">Устанавливаемое значение для заданного параметра.</param>
        /// <returns>Нужные данные дя валидации.</returns>
        protected IFOGValuesDictionary CollectAdditionalObjectsForDefaultValidation(string sName, object value)
        {
            return CollectAdditionalObjectsForValidation(sName, value, null);
        }

        /// <summary>
        /// <para>Сбор значений связанных объектов для валидации.</para>
        /// </summary>
        /// <param name="sName">Имя проверяемого параметра.</param>
        /// <param name="value">Устанавливаемое значение для заданного параметра.</param>
        /// <param name="baseAdditionalValues">Ассоциированные объекты, список.</param>
        /// <returns>Нужные данные дя валидации.</returns>
        protected virtual IFOGValuesDictionary CollectAdditionalObjectsForValidation(string sName, object value, IFOGValuesDictionary baseAdditionalValues)
        {
            // Reuses the caller's dictionary when one is given. The entry for sName receives the
            // current value, not the proposed one.
            IFOGValuesDictionary additionalValues = null;
            if (baseAdditionalValues != null)
            {
                additionalValues = baseAdditionalValues;
            }

            Dictionary<string, IList<string>> parameterDependencies = GetParameterDependenciesForValidation();

            if (additionalValues == null)
            {
                additionalValues = new FOGValuesDictionary();
            }

            additionalValues[sName] = GetValue(sName);

            IList<string> associatedFieldsNames;
            if (parameterDependencies.TryGetValue(sName, out associatedFieldsNames) && associatedFieldsNames != null)
            {
                // Entries already present are kept. A dotted name stores a list of values from
                // associated objects, and a plain name stores this object's own value.
                foreach (string associatedFieldName in associatedFieldsNames)
                {
                    // validation can use values of different objects
                    if (!additionalValues.ContainsKey(associatedFieldName))
                    {
                        if (associatedFieldName.Contains("."))
                        {
                            char[] delimChars = ".".ToCharArray();
                            string[] names = associatedFieldName.Split(delimChars);
                            var associatedValues = GetAssociatedValues(this, names, 0);

                            additionalValues[associatedFieldName] = associatedValues;
                        }
                        else
                        {
                            additionalValues[associatedFieldName] = GetValue(associatedFieldName);
                        }
                    }
                }

                return additionalValues;
            }
            else
            {
                // With no dependency entry for sName the result is null, even when a dictionary
                // was passed in.
                return null;
            }
        }

        /// <summary>
        /// Проверка значения поля.
        /// </summary>
        /// <param name="sName">Имя поля.</param>
        /// <param name="value">Проверяемое значение.</param>
        /// <returns>Результат проверки.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public IFogValidationResult ValidateValue(string sName, object value)
        {
            // Any exception, whether from collecting values or from the override, becomes a
            // Critical result that carries the message, name, value and this object.
            try
            {
                return ValidateValue(sName, value, CollectAdditionalObjectsForDefaultValidation(sName, value));
            }
            catch (Exception e)
            {
                return new FOGValidationResult(e.Message, false, FogValidationResultTypes.Critical, sName, value, this);
            }
        }

        /// <summary>
        /// Проверка значения поля. 
        /// </summary>
        /// <param name="sName">Имя поля.</param>
        /// <param name="value">Проверяемое значение.</param>
        /// <param name="additionalValues">Ассоциированные данные - если есть, то ссылка на внешние параметры, может быть задана Null, тогда ассоциированные значения будут получены переопределением в потомке.</param>
        /// <returns>Результат проверки.</returns>
        public virtual IFogValidationResult ValidateValue(string sName, object value, IFOGValuesDictionary additionalValues)
        {
            // After expansion, the entry for sName is replaced by the value being checked. The
            // base class returns null; overrides use the filled dictionary.
            additionalValues = CollectAdditionalObjectsForValidation(sName, value, additionalValues); // to expand another external objects
            if (additionalValues != null)
            {
                additionalValues[sName] = value;
            }

            return null;
        }

        /// <summary>
        /// Удаление объекта.
        /// </summary>
        public void DeleteObject()
        {
            // The parent is fetched again from its group by OID. A Cached object becomes ToDelete
            // with its controls hidden, so Store deletes it and Reset restores it. A New object
            // becomes None and its controls are disposed.
            Parent = GetReRequestedParent();

            if (Status == FogObjectStatus.Cached)
            {
                IsModified = true;

                HideAllControls();

                Status = FogObjectStatus.ToDelete;
            }
            else if (Status == FogObjectStatus.New)
            {
                IsModified = true;

                Status = FogObjectStatus.None;

                DeleteAllControls();
            }
        }

        private IFogObject GetReRequestedParent()
        {
            // Looks the parent up again by OID in its group.
            return Parent == null ? null : Parent.Group.GetObject(Parent.OID);
        }

        private void HideAllControls()
        {
            foreach (Control control in m_controls)
            {
                control.Visible = false;
            }
        }

        /// <summary>
        /// Closes each form that hosts one of this object's controls.
        /// </summary>
        protected void CloseAllDialogsOwningObject()
        {
            foreach (Control control in m_controls)
            {
                if (control != null)
                {
                    Form form = control.FindForm();

                    if (form != null)
                    {
                        form.Close();
                    }
                }
            }
        }

        public void OnSelectingToolActivated(string groupName, string controlName)
        {
            BroadcastSelectToolActivationToControlsWithDeactivationOfOthers(groupName, controlName);
        }

        public void OnSelectingToolDeactivated()
        {
            BroadcastSelectToolDeactivationToControls();
        }

        private void BroadcastSetValueControls(string propertyName, object value)
        {
            foreach (IFogObjectControl control in m_controls)
            {
                ((IFogObjectControlImpl)control).ApplyValueToControl(propertyName, value);
            }
        }

        private void BroadcastSelectToolActivationToControlsWithDeactivationOfOthers(string groupName, string controlName)
        {
            foreach (IFogObjectControl control in m_controls)
            {
                control.CheckSelectControlExternallyWithDeactivationOfOthers(groupName, controlName);
            }
        }

        private void BroadcastSelectToolDeactivationToControls()
        {
            foreach (IFogObjectControl control in m_controls)
            {
                control.UncheckAllSelectControlsExternally();
            }
        }

        /// <summary>
        /// Only controls that implement IFogStructureEvents receive the event.
        /// </summary>
        protected void BroadcastOnStructureCreatedToControls(IFogObject structureObject)
        {
            foreach (IFogObjectControl control in m_controls)
            {
                if (control is IFogStructureEvents)
                {
                    (control as IFogStructureEvents).OnStructureObjectCreate(structureObject);
                }
            }
        }

        protected void BroadcastOnStructureDeletedToControls(IFogObject structureObject)
        {
            foreach (IFogObjectControl control in m_controls)
            {
                if (control is IFogStructureEvents)
                {
                    (control as IFogStructureEvents).OnStructureObjectDelete(structureObject);
                }
            }
        }

        /// <summary>
        /// Unknown names are ignored. Otherwise the value is set, pushed to the parent when the
        /// parent owns it, announced to every object group under this group's name, and reapplied
        /// to the controls. Any exception ends these steps silently.
        /// </summary>
        public virtual void SetValueNoValidation(string valueName, object value)
        {
            try
            {
                if (!HasProperty(valueName))
                {
                    return;
                }

                PreloadAssociatedObjectsIfRequired();

                IObjectProperty property = GetProperty(valueName);
                SetNewValueToProperty(property, value);

                if (IsParentAssociatedPropertyButNotSecondaryKey(property))
                {
                    UpdateValueAtParent(property, value);
                }

                foreach (IFogObjectGroup group in Structure.ObjectGroupFactory.Groups)
                {
                    ((IFogObjectBroadcastableEvents)group).OnExternalObjectValueChanged(Group.GroupName, valueName);
                }

                BroadcastSetValueControls(valueName, GetValue(valueName));
            }
            catch (Exception)
            {
            }
        }

        private bool IsParentAssociatedPropertyButNotSecondaryKey(IObjectProperty property)
        {
            // True only for external values sourced from the parent's group and not stored through
            // a secondary key.
            if (property.ValueSource is IExternalPropertyValueSource && !(property.ValueSource is ISecondaryKeyPropertyValueSource))
            {
                IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
                string externalGroupName = valueSource.GroupName;
                return m_parentGroup == externalGroupName;
            }

            return false;
        }

        /// <summary>
        /// For Cached and ToDelete objects the parent ID comes from the stored link field. For a
        /// New object it comes from Parent when Parent belongs to the parent group; otherwise it
        /// stays null. The value goes through the parent's validating SetValue only when it
        /// differs.
        /// </summary>
        private void UpdateValueAtParent(IObjectProperty property, object value)
        {
            IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
            IFogObjectGroup parentGroup = Structure.ObjectGroupFactory.GetGroup(m_parentGroup);
            IAssociatedGroupDescription associatedDescription = Group.AssociatedGroupDescriptions[m_parentGroup];
            string linkFieldName = associatedDescription.GetField(0);
            string parentId = null;
            if (Status == FogObjectStatus.Cached || Status == FogObjectStatus.ToDelete)
            {
                parentId = (string)GetStoredValue(linkFieldName);
            }
            else if (Status == FogObjectStatus.New && Parent != null && Parent.Group.GroupName == m_parentGroup)
            {
                parentId = Parent.ID;
            }

            IFogObject parentObject = parentGroup.GetObject(parentId);
            if (parentObject != null)
            {
                if (!CommonUtils.AreObjectsEqual(value, ((IFOGDynamicObject)parentObject).GetValue(valueSource.PropertyName)))
                {
                    ((IFOGDynamicObject)parentObject).SetValue(valueSource.PropertyName, value);
                }

                // Parent is replaced by the fetched instance when the ID or the modified flag
                // differs.
                if (Parent == null || Parent.ID != parentObject.ID || Parent.IsModified != parentObject.IsModified)
                {
                    Parent = parentObject; // to avoid duplication if object is invalid - it will be closed and only parent remains alife
                }
            }
        }

        /// <summary>
        /// Each group is queried only for the loads that GetAssociatedObjects triggers through
        /// PreloadObjects and GetObject; its result is discarded.
        /// </summary>
        private void PreloadAssociatedObjectsIfRequired()
        {
            if (m_setValueIsAssociationSafe)
            {
                return;
            }

            foreach (IFogObjectGroup group in Structure.ObjectGroupFactory.Groups)
            {
                GetAssociatedObjects(group.GroupName);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods", 
            Justification = "Server extension must be initialized.")]
        public IFogValidationResult SetValue(string sName, object value)
        {
            // The result is always passed to the visualizer. A valid result sets the value and
            // returns null; an invalid one is returned and the value stays unchanged.
            IFogValidationResult validationResult = ValidateValue(sName, value);
            this.Project.ConfigurationManager.Extension.Visualizer.VisualizeValidationResult(validationResult);
            if (FOGValidationResult.IsValidResult(validationResult))
            {
                SetValueNoValidation(sName, value);
                return null;
            }
            else
            {
                return validationResult;
            }
        }




        /// <summary>
        /// Updates the property and the controls only. Unlike SetValueNoValidation, it does not
        /// push the value to the parent or notify object groups.
        /// </summary>
        protected void UpdateInternalObjectValueWithoutDependencies(string propertyName, object newValue)
        {
            UpdateObjectValues(propertyName, newValue);
        }

        /// <summary>
        /// Same path as UpdateInternalObjectValueWithoutDependencies. It is used when values arrive
        /// from other objects.
        /// </summary>
        public void OnObjectValueChanged(string propertyName, object newValue)
        {
            UpdateObjectValues(propertyName, newValue);
        }

        /// <summary>
        /// Property value setting event for property of defined group and property names combination.
        /// </summary>
        /// <param name="propertyGroupName">Name of group of changed property.</param>
        /// <param name="propertyFieldName">Name of changed property field.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1062:Validate arguments of public methods", 
            MessageId = "propertyGroupName")]
        public void OnExternalObjectValueChanged(string propertyGroupName, string propertyFieldName)
        {
            // True external properties are handled first, then shared properties.
            OnTrueExternalPropertyValueChanged(propertyGroupName, propertyFieldName);
            OnSharedProportyValueChanged(propertyGroupName, propertyFieldName);
        }

        private void OnTrueExternalPropertyValueChanged(string propertyGroupName, string propertyFieldName)
        {
            // A property reacts only when both the group and the property name match. Its source
            // object is found by the stored secondary key, or else by Parent's ID when Parent
            // belongs to that group.
            foreach (IObjectProperty property in ExternallyInitializedProperties)
            {
                IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
                IExternalPropertyLink data = (IExternalPropertyLink)property.ValueSource;

                if (propertyGroupName == data.GroupName && propertyFieldName == data.PropertyName)
                {
                    string id = null;
                    if (valueSource is ISecondaryKeyPropertyValueSource)
                    {
                        ISecondaryKeyPropertyValueSource keyValueSource = (ISecondaryKeyPropertyValueSource)property.ValueSource;
                        id = (string)GetStoredValue(keyValueSource.FieldName);
                    }

                    if (id == null && Parent != null && Parent.Group.GroupName == propertyGroupName)
                    {
                        id = Parent.ID;
                    }

                    UpdateExternallyInitializedPropertyByObject(property, data, id);
                }
            }
        }

        private void OnSharedProportyValueChanged(string propertyGroupName, string propertyFieldName)
        {
            foreach (IObjectProperty property in SharedProperties)
            {
                ISharedPropertyValueSource valueSource = (ISharedPropertyValueSource)property.ValueSource;
                foreach (IExternalPropertyLink data in valueSource.MirrorLinks)
                {
                    if (propertyGroupName == data.GroupName && propertyFieldName == data.PropertyName)
                    {
                        // The source object's ID is read from this object's stored field named by
                        // the shared value source.
                        string id = (string)GetStoredValue(valueSource.FieldName);
                        UpdateExternallyInitializedPropertyByObject(property, data, id);
                    }
                }
            }
        }

        /// <summary>
        /// Обновление внешнего поля по его ассоциированному объекту.
        /// </summary>
        /// <param name="externallyInitializedProperty">Свойство от ассоциированного объекта, внешнее по отношению к текущему.</param>
        /// <param name="propertyLink">Ссылка на ассоциированный объект.</param>
        /// <param name="id">Идентификатор ассоциированного объекта для свойства.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1062:Validate arguments of public methods", 
            MessageId = "propertyLink")]
        private void UpdateExternallyInitializedPropertyByObject(
            IObjectProperty externallyInitializedProperty, 
            IExternalPropertyLink propertyLink, 
            String id)
        {
            // No update happens unless the group returns an object for the ID. The value is copied
            // only when it differs from the current one.
            IFogObjectGroup objectGroup = Structure.ObjectGroupFactory.GetGroup(propertyLink.GroupName);
            IFogObject objectToBindWith = objectGroup.GetObject(id);

            if (objectToBindWith != null)
            {
                object value = ((IFOGDynamicObject)objectToBindWith).GetValue(propertyLink.PropertyName);

                if (!Equals((object)externallyInitializedProperty.Value, value))
                {
                    OnObjectValueChanged(externallyInitializedProperty.Name, value);
                }
            }
        }

        /// <summary>
        /// Обновление внешних свойств по объекту, на который указывают.
        /// </summary>
        /// <param name="extenalObject">Объект, с которым связаны внешние свойства.</param>
        protected void UpdateExternalPropertiesByObject(IFogObject extenalObject)
        {
            // Assigns property values directly. Controls and the modified flag are not updated.
            if (extenalObject == null)
            {
                return;
            }

            foreach (IObjectProperty property in ExternallyInitializedProperties)
            {
                IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)(property.ValueSource);
                if (valueSource.GroupName == extenalObject.Group.GroupName)
                {
                    property.Value = ((IFOGDynamicObject)extenalObject).GetValue(valueSource.PropertyName);
                }
            }
        }

        public virtual void OnStructureObjectCreate(IFogObject structureObject)
        {
        }

        public virtual void OnStructureObjectDelete(IFogObject structureObject)
        {
        }

        private void UpdateObjectValues(string propertyName, object newValue)
        {
            UpdatePropertyValue(propertyName, newValue);
            UpdateObjectControlValue(propertyName, newValue);
        }

        private void UpdateObjectControlValue(string propertyName, object newValue)
        {
            foreach (Control ctrl in m_controls)
            {
                IFogObjectControl fogControl = (IFogObjectControl)ctrl;
                ((IFogObjectControlImpl)fogControl).ApplyValueToControl(propertyName, newValue);
            }
        }

        private void UpdatePropertyValue(string propertyName, object newValue)
        {
            if (HasProperty(propertyName))
            {
                SetNewValueToProperty(GetProperty(propertyName), newValue);
            }
        }

        private void SetNewValueToProperty(IObjectProperty property, object newValue)
        {
            if (property == null)
            {
                return;
            }

            // A null current value counts as a change every time, even when the new value is null
            // too. Only internally stored properties mark the object modified. The hook runs
            // before assignment, so it still sees the old value.
            if (property.Value == null || !CommonUtils.AreObjectsEqual(property.Value, newValue))
            {
                if (property is IInternallyStoredProperty)
                {
                    IsModified = true;
                }

                OnPropertyValueChanging(property, newValue);

                property.Value = newValue;
            }
        }

        protected virtual void OnPropertyValueChanging(IObjectProperty property, object newValue)
        {
        }

        /// <summary>
        /// Changes the value without setting the modified flag or calling OnPropertyValueChanging,
        /// and then refreshes the controls.
        /// </summary>
        protected void SetCalculatedValue(string propertyName, object newValue)
        {
            if (HasProperty(propertyName))
            {
                GetProperty(propertyName).Value = newValue;
                BroadcastSetValueControls(propertyName, GetValue(propertyName));
            }
        }

        public void AddExternalObjectControlToCorrespondentTab(IFogObject externalObject)
        {
            string externalGroupName = externalObject.Group.GroupName;

            // Looks only at controls whose great-grandparent is a TabControl. Pages are matched by
            // the group stored in their Tag, and the new control goes into the page's first
            // control, cast to FlowLayoutPanel. One control is added per matching page, for each
            // of this object's controls.
            foreach (Control control in m_controls)
            {
                if (control.Parent != null && 
                    control.Parent.Parent != null && 
                    control.Parent.Parent.Parent != null && 
                    control.Parent.Parent.Parent is TabControl)
                {
                    TabControl tabControl = (TabControl)control.Parent.Parent.Parent;

                    foreach (TabPage page in tabControl.TabPages)
                    {
                        if (page.Tag != null)
                        {
                            IFogObjectGroup fromGroup = (IFogObjectGroup)page.Tag;

                            if (externalGroupName == fromGroup.GroupName)
                            {
                                FlowLayoutPanel element = (FlowLayoutPanel)page.Controls[0];
                                IFogObject detail = externalObject;
                                element.Controls.Add(detail.CreateAndStoreNewControl());
                            }
                        }
                    }
                }
            }
        }

        public void ShowModalInfoDialog()
        {
            // The modal dialog is disposed when it closes.
            using (FogObjectInfoTabDialog info = new FogObjectInfoTabDialog(Extension, this))
            {
                info.ShowDialog(m_appContext.ApplicationWnd);
            }
        }

        public void ShowNotModalInfoDialog()
        {
            try
            {
                // If one of the existing controls can bring itself into view, no new dialog opens.
                // Otherwise a non-modal dialog is shown, owned by the application window, and any
                // error is reported in a message.
                foreach (Control control in m_controls)
                {
                    if (control != null)
                    {
                        IFogObjectControl fogControl = (IFogObjectControl)control;
                        if (fogControl.FocusIntoView(false))
                        {
                            return;
                        }
                    }
                }

                FogObjectInfoTabDialog infoDlg = new FogObjectInfoTabDialog(Extension, this);
                infoDlg.Show(m_appContext.ApplicationWnd);
            }
            catch (Exception e)
            {
                m_appContext.ShowErrorMessage("Showing dialog exception:" + e.Message + Environment.NewLine + e);
            }
        }

        /// <summary>
        /// Base objects report no object-level validation result.
        /// </summary>
        public virtual IFogObjectValidationResult ValidateObject()
        {
            return null;
        }

        public virtual void RepairWarnings()
        {
        }

        /// <summary>
        /// Only closes the forms that host this object's controls.
        /// </summary>
        public void KillAsInvalid()
        {
            CloseAllDialogsOwningObject();
        }
    }
}
