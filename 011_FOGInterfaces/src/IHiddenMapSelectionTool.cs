/*
 * Holds a string key together with a map selection, a map selection tool and a selection receiver,
 * all of them replaceable.
 */
namespace FOG.Interfaces
{
  public interface IHiddenMapSelectionTool 
  {
    string Key { get; set; }

    IFogMapSelection MapSelection { get; set; }

    IFOGMapSelectionTool SelectionTool { get; set; }

    IFogMapSelectionToolReceiver SelectionReceiver { get; set; }
  }
}
