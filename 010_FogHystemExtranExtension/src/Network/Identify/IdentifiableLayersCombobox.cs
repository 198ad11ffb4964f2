using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;

namespace Fog.HystemExtran.Extension.Network.Identify
{
    /// <summary>
    /// Помощь FOG-редактору сетей.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Identify.IdentifiableLayersCombobox")]
    [Guid("7c25de79-d95e-4e39-aea6-aa1043015a00")]
    public sealed class IdentifiableLayersCombobox : Fog.Extension.Network.Identify.IdentifiableLayersCombobox
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public IdentifiableLayersCombobox()
        {
            // CommandName is the ProgId with dots replaced by underscores. Keep both in step when
            // renaming.
            CommandName = "Fog_HystemExtran_Extension_Network_Identify_IdentifiableLayersCombobox";
        }

        protected override ICommandItem OnControlSelectToolToActivate
        {
            get
            {
                // Для того чтобы можно было выбрать идентифицируемый слой и сразу же дать инфу
                // про объект, предельно простая исключительно в рамках системы комаанд
                // назначенная ссылка.
                return Context.GetCommandItem(typeof(ObjectInfoTool).GUID.ToString("B")); 
            }
        }
    }
}
