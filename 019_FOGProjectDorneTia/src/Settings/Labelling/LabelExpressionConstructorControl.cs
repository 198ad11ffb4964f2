/*
 * Lets the user assemble a labelling expression piece by piece. Subclasses supply, through
 * CollectGenerators, the entry generators shown in a list. Selecting one activates it and
 * deactivates the rest, which enables only its input control, such as the free-text box or the
 * field list. Insert, space, line-break and double-click actions append a subexpression to
 * LabelingExpression, redraw the read-only text box and re-evaluate the clear and remove-last
 * buttons. LabelingExpression must be set before InitializeBaseControls, because that method
 * already renders it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// A base class for control that allows construction of 
    /// labeling expressions for single layers / annotation groups
    /// </summary>
    public partial class LabelExpressionConstructorControl : UserControl
    {
        #region Special EntryGenerators

        /// <summary>
        /// Returns null, so nothing is inserted, when the free-text box is empty.
        /// </summary>
        public sealed class FreeTextEntryGenerator : ControlBasedEntryGenerator
        {
            public FreeTextEntryGenerator(string caption, LabelExpressionConstructorControl parent)
                : base(caption, parent.txtFreeText) { }

            public override ILabelExpression MakeExpression()
            {
                if (String.IsNullOrEmpty(Control.Text))
                    return null;
                return new TextLabelExpression(Control.Text);
            }
        }

        public sealed class AttributeFieldEntryGenerator : ControlBasedEntryGenerator
        {
            public AttributeFieldEntryGenerator(string caption, LabelExpressionConstructorControl parent)
                : base(caption, parent.lstFields) { }

            /// <summary>
            /// Builds a field entry from the selected field's name and alias; returns null when no
            /// field is selected.
            /// </summary>
            public override ILabelExpression MakeExpression()
            {
                FieldDescription fd = ((ListBox)Control).SelectedItem as FieldDescription;
                if (fd == null)
                    return null;

                return new FieldLabelExpression(fd.Name, fd.Alias);
            }
        }

        /// <summary>
        /// Row of the field list, shown by its Alias.
        /// </summary>
        private sealed class FieldDescription
        {
            public string Name { get; set; }
            public string Alias { get; set; }
            public esriFieldType FieldType { get; set; }
        }

        #endregion
       

        public LabelExpressionConstructorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here. Generators are bound first so the selection handler can activate the
        /// selected one. Next the expression is rendered and the buttons are set, and the field
        /// list is filled last. A null field collection leaves the field list unbound, so the
        /// attribute entry has nothing to select.
        /// </summary>
        protected void InitializeBaseControls(ILayerFields targetLayerFields)
        {
            lstContentEntries.DataSource = CollectGenerators();
            lstContentEntries.DisplayMember = "Caption";
            ContentEntriesSelectedIndexChanged(lstContentEntries, EventArgs.Empty); //Initiate binding between generators and free text fields

            ShowExpressionInTextBox();

            CheckButtonsEnabled();

            if (targetLayerFields != null)
            {
                List<FieldDescription> lstFD = new List<FieldDescription>();
                for (int i = 0; i < targetLayerFields.FieldCount; i++)
                {
                    IField currField = targetLayerFields.get_Field(i);

                    // Geometry, blob and raster fields are left out of the selectable list.
                    if (currField.Type != esriFieldType.esriFieldTypeGeometry 
                        && currField.Type != esriFieldType.esriFieldTypeBlob 
                        && currField.Type != esriFieldType.esriFieldTypeRaster)
                    {
                        lstFD.Add(new FieldDescription { Name = currField.Name, Alias = currField.AliasName, FieldType = currField.Type });
                    }
                }
                lstFields.DataSource = lstFD;
                lstFields.DisplayMember = "Alias";
            }
        }


        public ILabelExpression LabelingExpression { get; set; }
       
        /// <summary>
        /// The base control offers no entries; subclasses return the generators for their list.
        /// </summary>
        protected virtual IList<ILabellingEntryGenerator> CollectGenerators()
        {
            return new List<ILabellingEntryGenerator>();
        }

        #region Helper Methods

        /// <summary>
        /// Requires a non-null LabelingExpression; appends the expression, redraws the text and
        /// refreshes the buttons.
        /// </summary>
        protected void AddExpression(ILabelExpression expression)
        {
            LabelingExpression.AppendExpression(expression);
            ShowExpressionInTextBox();
            CheckButtonsEnabled();
        }

        /// <summary>
        /// Rebuilds the whole text box from the expression's string form on every change.
        /// </summary>
        protected void ShowExpressionInTextBox()
        {
            txtExpression.Clear();
            txtExpression.SelectionAlignment = HorizontalAlignment.Center;
            txtExpression.Text = LabelingExpression.ToString();
        }

        protected ILabellingEntryGenerator SelectedGenerator
        {
            get { return lstContentEntries.SelectedItem as ILabellingEntryGenerator; }
        }

        protected IEnumerable<ILabellingEntryGenerator> AllGenerators
        {
            // The cast relies on the list's data source being the generator list set in
            // InitializeBaseControls.
            get { return (IEnumerable<ILabellingEntryGenerator>)lstContentEntries.DataSource; }
        }

        #endregion

        #region Control Handling

        private void InsertEntryClick(object sender, EventArgs e)
        {
            InsertEntryFromCurrentGenerator();
        }

        /// <summary>
        /// Returns silently when no generator is selected or it produces no expression, as with an
        /// empty free-text box.
        /// </summary>
        private void InsertEntryFromCurrentGenerator()
        {
            ILabellingEntryGenerator generator = SelectedGenerator;

            if (generator == null)
            { return; }

            ILabelExpression expression = generator.MakeExpression();

            if (expression == null)
            { return; }

            AddExpression(expression);
        }

        private void InsertSpaceClick(object sender, EventArgs e)
        {
            AddExpression(new TextLabelExpression(" "));
        }

        private void InsertLineBreakClick(object sender, EventArgs e)
        {
            AddExpression(new LineBreakLabelExpression());
        }

        private void ContentEntriesMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // IndexFromPoint gives -1 for clicks outside any item; only generators flagged
            // IsImmutableValue insert on double-click, and the others need the insert button.
            if (lstContentEntries.IndexFromPoint(e.Location) > -1 &&
                SelectedGenerator != null && SelectedGenerator.IsImmutableValue)
            {
                InsertEntryFromCurrentGenerator();
            }
        }

        private void FieldsMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The field list is enabled only while a generator bound to it is active, so this
            // insertion goes through that selected generator.
            if (lstFields.Enabled)
            {
                if (lstFields.IndexFromPoint(e.Location) > -1)
                {
                    //double click fields directly adds text field without prior confirmation
                    InsertEntryFromCurrentGenerator();      
                }
            }
        }


        /// <summary>
        /// Runs when the data source is assigned and is also called explicitly during
        /// initialization; every generator except the selected one is deactivated.
        /// </summary>
        private void ContentEntriesSelectedIndexChanged(object sender, EventArgs e)
        {
            ILabellingEntryGenerator selectedGenerator = SelectedGenerator;

            //disable unselected
            var otherGenerators = from generator in AllGenerators
                                  where generator != selectedGenerator
                                  select generator;

            foreach (var generator in otherGenerators)
            {
                generator.Deactivate();
            }

            //enable selected
            if (selectedGenerator != null)
            {
                selectedGenerator.Activate();
            }
        }


        private void ClearClick(object sender, EventArgs e)
        {
            LabelingExpression.ClearAll();
            ShowExpressionInTextBox();
            CheckButtonsEnabled();
        }

        private void btnRemoveLast_Click(object sender, EventArgs e)
        {
            LabelingExpression.RemoveLastExpression();
            ShowExpressionInTextBox();
            CheckButtonsEnabled();
        }

        #endregion

        /// <summary>
        /// Both buttons are enabled only while the expression holds at least one subexpression.
        /// </summary>
        protected void CheckButtonsEnabled()
        {
            btnClear.Enabled = btnRemoveLast.Enabled = LabelingExpression.ContainsSubexpressions;
        }
    }
}
