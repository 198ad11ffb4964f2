using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace FOG.Project.Properties
{
  [System.Diagnostics.DebuggerNonUserCode]
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  public class Resources
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal Resources()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ResourceManager ResourceManager
    {
      get
      {
        if (Object.ReferenceEquals(resourceMan, null))
        {
          ResourceManager temp = new ResourceManager("FOG.Project.Properties.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static CultureInfo Culture
    {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    public static String CURRENT_ASSEMBLY
    {
      get { return ResourceManager.GetString("CURRENT_ASSEMBLY", resourceCulture); }
    }

    public static Bitmap FOG_LOGO
    {
      get
      {
        Object obj = ResourceManager.GetObject("FOG_LOGO", resourceCulture);
        return (Bitmap)obj;
      }
    }

    public static Bitmap OPEN
    {
      get
      {
        Object obj = ResourceManager.GetObject("OPEN", resourceCulture);
        return (Bitmap)obj;
      }
    }

    public static String PROJECT_UPDATE_RESULT_DIALOG_TITLE
    {
      get { return ResourceManager.GetString("PROJECT_UPDATE_RESULT_DIALOG_TITLE", resourceCulture); }
    }

    public static String PROJECT_UPDATE_RESULT_DIALOG_UPDATE_MESSAGES
    {
      get { return ResourceManager.GetString("PROJECT_UPDATE_RESULT_DIALOG_UPDATE_MESSAGES", resourceCulture); }
    }

    public static Bitmap STANDARDLOGO
    {
      get
      {
        Object obj = ResourceManager.GetObject("STANDARDLOGO", resourceCulture);
        return (Bitmap)obj;
      }
    }
  }
}
