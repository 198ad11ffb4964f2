/*
 * Defines the group that holds reservoirs: the constructor registers the element name, display
 * strings and RESERVOIR_ID, makes manholes the parent group and sets MaxCountObjects to 1. It
 * associates manholes through RESERVOIR_ID and MANHOLE_ID and links geometry to them. The
 * overrides build EpanetReservoirObject either from a stored feature or from a parent manhole, and
 * supply the group's editing manager.
 */
using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project.FOG4Epanet.Objects.Reservoir;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// EPANET 貯水池のオブジェクト群
    /// </summary>
    internal sealed class EpanetReservoirObjectGroup : FogObjectGroup
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">貯水池に所属するプロジェクト</param>
        /// <param name="groupFactory">構成オブジェクトのグループ生成用ファクトリ</param>
        public EpanetReservoirObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            // RESERVOIR_ID fills both of the last two Init arguments.
            base.Init(project, groupFactory, this,
                FOG.Interfaces.StructureConstants.Reservoirs.ELEMENT_NAME,
                Properties.Resources.RESERVOIR_GROUP_NAME, Properties.Resources.RESERVOIR_EDITOR_TITLE,
                FOG.Interfaces.StructureConstants.Reservoirs.RESERVOIR_ID,
                FOG.Interfaces.StructureConstants.Reservoirs.RESERVOIR_ID);
            base.ParentGroupName
                = FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME;
            // Simple creation is enabled, and the dependent-object factory below builds the
            // reservoir from a parent manhole.
            base.CanSimpleCreate = true;
            base.MaxCountObjects = 1;

            // 「貯留施設」タブを出さない
            NeedTabs = false;

            //-----------------------------------------------------------------
            // 関連グループの登録
            //-----------------------------------------------------------------
            // 貯留施設
            m_associatedGroupNames.Add(
                FOG.Interfaces.StructureConstants.Reservoirs.ELEMENT_NAME);
            // マンホール
            AddAssociatedGroup(
                FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
                FOG.Interfaces.StructureConstants.Reservoirs.RESERVOIR_ID,
                FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID,
                fogGroupAssociationType.Merging);

            // ここで変換されるマンホールとリンクさせる。
            // VC修正時に不安定になる現象を防ぐため1対1にする（1対1に近い1対多： n;1）
            LinkGeometry(FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME,
               fogGeometricallyLinkType.LinkOneToManyWithRestriction);
        }

        /// <summary>
        /// 既存データより、オブジェクト作成する
        /// </summary>
        /// <param name="parentGroup">親グループ名</param>
        /// <param name="feature">格納済みオブジェクト</param>
        /// <param name="objectGroup">初期化メソッドに渡されたオブジェクトグループ</param>
        /// <param name="project">プロジェクト</param>
        /// <returns>貯水池</returns>
        protected override IFogObject CreateObjectAsExisting(
            string parentGroup, ESRI.ArcGIS.Geodatabase.IFeature feature, FOG.Interfaces.IFogObjectGroup objectGroup,
            FOG.Interfaces.ICalveNia project)
        {
            // The objectGroup and project arguments are not used; this group and its stored
            // m_project are passed instead.
            return new EpanetReservoirObject(
                parentGroup, feature, this, m_project);
        }

        /// <summary>
        /// 依存対象のとなる新規オブジェクトの作成
        /// </summary>
        /// <param name="parentObject">親オブジェクト</param>
        /// <param name="objectGroup">最終グループ名</param>
        /// <param name="project">対象プロジェクト</param>
        /// <returns>新規オブジェクト</returns>
        protected override IFogObject CreateNewDependentObject(
            IFogObject parentObject, IFogObjectGroup objectGroup,
            ICalveNia project)
        {
            // As with existing objects, this group and m_project replace the passed group and
            // project.
            return new EpanetReservoirObject(
                parentObject, this, m_project);
        }

        /// <summary>
        /// グループ編集管理の作成
        /// </summary>
        protected override FOG.Interfaces.IFogObjectGroupEditing InstantiateGroupEditingManager()
        {
            return new EpanetReservoirGroupEditing();
        }
    }
}
