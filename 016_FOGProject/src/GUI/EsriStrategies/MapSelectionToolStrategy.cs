/*
 * Connects a tool control, the selection tool proxy and listeners. After Initialize, a switch on
 * the control either ends any current tool and raises ToolActivationRequested, or clears the tool,
 * resets the control and raises ToolDeactivated. When the selection tool reports a geometry,
 * OnMapSelected splits its key and raises SelectionInMap. Errors on these paths are shown through
 * Context instead of being thrown. Context and ToolButton must be set before Initialize, and
 * Dispose unhooks from the control and disposes it.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.GUI.EsriStrategies
{
    public class MapSelectionToolStrategy : IFogMapSelectionToolReceiver, IDisposable
    {
        #region Properties

        /// <summary>
        /// Created by Initialize; null before that and after Dispose.
        /// </summary>
        public MapSelectionToolProxy SelectionTool { get; private set; }
        public EsriToolAssociatedControl ToolButton { get; set; }
        public ApplicationContext Context { get; set; }

        #endregion
        #region Initialization

        public void Initialize()
        {
            if( Context == null )
            {
                throw new InvalidOperationException( "Context is null" );
            }
            if( ToolButton == null )
            {
                throw new InvalidOperationException( "ToolButton is null" );
            }
            SelectionTool = new MapSelectionToolProxy {  Context = this.Context };
            // Subscribes before the control's own Initialize, so the strategy is listening as soon
            // as the control starts raising ToolSwitched.
            ToolButton.ToolSwitched += OnToolControlStateSwitched;
            ToolButton.Initialize();
        }
        private void OnToolControlStateSwitched( object sender, EventArgs routedEventArgs )
        {
            // A checkbox answers with its checked state; a menu item always asks for activation.
            if( ToolButton.ShouldToolBeActive )
            {
                ActivateTool();
            }
            else
            {
                DeactivateTool();
            }
        }

        #endregion

        #region Tool state control

        public void ActivateTool()
        {
            try
            {
                // Any current tool must agree to deactivate first. If it refuses, the exception
                // skips activation and is shown as an error.
                SelectionTool.ForceDeactivateCurrentTool();
                OnToolActivationRequested();
            }
            catch( Exception ex )
            {
                // Because errors are only shown, a failed activation leaves a checkbox checked
                // even though no selection tool started.
                Context.ShowErrorMessage( ex.ToString() );
            }
        }

        public event EventHandler ToolActivationRequested;
        private void OnToolActivationRequested()
        {
            var handler = ToolActivationRequested;
            if( handler != null )
            {
                handler( this, EventArgs.Empty );
            }
            else
            {
                // With no listener, falls back to two empty key components, which join into the
                // key "." and split back into two empty strings. With a listener attached, this
                // method activates nothing itself.
                ActivateSelectionTool( string.Empty, string.Empty );
            }
        }

        public void ActivateSelectionTool( params string[] keyComponents )
        {
            // Passes this object as the receiver, so map selections come back through
            // OnMapSelected. An empty argument list makes the proxy throw
            // ArgumentOutOfRangeException.
            SelectionTool.ActivateSelectionTool( this, keyComponents );
        }

        private void DeactivateTool()
        {
            // Clears the current tool without asking it, whichever tool it is, and then resets the
            // control.
            SelectionTool.DeactivateTool();
            OnDeactiveTool();
        }

        /// <summary>
        /// Public so code that ends the tool elsewhere can bring the control back in line; for a
        /// checkbox this unchecks it without raising ToolSwitched again. ToolDeactivated is raised
        /// only after the control is reset.
        /// </summary>
        public void OnDeactiveTool()
        {
            try
            {
                ToolButton.SynchronizeWithDeactivated();
                OnToolDeactivated();
            }
            catch( Exception ex )
            {
                Context.ShowErrorMessage( ex.ToString() );
            }
        }

        public event EventHandler ToolDeactivated;

        private void OnToolDeactivated()
        {
            var handler = ToolDeactivated;
            if( handler != null )
            {
                handler( this, EventArgs.Empty );
            }
        }

        #endregion //Tool state control that can be invoked by User or Runtime

        #region Handling selection in maps

        public void OnMapSelected( IGeometry selection, string key )
        {
            try
            {
                if( key == null )
                    throw new ArgumentNullException( "key" );
                // A key "A.B" arrives as Keys ["A", "B"]. A null key is reported to the user
                // rather than thrown.
                OnSelectionInMap( new SelectedEventArgs { Selection = selection, Keys = key.Split( '.' ) } );
            }
            catch( Exception ex )
            {
                Context.ShowErrorMessage( ex.ToString() );
            }
        }

        public event EventHandler<SelectedEventArgs> SelectionInMap;
        private void OnSelectionInMap( SelectedEventArgs e )
        {
            var handler = SelectionInMap;
            if( handler != null )
            {
                handler( this, e );
            }
        }

        #endregion

        #region Dispose

        ~MapSelectionToolStrategy()
        {
            Dispose( false );
        }

        public void Dispose()
        {
            Dispose( true );
        }
        /// <summary>
        /// Releasing the tool and the control happens only on explicit Dispose; the finalizer path
        /// only drops references. Exceptions are swallowed so disposal does not throw.
        /// </summary>
        private void Dispose( bool disposing )
        {
            try
            {
                if( disposing )
                {
                    GC.SuppressFinalize( this );
                    // Clears the selection tool only if it is the current one, leaving other tools
                    // untouched.
                    SelectionTool.DeactivateSelectionToolIfCurrent();
                    ToolButton.ToolSwitched -= OnToolControlStateSwitched;
                    // The strategy disposes the control it was given, which unhooks that control
                    // from its button.
                    ToolButton.Dispose();
                }
                Context = null;
                ToolButton = null;
                SelectionTool = null;
            }
            catch( Exception )
            {
                //ignored
            }
        }

        #endregion

        #region Core implementatoin

        /// <summary>
        /// Returns the face id field value from the first row of a search on the element's feature
        /// class with a spatial filter built from the selection, or null when the search finds no
        /// row. Which row comes first depends on the cursor's order.
        /// </summary>
        public string GetFirstIdInSelection( IGeometry selection, IFogElement elementToFind )
        {
            GeometryUtils.Project( selection, elementToFind.ESRIFeatureClass );
            IQueryFilter queryFilter = GdbUtils.CreateSpatialFilter( selection, elementToFind.ESRIFeatureClass );
            using( var cursor = FOGCursor.MakeSearchCursor( elementToFind.ESRIFeatureClass, queryFilter ) )
            {
                var firstRow = cursor.Rows.FirstOrDefault();
                // The element's Fields must implement IDbSetFields, or the cast throws.
                if( firstRow != null )
                    return elementToFind.GetRowValue<string>( firstRow, ( (IDbSetFields)elementToFind.Fields ).FaceIDFieldName );
            }
            return null;
        }

        #endregion
       
    }

    /// <summary>
    /// Carries the selected geometry and its key split on dots, as built in OnMapSelected.
    /// </summary>
    public class SelectedEventArgs : EventArgs
    {
        public IGeometry Selection { get; set; }
        public string[] Keys { get; set; }
    }
}
