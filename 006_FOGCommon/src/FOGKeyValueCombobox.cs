namespace FOG.Common
{
    /// <summary>
    /// Комбобокс со стандартным выбором.
    /// </summary>
    public class FOGKeyValueCombobox : FOGBaseCombobox
    {
        /// <summary>
        /// Wraps a display name and its value. ToString supplies the text the combo box shows.
        /// </summary>
        private class ValueInfo
        {
            public object Value { get; private set; }
            public string Name { get; private set; }

            public ValueInfo(string name, object value)
            {
                Value = value;
                Name = name;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Добавить название элемента
        /// </summary>
        /// <param name="name">Название</param>
        /// <param name="value">Значение элемента</param>
        public void AddNamedItem(string name, object value)
        {
            Items.Add(new ValueInfo(name, value));
        }

        /// <summary>
        /// Прочитать выбранное значение
        /// </summary>
        /// <returns>Выбранное значение</returns>
        public object GetSelectedValue()
        {
            if (SelectedItem is ValueInfo)
                return ((ValueInfo) SelectedItem).Value;
            // на случай добавления обычных объектов в комбобокс
            return SelectedItem;
        }

        /// <summary>
        /// Выбрать значение по вхождению
        /// </summary>
        /// <param name="value">Значение, которое будем сравнивать</param>
        public void SelectItemByValue(object value)
        {
            // Plain objects in Items are compared as values themselves, as in GetSelectedValue.
            foreach (object item in Items)
            {
                object itemValue = item is ValueInfo ? ((ValueInfo) item).Value : item;
                // A null value matches the first item whose value is null.
                if (value == null)
                {
                    if (itemValue != null)
                        continue;

                    SelectedItem = item;
                    return;
                }
                // When values are duplicated, the first matching item wins.
                if (value.Equals(itemValue))
                {
                    SelectedItem = item;
                    return;
                }
            }
            // With no match, the selection falls back to SelectFirstItem rather than staying
            // unchanged.
            SelectFirstItem();
        }
    }
}
