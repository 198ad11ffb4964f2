/*
 * WPF window that shows a LogReport. Setting LogReport also makes it the DataContext, so the XAML
 * bindings follow the assigned report.
 */
using System.Threading;
using System.Windows;
using FOG.Common;

namespace FOG.Project.ProjectManagement.Update.Gui
{
    /// <summary>
    /// Interaction logic for ResultsDialog.xaml
    /// </summary>
    public partial class ResultsDialog : Window
    {
        private LogReport m_logReport;

        public ResultsDialog()
        {
            // The UI culture is set before InitializeComponent so that resources loaded by the
            // XAML use it; the setting applies to the whole current thread.
            Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
            InitializeComponent();
        }

        public LogReport LogReport
        {
            get
            {
                return m_logReport;
            }
            set
            {
                m_logReport = value;
                DataContext = value;
            }
        }
    }
}
