/*
 * Abstract base for parameter dialogs: subclasses set Caption and Image, read the CurrentValue
 * assigned by the caller, implement Start, and call OnDialogClosed to raise DialogClosed when they
 * finish.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project
{
  public abstract class FOGBaseParameterDialog : IParameterDialog
  {
    #region IParameterDialog Members

    public String Caption
    {
      get;
      protected set;
    }

    public Bitmap Image
    {
      get;
      protected set;
    }

    public object CurrentValue
    {
      protected get;
      set;
    }

    public abstract void Start(ICalveNia project);

    public event EventHandler DialogClosed;

    protected void OnDialogClosed()
    {
      if (DialogClosed != null)
        DialogClosed(this, System.EventArgs.Empty);
    }
    #endregion
  }
}
