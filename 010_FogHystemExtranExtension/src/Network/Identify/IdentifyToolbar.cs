/*
 * Builds this extension's identify toolbar. The constructor adds the items in display order, and
 * the overrides supply a localized caption and a fixed internal name.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;
using FOG.Project;
using Fog.HystemExtran.Extension.Base;
using Fog.HystemExtran.Extension.Help;
using Fog.HystemExtran.Extension.Network.Design;
using Fog.HystemExtran.Extension.Properties;

namespace Fog.HystemExtran.Extension.Network.Identify
{
    /// <summary>
    /// Summary description for IdentifyToolbar.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Identify.IdentifyToolbar")]
    [Guid("029bc145-7663-468d-8a3a-7c79111bb4b3")]
    public sealed class IdentifyToolbar : FogApplicationToolbar
    {
        public IdentifyToolbar()
		{
            // The layer combobox comes first because choosing a layer in it activates the object
            // info tool added next.
            AddItem(typeof(IdentifiableLayersCombobox));
            AddItem(typeof(ObjectInfoTool));
            AddItem(typeof(CrossingSectionViewerTool));
            // Each BeginGroup call marks a group boundary between the items added before it and
            // the items added after it.
            this.BeginGroup();
            
            AddItem(typeof(GroupEditingCommand));
            this.BeginGroup();

            AddItem(typeof(InfoGroupEditHelpCommand));
        }

        public override string Caption
        {
            get
            {
                // The localized resource text is passed through MakeFullToolbarCaption rather than
                // shown as is.
                return MakeFullToolbarCaption(Resources.IDENTIFY_TOOLBAR);
            }
        }

        public override string Name
        {
            get
            {
                // The internal name is a fixed literal and is not localized, unlike the caption.
                return "IdentifyToolbar";
            }
        }


    }
}
