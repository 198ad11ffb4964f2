/*
 * Contract for the viewer's main window. It combines dock-page hosting and the HEManagerInterface
 * main-form contract with access to the net view, the current database, status labels and display
 * checkboxes.
 */
using Evdania.Gui.Controls;
using System.Windows.Forms;
using Northwoods.Go;

namespace Evdania.Viewer.Core
{
    public interface IFrmViewerMain : IDockPageContainer, HEManagerInterface.IFrmMain
    {
        /// <summary>
        /// Settable so callers can switch the window's mouse cursor.
        /// </summary>
        Cursor Cursor { get; set; }

        void SetLastFiles(System.Collections.Specialized.StringCollection lastFiles);

        void Activate();
        void SetProduktSelected(string produktname);

        ShowMessdatenFormatDlgHandler ShowMessdatenFormatDlg { get; }
        bool IsGLmitKonstanten { get; }
        NetzansichtView Netzansicht { get; }
        void Toggle0KoordsIgnoreChecked(bool isChecked);
        void SetzeAktuelleDatenbank(DatenbankManager db);
        bool IsZoomToolOn { get; }
        void SetLabelAnzahlText(string text);
        void SetInfoText(string text);

        /// <summary>
        /// Checkboxes are exposed directly so callers can read or change the toggles for node
        /// names, edge names, zero coordinates, EEL and the background image.
        /// </summary>
        CheckBox CboxShowKnotennamen { get; }
        CheckBox CboxShowKantennamen { get; }
        CheckBox Cbox0KoordIgnore { get; }
        CheckBox CboxEEL { get; }
        CheckBox CboxHintergrundbild { get; }

        void UpdateLabelFehlerStatus();
    }
}
