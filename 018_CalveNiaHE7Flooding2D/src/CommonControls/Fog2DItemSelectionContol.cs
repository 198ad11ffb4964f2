/*
 * Combo box listing the names of subfolders of the 2D workspace that end in the extension chosen
 * by Type, with that extension removed. Set Type before calling Initialize, because the extension
 * is read while the list is filled. An optional extra item is added if it is missing and becomes
 * the selection; otherwise the first item is selected. The list is shown sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using System.IO;
using FOG.Common.Controls;

namespace CalveNia.HE7Flooding2D.CommonControls {
    public class Fog2DItemSelectionContol : FogIdEnumerationComboBox {
        private ItemType m_type;

        public Fog2DItemSelectionContol()
        {
        }

        public void Initialize(string additionalItem)
        {
            UpdateItemComboBox(additionalItem);

        }
        public ItemType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        private void UpdateItemComboBox(string additionalItem)
        {
            // Skipped in the designer, so the 2D workspace folder is not read there.
            if (DesignMode)
                return;

            List<string> items = new List<string>();

            string[] modelFolders = Directory.GetDirectories(Fog2DStructureContext.Instance.Workspace2D);
            for (int i = 0; i < modelFolders.GetLength(0); i++)
            {
                string modelFolder = Path.GetFileName(modelFolders[i]);
                if (modelFolder.EndsWith(Extension))
                {
                    // A folder named A followed by the extension yields the item A.
                    items.Add(modelFolder.Substring(0, modelFolder.Length - Extension.Length)); //omit extension
                }
            }
            // The extra item is added only when no folder already gives that name, so it never
            // appears twice.
            if (!string.IsNullOrEmpty(additionalItem) && !items.Contains(additionalItem))
            {
                items.Add(additionalItem);
            }

            Ids = items;
            base.Sorted = true;

            // A non-empty extra item takes the selection ahead of the first item; with no extra
            // item and no folders, nothing is selected.
            if (!string.IsNullOrEmpty(additionalItem))
            {
                SelectItemByValue(additionalItem);
            }
            else if (Ids.Any())
            {
                SelectFirstItem();
            }
        }

        /// <summary>
        /// Returns false for null or empty text or when the list was never filled; otherwise it
        /// needs an exact name match.
        /// </summary>
        public bool Contains(string item)
        {
            if (string.IsNullOrEmpty(item))
                return false;

            if (Ids == null)
                return false;

            return Ids.Contains(item);
        }


        public string Extension
        {
            get
            {
                // ModelItem and ResultItem have their own folder extensions; any other type falls
                // back to the model definition extension.
                switch (m_type)
                {
                    case ItemType.ModelItem:
                        return Properties.Resources.MODEL_DIR_EXTENSION;
                    case ItemType.ResultItem:
                        return Properties.Resources.RESULT_DIR_EXTENSION;
                    default:
                        return Properties.Resources.MODEL_DEFINITION_EXTENSION;
                }
            }
        }
    }

}
