/*
 * A text box that holds a duration as a number of seconds and shows it in TimeSpan text form, so
 * 90 seconds appears as "00:01:30". Whenever the box loses focus or TimeValueInSeconds is read,
 * the typed text is parsed. If it parses, it becomes the new stored value; if not, the previous
 * value is kept and the text is rewritten from it.
 */
using System;
using System.Windows.Forms;

namespace FOG.GraphControls
{
    internal class FOGTimeTextBox : TextBox
    {
        /// <summary>
        /// Last value that parsed successfully, in seconds. Unparsable text falls back to this.
        /// </summary>
        protected double backUpTimeValueInSeconds = 0;
        private System.ComponentModel.IContainer components;

        public FOGTimeTextBox()
        {
            InitializeComponent();
        }
        public double TimeValueInSeconds
        {
            get {
                // Reading the value has a side effect: it reparses and normalizes Text first.
                CheckFormatContent();
                return backUpTimeValueInSeconds;
            }
            set {
                backUpTimeValueInSeconds = value;
                Text = TimeDoubleToString(backUpTimeValueInSeconds);
            }
        }
        #region Private Events
        private void FOGTimeTextBox_Leave(object sender, EventArgs e)
        {
            CheckFormatContent();
        }
        #endregion

        protected bool CheckFormatContent (){
            bool result = false;
            try{
                TimeSpan tempTs = new TimeSpan();
                // If parsing fails, the stored value is left unchanged, so the next line puts the
                // old text back. For example, "1:30" reads as hours:minutes and becomes 5400 and
                // then "01:30:00".
                if (TimeSpan.TryParse(this.Text,out tempTs)){
                    backUpTimeValueInSeconds = tempTs.TotalSeconds;
                }
                this.Text = TimeDoubleToString(backUpTimeValueInSeconds);
                result = true;
            }catch (Exception){
            }
            // Returns false only when an exception was caught.
            return result;
        }

        protected double TimeStringToDouble (string timeString){
            double result = 0;
            try{
                TimeSpan tempTs = new TimeSpan();
                // Unparsable text yields 0 and does not change the stored value.
                if (TimeSpan.TryParse(timeString, out tempTs))
                {
                    result = tempTs.TotalSeconds;
                }
            }catch(Exception){
            }
            return result;
        }

        protected string TimeDoubleToString(double timeValue)
        {
            // TimeSpan.FromSeconds throws for NaN or out-of-range values.
            TimeSpan tempTime = TimeSpan.FromSeconds(timeValue);
            return tempTime.ToString();
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGTimeTextBox));
            this.SuspendLayout();
            // 
            // FOGTimeTextBox
            // 
            resources.ApplyResources(this, "$this");
            this.Leave += new System.EventHandler(this.FOGTimeTextBox_Leave);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
