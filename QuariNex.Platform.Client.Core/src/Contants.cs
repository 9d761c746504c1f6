/*
 * Holds shared constants in nested classes: a settings path, text display defaults, profile and
 * access-role identifiers, and mediator message names. The outer path and the MediatorMessages
 * strings are static fields rather than const, so code can reassign them at runtime, unlike the
 * const values.
 */
namespace QuariNex.Platform.Client.Core
{
  public class Contants
  {
    public static string DisplayDesignSetting = "DesktopSetting/DisplayDesignSetting";

    public class UIConstants
    {
      public const int RUN_FONTSIZE = 12;
      /// <summary>
      /// ARGB hex string: alpha FF, then three equal BB channels, which gives an opaque light grey.
      /// </summary>
      public const string RUN_BORDERCOLOR = "#FFBBBBBB";
      public const string RICHEDIT_DEFAULTFONTNAME = "Calibri";
      public const float RICHEDIT_DEFAULTFONTSIZE = 11f;
    }

    public class ProfileConstants
    {
      public const string APPID = "08b7b478d6874d058107a63fa4a347c9";
      public const string PROCESS_STEP = "PROCESSSTEP_";
    }

    public class AccessRoleConstants
    {
      public const string PROCESSSTEPROLE = "0cb890a935ec4dc4bdc47b7ed6ec3304";
      public const string SAVESYSTEMLAYOUTROLE = "dac32dd60a9344d09834a658791529f9";
      public const string SAVEUSERLAYOUTROLE = "334257f8e4d340ba89baf0aaaf8ff1c0";
    }

    public class MediatorMessages
    {
      public MediatorMessages() { }
      /// <summary>
      /// All four messages share the /PresenterBase/ prefix and differ only in the action suffix.
      /// </summary>
      public static string SaveMediatorMessage = "/PresenterBase/Save";
      public static string DeleteMediatorMessage = "/PresenterBase/Delete";
      public static string UpdateMediatorMessage = "/PresenterBase/Update";
      public static string CreateMediatorMessage = "/PresenterBase/Create";
    }
  }
}
