using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project.SpecificObjects.Parameters
{
    /// <summary>
    /// Offers the items of one parameter element in a combo box (by their ID, with an empty choice)
    /// and opens the parameter set editor at the chosen item from a button. The list follows the
    /// changes of the element's table.
    /// </summary>
    public class FogParameterSetComboboxStrategy : IDisposable
    {
        public Button EditorButton { get; set; }

        public FOGTableFieldControl ContentCombobox { get; set; }

        public IWin32Window OwnerWindow { get; set; }

        /// <summary>Null in the designer; then nothing is filled.</summary>
        public ICalveNia Project { get; set; }

        public string ParameterElementName { get; set; }

        public void Initialize()
        {
            if (Project == null || Project.Structure == null)
            {
                return;
            }
            IFogElement element = (IFogElement)Project.Structure[ParameterElementName];
            ContentCombobox.InitializeForElementWithNullValues(element);
            EditorButton.Click += OnEditorButtonClick;
        }

        private void OnEditorButtonClick(object sender, EventArgs e)
        {
            string selectedId = Convert.ToString(ContentCombobox.SelectedValue);
            Project.Structure.ParameterSetManager.Show(OwnerWindow, new FogItemEditorFilter
            {
                ElementName = ParameterElementName,
                Id = string.IsNullOrEmpty(selectedId) ? null : selectedId
            });
        }

        public void Dispose()
        {
            if (EditorButton != null)
            {
                EditorButton.Click -= OnEditorButtonClick;
            }
        }
    }
}
