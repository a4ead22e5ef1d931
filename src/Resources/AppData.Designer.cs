namespace DalnoVio.Resources
  {
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal class AppData
    {
    private static global::System.Resources.ResourceManager resourceMan;

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
      {
      get
        {
        if ((object.ReferenceEquals(resourceMan, null)))
          {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalnoVio.Resources.AppData", typeof(AppData).Assembly);
          resourceMan = temp;
          }
        return resourceMan;
        }
      }
    }
  }
