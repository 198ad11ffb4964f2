/*
 * A settings button that paints a text sample with its IFOGTextSetting and opens a TextSettingForm
 * given the same settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
  internal class TextSettingButton : BaseSettingButton
  {
    private IFOGTextSetting m_settings = null;

    public TextSettingButton()
    {
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IFOGTextSetting Settings
    {
      get { return m_settings; }
      // Assigning null skips the repaint, and DrawSample then draws nothing.
      set
      {
        m_settings = value;
        if (m_settings != null)
          Refresh();
      }
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(typeof (TextSettingButton));
      SuspendLayout();
      // 
      // TextSettingButton
      // 
      resources.ApplyResources(this, "$this");
      ResumeLayout(false);
    }

    /// <summary>
    /// Draws "text" centred in m_rectSample shrunk by 4 on every side; a 40×20 sample at (0,0)
    /// gives centre (20,10). Exceptions are swallowed, so painting goes on.
    /// </summary>
    protected override void DrawSample(PaintEventArgs e)
    {
      try
      {
        ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);

        int margin = 4;
        Rectangle rectInner = new Rectangle(m_rectSample.Left + margin, m_rectSample.Top + margin,
                                            m_rectSample.Width - margin*2, m_rectSample.Height - margin*2);

        Point pNode = new Point(rectInner.X + rectInner.Width/2, rectInner.Y + rectInner.Height/2);

        if (m_settings != null)
          drawer.DrawString(pNode, "text", Settings);
      }
      catch (Exception)
      {
      }
    }

    protected override BaseSettingForm InstantiateSettingDialog()
    {
      return new TextSettingForm {Settings = Settings};
    }
  }
}
