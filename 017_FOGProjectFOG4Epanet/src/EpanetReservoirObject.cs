/*
 * Models a reservoir element that hangs off a parent manhole object. Both constructors register
 * the same property set through Initialize, and the parent-based constructor then copies two
 * quality values and the data-origin flag from the manhole. Several properties are external views
 * of manhole fields: coordinates, elevation as total head, elevation status, catchment and
 * pressure zone. Writes flow back up to the manhole: SetValueNoValidation mirrors the ID, total
 * head and its status onto the parent. Reset on a still-new object restores the parent's type and
 * demand flag before the base reset runs. ConvertTo hands the object to a manhole conversion
 * strategy.
 */
using System;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Manhole;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// EPANET Reservoir element
    /// </summary>
    internal sealed class EpanetReservoirObject : FogObject
    {
        #region Constants

        /// <summary>
        /// データベース上の情報ではないデータを格納する変数名：全水頭
        /// </summary>
        public const string TOTAL_HEAD = "TotalHead";

        /// <summary>
        /// データベース上の情報ではないデータを格納する変数名：全水頭フラグ
        /// </summary>
        public const string TOTAL_HEAD_STATUS = "HeadStatus";
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parentGroup"></param>
        /// <param name="feature"></param>
        /// <param name="objectGroup"></param>
        /// <param name="project"></param>
        public EpanetReservoirObject(string parentGroup, ESRI.ArcGIS.Geodatabase.IFeature feature,
            IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            // The feature-based path only registers properties and copies nothing from a parent,
            // unlike the other constructor.
            Initialize();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parentObject">親オブジェクト</param>
        /// <param name="objectGroup">最終グループ名</param>
        /// <param name="project">対象プロジェクト</param>
        public EpanetReservoirObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentObject, objectGroup, project)
        {
            // Registration comes first so that the three reservoir properties written below are
            // already registered when SetValue is called.
            this.Initialize();

            // 親オブジェクトから取得可能な値をセットする。
            this.SetValue(EpanetStructureConstants.Reservoirs.INITIAL_QUALITY,
                parentObject.GetValue(EpanetStructureConstants.Manholes.INITIAL_QUALITY));

            // Values pass through untyped as objects, so the manhole's value must suit the
            // reservoir property type: Double for the two qualities and OnOff for the data origin.
            this.SetValue(EpanetStructureConstants.Reservoirs.INITIAL_SOURCE_QUALITY,
                parentObject.GetValue(EpanetStructureConstants.Manholes.INITIAL_SOURCE_QUALITY));

            this.SetValue(EpanetStructureConstants.Reservoirs.DATA_ORIGIN_SOURCE,
                parentObject.GetValue(EpanetStructureConstants.Manholes.DATA_ORIGIN_SOURCE));
        }

        /// <summary>
        /// 各コンストラクタから呼び出される共通初期化メソッド        
        /// </summary>
        private void Initialize()
        {
            // The reservoir ID is a secondary key linked to the manhole group's MANHOLE_ID, the
            // same pair the group associates and SetValueNoValidation keeps equal.
            AddProperty(new SecondaryKeyProperty(
                FOG.Interfaces.StructureConstants.Reservoirs.RESERVOIR_ID,
                FOG.Interfaces.FogObjectPropertyType.String,
                new ExternalPropertyLink(
                    FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                    FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID
                )));


            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.COMMENT,
                FOG.Interfaces.FogObjectPropertyType.String));

            // Tag is registered as a calculated property under a literal name rather than a
            // structure constant.
            AddProperty(new CalculatedProperty(
                "Tag",
                FOG.Interfaces.FogObjectPropertyType.String));

            InternalProperty pattern = new InternalProperty(
                EpanetStructureConstants.Reservoirs.PATTERN_ID,
                FOG.Interfaces.FogObjectPropertyType.LookupList);
            // The pattern's choices come from the time-series group, keyed by TIME_SERIES_ID.
            pattern.LookupTable = new PropertyLookupTable(
                FOG.Interfaces.StructureConstants.TimeSeries.ELEMENT_NAME,
                FOG.Interfaces.StructureConstants.TimeSeries.TIME_SERIES_ID);
            AddProperty(pattern);

            // These two Double values and the OnOff origin flag below are the ones the
            // parent-based constructor seeds from the manhole.
            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.INITIAL_QUALITY,
                FOG.Interfaces.FogObjectPropertyType.Double));

            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.INITIAL_SOURCE_QUALITY,
                FOG.Interfaces.FogObjectPropertyType.Double));

            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.DATA_ORIGIN_SOURCE,
                FOG.Interfaces.FogObjectPropertyType.OnOff));

            // All four calibration values are kept as strings, not as numbers.
            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.CALIBRATION_PRESSURE,
                FOG.Interfaces.FogObjectPropertyType.String));

            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.CALIBRATION_NET_INFLOW,
                FOG.Interfaces.FogObjectPropertyType.String));

            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.CALIBRATION_HEAD,
                FOG.Interfaces.FogObjectPropertyType.String));

            AddProperty(new InternalProperty(
                EpanetStructureConstants.Reservoirs.CALIBRATION_QUALITY,
                FOG.Interfaces.FogObjectPropertyType.String));

            // Coordinates are not held on the reservoir; they are read from the manhole group's X
            // and Y coordinate fields.
            AddProperty(new ExternalProperty("XCoord",
                FOG.Interfaces.FogObjectPropertyType.Double,
                FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                FOG.Interfaces.StructureConstants.Manholes.X_COORD));
            AddProperty(new ExternalProperty("YCoord",
                FOG.Interfaces.FogObjectPropertyType.Double,
                FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                FOG.Interfaces.StructureConstants.Manholes.Y_COORD));

            // Total head is read from the manhole's EPANET elevation field, yet a write to it is
            // also pushed to the manhole's TOP_LEVEL in SetValueNoValidation.
            AddProperty(new ExternalProperty(
                    TOTAL_HEAD,
                    FogObjectPropertyType.Double,
                    FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                    EpanetStructureConstants.Manholes.ELEVATION
                    ));

            // The head status reads the manhole's elevation status and is mirrored to TOP_STATUS
            // on write.
            AddProperty(new ExternalProperty(
                    TOTAL_HEAD_STATUS,
                    FogObjectPropertyType.OnOff,
                    FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                    EpanetStructureConstants.Manholes.ELEVATION_STATUS
                    ));

            // Demand zone maps to the manhole's catchment ID, and pressure zone below to its
            // pressure zone field.
            AddProperty(new ExternalProperty(
                "DemandZone",
                FOG.Interfaces.FogObjectPropertyType.String,
                FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                EpanetStructureConstants.Manholes.CATCHMENT_ID));


            AddProperty(new ExternalProperty(
                "PressureZone",
                FOG.Interfaces.FogObjectPropertyType.String,
                FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                EpanetStructureConstants.Manholes.PRESSURE_ZONE));

            // Runs only after every property above is registered, so it covers the complete set.
            InitReplacingNulls();
        }

        /// <summary>
        /// コントロールの作成
        /// </summary>
        /// <returns>作成したコントロールのインスタンス</returns>
        protected override IFogObjectControl InstantiateControl()
        {
            // The control is built with the owning group's name and factory.
            return new EpanetReservoirControl(this, Group.GroupName, Group.GroupFactory);
        }

        /// <summary>
        /// 指定グループへの変換
        /// </summary>
        /// <param name="groupName"></param>
        public void ConvertTo(string groupName)
        {
            // This reservoir is the conversion source and the requested group name the target.
            EpanetManholeConversionStrategy emcs = new EpanetManholeConversionStrategy
            {
                Source = this,
                TargetGroupName = groupName
            };

            // The pre-conversion state is captured before any dialog closes and before Convert
            // runs, so the snapshot reflects the object as it stood.
            emcs.SavePreConversionState();
            CloseAllDialogsOwningObject();
            IFogObject res = emcs.Convert();
            // The info dialog is shown for the object Convert returns, not for this reservoir.
            res.ShowNotModalInfoDialog();
        }

        /// <summary>
        /// 取り消しの場合、Manholeの値を変更する
        /// </summary>
        public override void Reset()
        {
            // 取消の場合は、設定したManholeを流入点へ戻す
            if (Status == FogObjectStatus.New)
            {
                // Only an object still in New status undoes its effect on the manhole; a saved
                // reservoir goes straight to the base reset.
                IFogObject parent = Parent;
                if (parent != null)
                {
                    // The type is written as a short, so the stored value is a boxed Int16 with
                    // value 1.
                    parent.SetValue(EpanetStructureConstants.Manholes.TYPE, (short)1);
                    parent.SetValue(EpanetStructureConstants.Manholes.DEMAND_ALLOWED, true);

                    // The manhole is stored through its own group, not through this reservoir's
                    // group.
                    parent.Group.StoreObject(parent);
                }
            }
            // The base reset runs last, after the parent has been restored.
            base.Reset();
        }

        /// <summary>
        /// 値を変更し、親オブジェクトの対応する値も変更する
        /// </summary>
        /// <param name="valueName">変更する値の変数名</param>
        /// <param name="value">変更後の値</param>
        public override void SetValueNoValidation(string valueName, object value)
        {
            // The base write always happens first; the parent is touched afterwards only for the
            // three names below, and a null parent skips the mirroring.
            base.SetValueNoValidation(valueName, value);

            // ID
            if (valueName == FOG.Interfaces.StructureConstants.Reservoirs.RESERVOIR_ID)
            {
                // Keeps the manhole's MANHOLE_ID equal to RESERVOIR_ID, the pair the group's
                // Merging association joins; the parent write is also unvalidated.
                IFogObject parent = this.Parent;
                if (parent != null)
                {
                    // 同時に親オブジェクトのIDも値を変更する
                    parent.SetValueNoValidation(
                        FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID, value);
                }
            }
            // 全水頭
            else if (valueName == EpanetReservoirObject.TOTAL_HEAD)
            {
                // For example, setting TotalHead to 12.5 stores 12.5 here and writes the same
                // value into the manhole's TOP_LEVEL.
                IFogObject parent = this.Parent;
                if (parent != null)
                {
                    // 同時に親オブジェクトの上端高さも値を変更する
                    parent.SetValueNoValidation(
                        FOG.Interfaces.StructureConstants.Manholes.TOP_LEVEL, value);
                }
            }
            // 全水頭フラグ
            else if (valueName == EpanetReservoirObject.TOTAL_HEAD_STATUS)
            {
                // The on/off head flag is copied unchanged into the manhole's TOP_STATUS.
                IFogObject parent = this.Parent;
                if (parent != null)
                {
                    // 同時に親オブジェクトの上端状態も値を変更する
                    parent.SetValueNoValidation(
                        FOG.Interfaces.StructureConstants.Manholes.TOP_STATUS, value);
                }
            }
        }
    }
}
