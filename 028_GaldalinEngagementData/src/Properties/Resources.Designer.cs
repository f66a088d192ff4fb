namespace Galdalin.Engagement.Data.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Resources
  {

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if( object.ReferenceEquals(resourceMan, null) )
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galdalin.Engagement.Data.Properties.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    internal static string ERR_MSG_ACTIVE_BIN_MAY_NOT_BE_DELETED
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_ACTIVE_BIN_MAY_NOT_BE_DELETED", resourceCulture);
      }
    }

    internal static string ERR_MSG_AN_ACTIVE_BIN_IS_BEING_CREATED
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_AN_ACTIVE_BIN_IS_BEING_CREATED", resourceCulture);
      }
    }

    internal static string ERR_MSG_BIN_ALREADY_EXISTS
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_BIN_ALREADY_EXISTS", resourceCulture);
      }
    }

    internal static string ERR_MSG_BIN_DB_VERSION_NOT_MATCH_ADMIN
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_BIN_DB_VERSION_NOT_MATCH_ADMIN", resourceCulture);
      }
    }

    internal static string ERR_MSG_BIN_DOES_NOT_EXISTS
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_BIN_DOES_NOT_EXISTS", resourceCulture);
      }
    }

    internal static string ERR_MSG_BIN_IS_NOT_EMPTY_TB
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_BIN_IS_NOT_EMPTY_TB", resourceCulture);
      }
    }

    internal static string ERR_MSG_BIN_IS_NOT_EMPTY_WM_OR_KC
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_BIN_IS_NOT_EMPTY_WM_OR_KC", resourceCulture);
      }
    }

    internal static string ERR_MSG_BIN_NOT_EXISTS
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_BIN_NOT_EXISTS", resourceCulture);
      }
    }

    internal static string ERR_MSG_DBSIZE_EXCEED_PRIMARY_BIN_THRESHOLD
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_DBSIZE_EXCEED_PRIMARY_BIN_THRESHOLD", resourceCulture);
      }
    }

    internal static string ERR_MSG_EXCEEDS_MAX_PRIME_BIN_LEVEL
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_EXCEEDS_MAX_PRIME_BIN_LEVEL", resourceCulture);
      }
    }

    internal static string ERR_MSG_FAILED_COPY_DB_FILES
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_FAILED_COPY_DB_FILES", resourceCulture);
      }
    }

    internal static string ERR_MSG_FAILED_EXECUTE_SQL_FROM_ADO
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_FAILED_EXECUTE_SQL_FROM_ADO", resourceCulture);
      }
    }

    internal static string ERR_MSG_FAILED_TO_UPDATE_BIN
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_FAILED_TO_UPDATE_BIN", resourceCulture);
      }
    }

    internal static string ERR_MSG_TIME_OUT_READING_BINCONFIGURATION
    {
      get
      {
        return ResourceManager.GetString("ERR_MSG_TIME_OUT_READING_BINCONFIGURATION", resourceCulture);
      }
    }
  }
}
