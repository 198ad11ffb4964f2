/*
 * Holds four children of a table area: two cell settings named TitleTable and CellTable, a draw
 * flag, and an integer named SignedDigite. LoadContent adds them under fixed names, and the
 * properties read them back by name with a cast. GetTemplate yields an empty instance with the
 * same name.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class TableAreaSetting : FOGSettingContainer, ITableAreaSetting
    {
        #region Members

        private const string TITLE_TABLE_SETTING_NAME = "TitleTable";
        private const string CELL_TABLE_SETTING_NAME = "CellTable";
        private const string IS_DRAW_TABLE_SETTING_NAME = "IsDrawTable";
        private const string SIGNED_DIGITE_SETTING_NAME = "SignedDigite";

        #endregion

        public TableAreaSetting(string settingName)
            : base(settingName)
        {
        }

        /// <summary>
        /// TitleTable and CellTable are the same type and differ only by name constant, so mixing
        /// up the constants would exchange them without any error.
        /// </summary>
        public IFOGCellSetting TitleTable
        {
            get
            {
                return (IFOGCellSetting)GetSetting(TITLE_TABLE_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGCellSetting CellTable
        {
            get
            {
                return (IFOGCellSetting)GetSetting(CELL_TABLE_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGBoolSetting IsDrawTable
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_TABLE_SETTING_NAME);
            }

            set
            {
                AddSetting(value);
            }
        }

        public IFOGIntSetting SignedDigite
        {
            get
            {
                return (IFOGIntSetting)GetSetting(SIGNED_DIGITE_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public override void LoadContent()
        {
            AddSetting(new FOGCellSetting(TITLE_TABLE_SETTING_NAME));
            AddSetting(new FOGCellSetting(CELL_TABLE_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_TABLE_SETTING_NAME));
            AddSetting(new FOGIntSetting(SIGNED_DIGITE_SETTING_NAME));
        }

        /// <summary>
        /// Only the flag and the integer get defaults here: IsDrawTable is true and SignedDigite is
        /// 3. This class gives the two cell settings no defaults. Each block is skipped when its
        /// property returns null.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (IsDrawTable != null)
            {
                IsDrawTable.DefaultValue = true;
            }
            if (SignedDigite != null)
            {
                SignedDigite.DefaultValue = 3;
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new TableAreaSetting(SettingName);
        }
    }
}
