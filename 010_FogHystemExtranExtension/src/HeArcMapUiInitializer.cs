/*
 * UI initializer that adds this extension's About and help-contents commands to the help menus
 * unless they already exist.
 */
using Fog.Extension;
using Fog.HystemExtran.Extension.Base;
using Fog.HystemExtran.Extension.Help;

namespace Fog.HystemExtran.Extension
{
  class HeArcMapUiInitializer: FogArcMapUiInitializer
  {
    protected override void UpdateUi()
    {
      AddCommandToHelpMenuesIfNotExisted(typeof(AboutCommand));
      AddCommandToHelpMenuesIfNotExisted(typeof(HelpContentCommand));
    }
  }
}
