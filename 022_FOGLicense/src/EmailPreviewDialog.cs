/*
 * Shows a prepared email in read-only text boxes: the recipient, the subject and the body. Callers
 * fill those boxes through write-only properties, and the button closes the form.
 * InitializeComponent takes the layout and text from the form's resources, so the properties work
 * only once the constructor has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.License
{
  /// <summary>
  /// Emulates email message preparation window.
  /// </summary>
  public class EmailPreviewDialog : Form
  {
    #region Fields

    private System.ComponentModel.IContainer components = null;
    private Label label1;
    private TextBox txtTo;
    private Label label2;
    private TextBox txtSubject;
    private TextBox txtMessage;
    private Button btnClose;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public EmailPreviewDialog()
    {
      // Creates the text boxes that MailTo, Subject and Message write into; before this call those
      // fields are null.
      InitializeComponent();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Defines destination email address.
    /// </summary>
    public string MailTo
    {
      // Write-only: the value goes straight into the read-only box, and the dialog offers no way
      // to read it back.
      set
      {
        txtTo.Text = value;
      }
    }

    /// <summary>
    /// Defines message subject.
    /// </summary>
    public string Subject
    {
      set
      {
        txtSubject.Text = value;
      }
    }

    /// <summary>
    /// Defines email message body.
    /// </summary>
    public string Message
    {
      set
      {
        txtMessage.Text = value;
      }
    }

    #endregion

    #region Event handling

    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Disposes the dialog.
    /// </summary>
    /// <param name="disposing">Whether it is a disposal or user-initiated dispose call.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the dialog controls.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(EmailPreviewDialog));
      label1 = new Label();
      txtTo = new TextBox();
      label2 = new Label();
      txtSubject = new TextBox();
      txtMessage = new TextBox();
      btnClose = new Button();
      SuspendLayout();

      resources.ApplyResources(label1, "label1");
      label1.Font = null;
      label1.Name = "label1";

      resources.ApplyResources(txtTo, "txtTo");
      txtTo.BackgroundImage = null;
      txtTo.Font = null;
      txtTo.Name = "txtTo";
      txtTo.ReadOnly = true;

      resources.ApplyResources(label2, "label2");
      label2.Font = null;
      label2.Name = "label2";

      resources.ApplyResources(txtSubject, "txtSubject");
      txtSubject.BackgroundImage = null;
      txtSubject.Font = null;
      txtSubject.Name = "txtSubject";
      txtSubject.ReadOnly = true;

      resources.ApplyResources(txtMessage, "txtMessage");
      txtMessage.BackgroundImage = null;
      txtMessage.Font = null;
      txtMessage.Name = "txtMessage";
      txtMessage.ReadOnly = true;

      resources.ApplyResources(btnClose, "btnClose");
      btnClose.BackgroundImage = null;
      btnClose.Font = null;
      btnClose.Name = "btnClose";
      btnClose.UseVisualStyleBackColor = true;
      btnClose.Click += btnClose_Click;

      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      BackgroundImage = null;
      Controls.Add(btnClose);
      Controls.Add(txtMessage);
      Controls.Add(txtSubject);
      Controls.Add(label2);
      Controls.Add(txtTo);
      Controls.Add(label1);
      Font = null;
      Icon = null;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "EmailPreviewDialog";
      ShowIcon = false;
      ShowInTaskbar = false;
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
