/*
 * Lists result reports, each with a name, a caption and Execute, and selects the subset of reports
 * to make.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  public interface IFOGResultReport
  {
    string Name { get;}
    string Caption { get;}
    void Execute();
  }
  public interface IFOGResultReportsManager
  {
    IList<IFOGResultReport> Reports { get; }
    IList<IFOGResultReport> SelectReportsToMake();
  }

}
