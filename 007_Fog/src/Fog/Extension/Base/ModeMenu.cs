/*
 * Declares a COM-visible menu whose caption comes from a resource string and whose internal name
 * is fixed. Its items are three commands referenced by ProgID string, added in the constructor in
 * network, catchment and computation order. GUID and PROG_ID are public constants, so the
 * attributes and other code share one value.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(PROG_ID)]
    [ComVisible(true)]
    public sealed class ModeMenu : Fog.Extension.Impl.FogMenu
    {
        public const string GUID = "0aba3f10-21bb-4bba-b5c1-b08601768125";
        public const string PROG_ID = "FOG.Extension.Base.ModeMenu";

        #region Constructors

        public ModeMenu()
            : base()
        {            
            AddItem("FOG.Extension.Base.NetworkCommand");
            AddItem("FOG.Extension.Base.CatchmentCommand");
            AddItem("FOG.Extension.Base.ComputationCommand");
        }
        
        #endregion Constructors

        #region Public Properties

        public override string Caption
        {
            get
            {
                return Resources.MODE_MENU;
            }
        }

        public override string Name
        {
            get
            {
                return "menu_ModeSelect";
            }
        }

        #endregion Public Properties
    }
}
