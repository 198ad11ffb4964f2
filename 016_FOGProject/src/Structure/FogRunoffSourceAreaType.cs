/*
 * A plain settable record describing one kind of runoff source area: its catchment type code,
 * element, flags and name.
 */
using FOG.Interfaces;

namespace FOG.Project.Structure
{
  public class FogRunoffSourceAreaType : IFogRunoffSourceAreaType
  {
    public int CatchmentType { get; set; }
    public IFogElement Element { get; set; }
    public bool IsCatchment { get; set; }
    public bool IsSite { get; set; }
    public string Name { get; set; }
    public bool EditItemAfterCreation { get; set; }
  }
}
