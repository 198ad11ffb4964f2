/*
 * A dialog with a caption and an image that starts for a project, takes a current value and raises
 * DialogClosed.
 */
using System;
using System.Drawing;

namespace FOG.Interfaces
{
  public interface IParameterDialog
  {
    string Caption { get; }

    Bitmap Image {get;}

    void Start(ICalveNia project);

    object CurrentValue { set; }

    event EventHandler DialogClosed;
  }
}
