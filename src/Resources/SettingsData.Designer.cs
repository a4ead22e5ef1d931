namespace DalnoVio.Resources
  {
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal class SettingsData
    {
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal SettingsData()
      {
      }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
      {
      get
        {
        if ((object.ReferenceEquals(resourceMan, null)))
          {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalnoVio.Resources.SettingsData", typeof(SettingsData).Assembly);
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
    internal static string Controls_Gamepad_Rumble_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Controls.Gamepad.Rumble.IniEntry", resourceCulture);
        }
      }
    internal static string Controls_General_CamXInvert_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Controls.General.CamXInvert.IniEntry", resourceCulture);
        }
      }
    internal static string Controls_General_CamYInvert_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Controls.General.CamYInvert.IniEntry", resourceCulture);
        }
      }
    internal static string Controls_General_ControlScheme_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Controls.General.ControlScheme.IniEntry", resourceCulture);
        }
      }
    internal static string Controls_General_InputSensitivity_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Controls.General.InputSensitivity.IniEntry", resourceCulture);
        }
      }
    internal static string General_Interface_DisplayCombatText_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Interface.DisplayCombatText.IniEntry", resourceCulture);
        }
      }
    internal static string General_Interface_DisplayHealthBars_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Interface.DisplayHealthBars.IniEntry", resourceCulture);
        }
      }
    internal static string General_Interface_DisplaySubtitles_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Interface.DisplaySubtitles.IniEntry", resourceCulture);
        }
      }
    internal static string General_Interface_RotateMinimap_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Interface.RotateMinimap.IniEntry", resourceCulture);
        }
      }
    internal static string General_Interface_SkillbarIsDynamic_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Interface.SkillbarIsDynamic.IniEntry", resourceCulture);
        }
      }
    internal static string General_Misc_AutoSave_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Misc.AutoSave.IniEntry", resourceCulture);
        }
      }
    internal static string General_Misc_CameraFOV_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Misc.CameraFOV.IniEntry", resourceCulture);
        }
      }
    internal static string General_Misc_Difficulty_IniEntry
      {
      get
        {
        return ResourceManager.GetString("General.Misc.Difficulty.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Color_Gamma_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Color.Gamma.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Color_GlobalBrightness_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Color.GlobalBrightness.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Color_GlobalContrast_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Color.GlobalContrast.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Color_GlobalSaturation_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Color.GlobalSaturation.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Detail_Effect_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Detail.Effect.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Detail_FSAA_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Detail.FSAA.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Detail_General_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Detail.General.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_Detail_Shadows_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.Detail.Shadows.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_General_Fullscreen_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.General.Fullscreen.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_General_Resolution_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.General.Resolution.IniEntry", resourceCulture);
        }
      }
    internal static string Graphics_General_VSync_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Graphics.General.VSync.IniEntry", resourceCulture);
        }
      }
    internal static string Sound_Volume_Effect_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Sound.Volume.Effect.IniEntry", resourceCulture);
        }
      }
    internal static string Sound_Volume_Master_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Sound.Volume.Master.IniEntry", resourceCulture);
        }
      }
    internal static string Sound_Volume_Music_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Sound.Volume.Music.IniEntry", resourceCulture);
        }
      }
    internal static string Sound_Volume_Speech_IniEntry
      {
      get
        {
        return ResourceManager.GetString("Sound.Volume.Speech.IniEntry", resourceCulture);
        }
      }
    }
  }
