/*
 * Fills a WinForms combo box with the import modes and tracks the chosen one in SelectedMode.
 * Initialize must run before use: it switches the box to owner drawing, wires the selection,
 * drop-down and draw handlers, and adds one wrapper per distinct enum value. It then preselects
 * insert-or-update, which sets SelectedMode through the selection handler. The draw handler
 * renders each wrapper's name and shows its tooltip text beside the focused item while the list is
 * open.
 */
namespace FOG.Project.DataTransfer.Wizard {
	using System;
	using System.Linq;

	using FOG.Interfaces;

	using WinFormsCheckedListBox = System.Windows.Forms.CheckedListBox;
	using WinFormsComboBox = System.Windows.Forms.ComboBox;
	using WinFormsToolTip = System.Windows.Forms.ToolTip;
	using WinFormsDrawItemEventArgs = System.Windows.Forms.DrawItemEventArgs;
	using WinFormsDrawItemState = System.Windows.Forms.DrawItemState;
	using WinFormsDrawMode = System.Windows.Forms.DrawMode;

	using FOG.Common.Properties;
	using System.Windows.Forms;

	public class ImportModeComboboxStrategy {
		/// <summary>
		/// Items are wrappers so the box shows the localized Name through ToString while still
		/// carrying the enum value.
		/// </summary>
		private class ImportModeWrapper {
			public string Name { get; set; }
			public ImportDataTransferMode Mode { get; set; }
			public string ToolTipText { get; set; }

			public override string ToString() {
				return Name;
			}
		}
		public ImportModeComboboxStrategy(WinFormsComboBox comboBox, WinFormsToolTip tooltip) {
			ImportModeCombo = comboBox;
			ImportModeTooltip = tooltip;
		}

		public ImportDataTransferMode SelectedMode { get; private set; }

		private WinFormsComboBox ImportModeCombo { get; set; }
		private WinFormsToolTip ImportModeTooltip { get; set; }

		/// <summary>
		/// Calling this a second time would attach the handlers again and add every mode again.
		/// </summary>
		public void Initialize() {
			ImportModeCombo.DrawMode = WinFormsDrawMode.OwnerDrawVariable;
			ImportModeCombo.DrawItem += cmbImportMode_DrawItem;
			ImportModeCombo.SelectedIndexChanged += (sender, e) => SelectedMode = ((ImportModeWrapper)ImportModeCombo.SelectedItem).Mode;
			ImportModeCombo.DropDownClosed += (sender, e) => {
				// After a choice, focus moves to the next control in tab order instead of staying
				// on the box.
				Control nextControl = ImportModeCombo.Parent.GetNextControl(ImportModeCombo, true);
				if(nextControl != null) {
					nextControl.Focus();
					nextControl.Select();
				}
			};
			ImportModeWrapper wrapperToSelect = null;
			// BeginUpdate and EndUpdate keep the box from repainting after each added item.
			ImportModeCombo.BeginUpdate();
			// The enum holds other spellings as aliases of the same values; each value is listed once.
			foreach(ImportDataTransferMode mode in Enum.GetValues(typeof(ImportDataTransferMode)).Cast<ImportDataTransferMode>().Distinct()) {
				ImportModeWrapper wrapper = new ImportModeWrapper { Mode = mode };
				switch(mode) {
					case ImportDataTransferMode.InsertOrUpdate:
						wrapper.Name = Resources.INSERT_OR_UPDATE_OBJECTS;
						wrapperToSelect = wrapper;
						break;
					case ImportDataTransferMode.Insert:
						wrapper.Name = Resources.ADD_NEW_OBJECTS;
						break;
					case ImportDataTransferMode.Update:
						wrapper.Name = Resources.UPDATE_EXISITNG_OBJECTS;
						break;
					case ImportDataTransferMode.Replace:
						wrapper.Name = Resources.REPLACE;
						break;
					// Enum values without a case get an empty label but are still listed.
					default:
						wrapper.Name = string.Empty;
						break;
				}
				ImportModeCombo.Items.Add(wrapper);
			}
			ImportModeCombo.EndUpdate();
			// Assigning the item raises SelectedIndexChanged, so SelectedMode is InsertOrUpdate
			// before the user picks anything.
			ImportModeCombo.SelectedItem = wrapperToSelect;
		}

		private void cmbImportMode_DrawItem(object sender, WinFormsDrawItemEventArgs e) {
			ImportModeWrapper wrapper = (ImportModeWrapper)ImportModeCombo.Items[e.Index];
			e.DrawBackground();
			using(System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(e.ForeColor)) {
				e.Graphics.DrawString(ImportModeCombo.GetItemText(wrapper), e.Font, textBrush, e.Bounds);
			}
			// The tooltip's x is DropDownWidth, which places it to the right of the list, and its
			// y falls below the focused item. Otherwise the tooltip is hidden so it does not
			// linger.
			if((e.State & WinFormsDrawItemState.Focus) == WinFormsDrawItemState.Focus && ImportModeCombo.DroppedDown) {
				ImportModeTooltip.Show(wrapper.ToolTipText, ImportModeCombo, ImportModeCombo.DropDownWidth, ImportModeCombo.Height + e.Bounds.Bottom);
			} else {
				ImportModeTooltip.Hide(ImportModeCombo);
			}
			e.DrawFocusRectangle();
		}
	}
}
