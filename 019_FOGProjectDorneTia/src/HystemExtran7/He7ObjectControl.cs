using System.Drawing;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The edit panel of a HystemExtran 7 object: one row per property the object hands it (its
    /// name and its value in a control fitting the property's type), each bound to the property, so
    /// that the object info shows the object's values and takes the user's changes.
    /// </summary>
    public class He7ObjectControl : FogObjectControl, IFogObjectControl
    {
        private const int LABEL_WIDTH = 160;
        private const int INPUT_WIDTH = 180;
        private const int ROW_HEIGHT = 26;

        private readonly IFogObject m_fogObject;
        private int m_rows;

        public He7ObjectControl(IFogObject fogObject)
        {
            m_fogObject = fogObject;
            Name = "He7ObjectControl";
            AutoScroll = true;
            Size = new Size(LABEL_WIDTH + INPUT_WIDTH + 40, ROW_HEIGHT + 16);
            InitializeControlBindingToElement(fogObject.Group.GroupFactory, fogObject.Group.GroupName);
        }

        /// <summary>
        /// The object initializes the control with each of its properties before it applies the
        /// values; the property's row is made here.
        /// </summary>
        public new void InitializePropertyControl(IObjectProperty property, IFogStructure structure)
        {
            if (GetDataControl(property.Name) == null)
            {
                AddControlStrategy(new FogDataControlStrategy(property.Name, property.DataType, AddRow(property)));
            }
            base.InitializePropertyControl(property, structure);
        }

        /// <summary>
        /// The rows stand now: they are bound to the object and listen to the user's changes.
        /// </summary>
        public override void AfterInit()
        {
            Init(m_fogObject);
            base.AfterInit();
        }

        private Control AddRow(IObjectProperty property)
        {
            Control input;
            switch (property.DataType)
            {
                case FogObjectPropertyType.Short:
                case FogObjectPropertyType.Integer:
                case FogObjectPropertyType.Float:
                case FogObjectPropertyType.Double:
                    input = new FogNumericControl
                    {
                        DataType = property.DataType == FogObjectPropertyType.Short ? FogNumericControl.NumericType.Short
                                 : property.DataType == FogObjectPropertyType.Integer ? FogNumericControl.NumericType.Integer
                                 : property.DataType == FogObjectPropertyType.Float ? FogNumericControl.NumericType.Single
                                 : FogNumericControl.NumericType.Double,
                        Editable = true
                    };
                    break;
                case FogObjectPropertyType.Boolean:
                    input = new CheckBox();
                    break;
                case FogObjectPropertyType.Date:
                    input = new DateTimePicker();
                    break;
                case FogObjectPropertyType.Domain:
                    input = new FOGDomainControl { DropDownStyle = ComboBoxStyle.DropDownList };
                    break;
                case FogObjectPropertyType.Field:
                    input = new FOGTableFieldControl { CanNullValue = true, DropDownStyle = ComboBoxStyle.DropDownList };
                    break;
                default:
                    input = new TextBox();
                    break;
            }

            int top = 8 + m_rows * ROW_HEIGHT;
            Controls.Add(new Label { Text = property.Name, Location = new Point(8, top + 3), Size = new Size(LABEL_WIDTH, 20) });
            input.Name = property.Name;
            input.Location = new Point(12 + LABEL_WIDTH, top);
            input.Size = new Size(INPUT_WIDTH, 21);
            Controls.Add(input);
            m_rows++;
            Height = 16 + m_rows * ROW_HEIGHT;
            return input;
        }
    }
}
