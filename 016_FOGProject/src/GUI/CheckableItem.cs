/*
 * Pairs an internal name with a display caption and a checked flag, and ToString returns Caption,
 * so a list control shows the caption.
 */
namespace FOG.Project.GUI
{
    public class CheckableItem
    {
        public CheckableItem() { }
        /// <summary>
        /// This constructor leaves Caption null, so ToString returns null for such items.
        /// </summary>
        public CheckableItem(string name, bool isChecked)
        {
            Name = name;
            Checked = isChecked;
        }

        public CheckableItem(string name, string caption, bool isChecked)
        {
            Name = name;
            Checked = isChecked;
            Caption = caption;
        }

        public CheckableItem(string name, string caption)
        {
            Name = name;
            Caption = caption;
        }

        public bool Checked { get; set; }

        public string Name { get; set; }

        public string Caption { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }
}
