/*
 * Starts the WPF updater only once an ArcGIS runtime and license are bound, and releases them at
 * exit. OnStartup first hooks an assembly resolver that retries failed loads of ESRI assemblies at
 * a newer version, then uses ArcObjectsInitializer to bind the runtime and license. If that fails,
 * the error is shown and the application shuts down before base startup runs. OnExit frees the
 * licenses and unhooks the resolver. The message-box helpers report errors and information,
 * including exceptions that reach the UI dispatcher.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Diagnostics;
using FOG.Project.ProjectManagement.Update;
using Version = System.Version;

namespace ProjectUpdater
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Created in InitializeArcObjects and freed in OnExit; stays null if its constructor never
        /// completed.
        /// </summary>
        private ArcObjectsInitializer m_aoInitializer;

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // Hooked before InitializeArcObjects runs, so any ESRI assembly load that binding
                // triggers already goes through the version redirect.
                AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
                // On failure InitializeArcObjects has already shown the error and called Shutdown,
                // so base startup is skipped.
                if (!InitializeArcObjects())
                    return;
                base.OnStartup(e);
            }
            catch (Exception ex)
            {
                // Ends the process at once with the exception text; OnExit and finally blocks do
                // not run.
                Environment.FailFast(ex.ToString());
            }
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                var name = new AssemblyName(args.Name);
                if (IsArcGis100Assembly(name))
                {
                    name.Version = new Version(10, 1, 0, 0);
                    var gis100Assembly = Assembly.Load(name);
                    return gis100Assembly;
                }
                if (IsArcGis101Assembly(name))
                {
                    name.Version = new Version(10, 2, 0, 0);
                    var gis101Assembly = Assembly.Load(name);
                    return gis101Assembly;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            return null;
        }

        /// <summary>
        /// The prefix test is case-insensitive through ToUpper. Only major 10 with minor 0 matches;
        /// build and revision are ignored.
        /// </summary>
        private static bool IsArcGis100Assembly(AssemblyName assemblyName)
        {
            return assemblyName.Name.ToUpper().StartsWith("ESRI") 
                && assemblyName.Version.Major == 10 
                && assemblyName.Version.Minor == 0;
        }

        /// <summary>
        /// Same test as IsArcGis100Assembly, but for minor version 1.
        /// </summary>
        private static bool IsArcGis101Assembly(AssemblyName assemblyName)
        {
            return assemblyName.Name.ToUpper().StartsWith("ESRI")
                   && assemblyName.Version.Major == 10
                   && assemblyName.Version.Minor == 1;
        }


        /// <summary>
        /// Both catch branches behave the same way: they show the message, request Shutdown and
        /// return false, which tells OnStartup to stop.
        /// </summary>
        private bool InitializeArcObjects()
        {
            try
            {
                m_aoInitializer = new ArcObjectsInitializer();
                m_aoInitializer.InitializeAvailableArcGisLicense();
            }
            catch (ArcObjectsInitializationExcepion anEx)
            {
                ShowCriticalException(anEx);
                Shutdown();
                return false;
            }
            catch (Exception anEx)
            {
                ShowCriticalException(anEx);
                Shutdown();
                return false;
            }
            return true;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                // Null when the initializer's constructor threw, so there is nothing to free.
                if (m_aoInitializer != null)
                    m_aoInitializer.FreeAllLicenses();
                AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
                base.OnExit(e);
            }
            catch (Exception ex)
            {
                Environment.FailFast(ex.ToString());
            }
        }

        /// <summary>
        /// Shows exceptions raised on the UI thread and marks them handled, so the application
        /// keeps running. If showing the message fails too, that second exception is only traced.
        /// </summary>
        private void Application_DispatcherUnhandledException(
            object sender,
            System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                ShowCriticalException(e.Exception);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            e.Handled = true;
        }

        /// <summary>
        /// When a main window exists, the box is owned by it and is modal to it. Earlier, for
        /// example while startup is still binding ArcGIS, the box has no owner.
        /// </summary>
        public void ShowCriticalException(Exception ex)
        {
            if (MainWindow != null)
            {
                MessageBox.Show(MainWindow, ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand,
                                MessageBoxResult.OK);
            }
            else
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand,
                                MessageBoxResult.OK);
            }
        }

        public void ShowWarningException(Exception ex)
        {
            MessageBox.Show(
                MainWindow, ex.Message, "Warning", 
                MessageBoxButton.OK, MessageBoxImage.Hand,
                MessageBoxResult.OK);
        }


        /// <summary>
        /// MainDialog uses this to report an update that produced no log entries.
        /// </summary>
        public void ShowInfoMessage(string message)
        {
            MessageBox.Show(
                MainWindow, message, "Info",
                MessageBoxButton.OK, MessageBoxImage.Asterisk,
                MessageBoxResult.OK);
        }
    }
}
