/*
 * A modal dialog that edits a SelectEndPipesParameters object in place. The caller must assign
 * Parameters before showing it, because OnLoad and every wrapper property dereference it. OnLoad
 * copies the stored flags into the check box and radio buttons. OnFormClosed writes the choices
 * back only when the dialog closed with OK, so cancelling leaves the object exactly as it was
 * passed in.
 */
using System;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.Network {
    public partial class SelectEndPipesAndManholesDialog : StandardApplicationDialog {

        public SelectEndPipesAndManholesDialog() {
            InitializeComponent();
            DialogHelpCode = FogHelpCodes.None;
        }

        private void btnHelp_Click(object sender, EventArgs e) {
            ShowHelp();
        }

        #region Parameters

        public SelectEndPipesParameters Parameters { get; set; }

        private bool CanUsePipeSelection {
            get { return Parameters.CanUsePipeSelection; }
        }

        private bool UsePipeSelectionOnly {
            get { return Parameters.UsePipeSelectionOnly; }
            set { Parameters.UsePipeSelectionOnly = value; }
        }

        private bool SelectEndPipes {
            get { return Parameters.SelectEndPipes; }
            set { Parameters.SelectEndPipes = value; }
        }

        private bool SelectEndPipeManholes {
            get { return Parameters.SelectEndPipeManholes; }
            set { Parameters.SelectEndPipeManholes = value; }
        }
        
        #endregion

        #region Events

        protected override void OnLoad(EventArgs e) {

            base.OnLoad(e);
            
            // The check box is both enabled and ticked from CanUsePipeSelection, so a stored
            // UsePipeSelectionOnly value is not restored; the user starts with the selection
            // option on whenever it is allowed.
            chkUseSelectedPipes.Enabled = chkUseSelectedPipes.Checked = CanUsePipeSelection;

            // When both flags are false, all three buttons end up unchecked, overriding the
            // designer default. On OK, none of the branches below then matches and both flags stay
            // false.
            rbSelectManholesOnly.Checked = SelectEndPipeManholes && !SelectEndPipes;
            rbSelectPipesOnly.Checked = SelectEndPipes && !SelectEndPipeManholes;
            rbSelectPipesAndManholes.Checked = SelectEndPipes && SelectEndPipeManholes;

        }

        protected override void OnFormClosed(FormClosedEventArgs e) {

            base.OnFormClosed(e);

            // Cancel, Escape and the window close box all give a result other than OK, so none of
            // them write anything back.
            if (DialogResult == DialogResult.OK) {

                UsePipeSelectionOnly = chkUseSelectedPipes.Checked;

                // The radio buttons map back to the two flags. Manholes only gives (pipes false,
                // manholes true), pipes only gives (true, false) and both gives (true, true).
                if (rbSelectManholesOnly.Checked) {
                    SelectEndPipes = false;
                    SelectEndPipeManholes = true;
                } else if (rbSelectPipesOnly.Checked) {
                    SelectEndPipes = true;
                    SelectEndPipeManholes = false;
                } else if (rbSelectPipesAndManholes.Checked) {
                    SelectEndPipes = true;
                    SelectEndPipeManholes = true;
                }
                
            }

        }

        #endregion
        
    }
}
