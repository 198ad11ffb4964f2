/*
 * Builds the network toolbar by registering menu, tool and command types in a fixed sequence
 * broken up by BeginGroup calls, and gives the toolbar a resource-based caption and a fixed name.
 */
using Fog.HystemExtran.Extension.Base;
using Fog.HystemExtran.Extension.Network.AssignValues;
using Fog.HystemExtran.Extension.Network.Design;
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network
{
    [Guid("650cce72-ad09-471d-841b-42e9e1838576")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.NetworkToolbar")]
    public sealed class NetworkToolbar : FogApplicationToolbar
    {
        #region Constructor

        public NetworkToolbar()
            : base()
        {
            // Items are registered by type, and the order of these calls is the sequence the
            // toolbar is given.
            AddItem(typeof(NetworkMenue));
            // Qualified with the Design namespace, so it refers to this extension's
            // NewManholesTool class.
            AddItem(typeof(Design.NewManholesTool));
            AddItem(typeof(NewManholesAtDistanceTool));
            AddItem(typeof(SplitPipeByNewManholeTool));
            AddItem(typeof(NewPipeNetworkTool));
            BeginGroup();
            AddItem(typeof(DeletePipeNetworkCommand));
            BeginGroup();
            AddItem(typeof(SplitAndPasteTool));
            AddItem(typeof(MoveFeaturesTool));
            AddItem(typeof(AssignMenue));
            BeginGroup();
            AddItem(typeof(ArbitraryInfoItemTool));
            BeginGroup();
        }

        #endregion

        #region Public Properties

        public override string Caption
        {
            // The localized resource text is passed through the base MakeFullToolbarCaption before
            // it is shown.
            get { return MakeFullToolbarCaption(Properties.Resources.NETWORK_TOOLBAR); }
        }

        public override string Name
        {
            // A fixed identifier that stays the same whatever the caption's language.
            get { return "NetworkToolbar"; }
        }

        #endregion
    }
}
