using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FOG.Project.Catchment.Construction.Merge
{
    /// <summary>
    /// Lets the user choose which of the areas to merge is kept (its ID and attributes survive the
    /// merge); the chosen area is flashed on the map.
    /// </summary>
    public class MergeFeaturesDialog : Form
    {
        private readonly ListBox m_componentList;
        private readonly Button m_okButton;
        private readonly Button m_cancelButton;

        public MergeFeaturesDialog(IEnumerable<FogAreaMergeComponentItem> mergeComponents)
        {
            Text = "Merge areas";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 260);

            var label = new Label { Text = "Area to keep:", Left = 10, Top = 10, Width = 300 };
            m_componentList = new ListBox { Left = 10, Top = 30, Width = 300, Height = 180, DisplayMember = "Text" };
            m_okButton = new Button { Text = "OK", Left = 150, Top = 222, Width = 75, DialogResult = DialogResult.OK };
            m_cancelButton = new Button { Text = "Cancel", Left = 235, Top = 222, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, m_componentList, m_okButton, m_cancelButton });
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;

            foreach (var component in mergeComponents)
            {
                m_componentList.Items.Add(new ComponentEntry(component));
            }
            m_componentList.SelectedIndexChanged += OnSelectedComponentChanged;
            if (m_componentList.Items.Count > 0)
            {
                m_componentList.SelectedIndex = 0;
            }
            m_okButton.Enabled = m_componentList.SelectedItem != null;
        }

        /// <summary>
        /// Called with the name of the area chosen in the list.
        /// </summary>
        public FlashFeatureFunc Flasher { get; set; }

        public FogAreaMergeComponentItem SelectedComponent
        {
            get
            {
                var entry = m_componentList.SelectedItem as ComponentEntry;
                return entry != null ? entry.Component : null;
            }
        }

        private void OnSelectedComponentChanged(object sender, EventArgs e)
        {
            m_okButton.Enabled = m_componentList.SelectedItem != null;
            var component = SelectedComponent;
            if (component != null && Flasher != null)
            {
                Flasher(component.Name);
            }
        }

        private sealed class ComponentEntry
        {
            public ComponentEntry(FogAreaMergeComponentItem component)
            {
                Component = component;
            }

            public FogAreaMergeComponentItem Component { get; private set; }

            public string Text
            {
                get
                {
                    string typeName = Component.AreaType != null ? Component.AreaType.ToString() : null;
                    return string.IsNullOrEmpty(typeName) ? Component.ID : string.Format("{0} ({1})", Component.ID, typeName);
                }
            }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
