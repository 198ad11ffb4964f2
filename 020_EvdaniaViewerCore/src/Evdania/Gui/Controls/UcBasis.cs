using System;
using System.Drawing;
using System.Windows.Forms;
using Evdania.HEManagerInterface;

namespace Evdania.Gui.Controls
{
    /// <summary>How a viewer window is shown.</summary>
    public enum eUcUse
    {
        /// <summary>In a window of its own, managed by the viewer.</summary>
        Standard,
        /// <summary>In a window of its own for a host that manages windows itself.</summary>
        OwnWindow,
        /// <summary>Used by the longitudinal section display; the window is refreshed in place.</summary>
        einsatzLDD
    }

    /// <summary>The window manager the viewer gives its own windows.</summary>
    public interface IUcManagerCore : IUcManager
    {
    }

    /// <summary>
    /// Base of the viewer's windows (curves, bars): a user control placed in a window of its own,
    /// with the manager that closes it and sets its caption.
    /// </summary>
    public class UcBasis : UserControl, IUcManager
    {
        /// <summary>How new windows are shown; ShowCurve and ShowTable switch it for hosts with their own manager.</summary>
        public static eUcUse ucUseStandard = eUcUse.Standard;

        /// <summary>The main window the viewer windows belong to.</summary>
        protected readonly IDockPageContainer mainForm;

        public UcBasis()
            : this(null)
        {
        }

        public UcBasis(IDockPageContainer container)
        {
            mainForm = container;
            UcUse = ucUseStandard;
        }

        public eUcUse UcUse { get; set; }

        /// <summary>Name of the database the window shows.</summary>
        public string database { get; set; }

        /// <summary>Shows the control's text as the caption of its window.</summary>
        public virtual void SetCaption()
        {
            Form host = ParentForm;
            if (host != null && host.Controls.Contains(this))
            {
                host.Text = Text;
            }
        }

        /// <summary>Closes the window the control is shown in.</summary>
        public void Close()
        {
            Form host = ParentForm;
            if (host != null && host.Controls.Contains(this))
            {
                host.Close();
            }
            else
            {
                Dispose();
            }
        }

        /// <summary>The manager of the window; null until the window is placed or a host sets one.</summary>
        public IUcManager UcManager { get; set; }

        /// <summary>Takes the manager the delegate hands out.</summary>
        public void SetCustomUcManager(GetUcManager ucManagerDelegate)
        {
            if (ucManagerDelegate != null)
            {
                UcManager = ucManagerDelegate();
            }
        }

        /// <summary>Shows the control in a window of its own, which becomes its manager unless a host gave one.</summary>
        public void PlaceUserControl()
        {
            var window = new UcWindow(this);
            if (UcManager == null)
            {
                UcManager = window;
            }
            window.Show(mainForm as IWin32Window);
        }

        /// <summary>The window a viewer control is shown in; it is the control's manager.</summary>
        private class UcWindow : Form, IUcManagerCore
        {
            private readonly UcBasis m_Control;

            public UcWindow(UcBasis control)
            {
                m_Control = control;
                Size = new Size(Math.Max(400, control.Width + 16), Math.Max(300, control.Height + 39));
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
                ShowInTaskbar = false;
                SetCaption();
            }

            public string database => m_Control.database;

            public void SetCaption()
            {
                Text = m_Control.Text;
            }
        }
    }
}
