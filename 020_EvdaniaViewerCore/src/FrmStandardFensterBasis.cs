/*
 * Remembers each window's desktop position in the shared viewer settings, matched by title text.
 * Loading moves the form to a stored, validated position; closing in the normal state saves the
 * current position, adding an entry if none matches.
 */
using System;
using System.Windows.Forms;


namespace Evdania.Viewer.Core
{
	/// <summary>
	/// Basisklasse für alle Fensterformulare des Viewers.
	/// </summary>
	public partial class FrmStandardFensterBasis : Form
	{
		public FrmStandardFensterBasis()
		{
			InitializeComponent();

			if (ViewerManager.Manager != null && ViewerManager.Manager.Icon != null)
			{
				Icon = ViewerManager.Manager.Icon;
			}
		}

		private void FrmFensterBasis_Load(object sender, EventArgs e)
		{
			if (DesignMode)
			{
				return;
			}

      EinstellungenFenster setting = ViewerManager.Settings.Fenster.Find(delegate(EinstellungenFenster f)
      {
        // Two windows with the same title share one entry.
        return f.Title == Text;
      });
			if (setting != null && Gui.Controls.HelperClassGeneral.IsCoordinateValid(setting.X, setting.Y))
			{
				SetDesktopLocation(setting.X, setting.Y);
			}
		}

		private void FrmFensterBasis_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only the normal state is saved, so a minimized or maximized position never replaces
			// the last stored one.
			if (WindowState != FormWindowState.Normal)
			{
				return;
			}

      EinstellungenFenster setting = ViewerManager.Settings.Fenster.Find(delegate(EinstellungenFenster f)
      {
        return f.Title == Text;
      });
			if (setting == null)
			{
				setting = new EinstellungenFenster();
        setting.Title = Text;
				ViewerManager.Settings.Fenster.Add(setting);
			}
			setting.X = DesktopLocation.X;
			setting.Y = DesktopLocation.Y;
		}
	}
}
