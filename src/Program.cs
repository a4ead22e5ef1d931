/*
 * Runs a Windows Forms settings launcher for a game. Main calls Init, which builds a fixed tree of
 * categories, groups and typed settings with defaults and limits, reads the install folder from
 * the registry, loads a shared settings.ini and a per-user ini, and lets each category pull its
 * values from both files. If Init succeeds, Run opens the main form; otherwise an error box is
 * shown. The static fields stay null until Init assigns them, and the rest of the program reads
 * them through the properties. Message boxes take their text from resource keys built from enum
 * names, and RunGame starts the game executable and closes the launcher.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using DalnoVio.Resources;

namespace DalnoVio
{
	public static class Program
	{
		#region variables

		/// <summary>
		/// Built in Init; each category later receives its values from both loaded files.
		/// </summary>
		static List<SettingsCategory>	m_SettingCategories;
		/// <summary>
		/// Holds the registry install folder first, then is replaced by the full settings.ini path
		/// inside that folder.
		/// </summary>
		static string					m_SettingsFilePath;
		/// <summary>
		/// Per-user ini path; it does not depend on the registry value.
		/// </summary>
		static string					m_SettingsUserFilePath;

		static SettingsFile				m_SettingsFile;
		static SettingsFile				m_SettingsUserFile;

		static string					m_GameExePath;

		#endregion



		#region properties

		public static List<SettingsCategory> SettingCategories
		{
			get{ return m_SettingCategories; }
		}

		public static string SettingsFilePath
		{
			get{ return m_SettingsFilePath; }
		}

		public static string SettingsUserFilePath
		{
			get{ return m_SettingsUserFilePath; }
		}

		public static SettingsFile SettingsFile
		{
			get{ return m_SettingsFile; }
		}

		public static SettingsFile SettingsUserFile
		{
			get{ return m_SettingsUserFile; }
		}

		public static string GameExePath
		{
			get{ return m_GameExePath; }
		}

		#endregion



		#region methods



		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread for dialogs and OLE
		/// features.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			// The form is only created when Init returns None, so it never sees null settings
			// objects.
			ErrorCode l_InitError = Init();
			if( l_InitError == ErrorCode.None )
			{
				Run();
			}
			else
			{
				ShowError( l_InitError );
			}
		}

		static ErrorCode Init()
		{
			//	get all available resolutions
			ResolutionsMgr l_ResMgr = new ResolutionsMgr();
			// Capacity is set to the raw count, which is the most the filtered list can hold.
			List<string> l_ValidResolutions = new List<string>( l_ResMgr.Resolutions.Count );

			//	ensure unique resolutions
			for( int i = 0; i < l_ResMgr.Resolutions.Count; ++i )
			{
				string l_ResStr = l_ResMgr.Resolutions[ i ].ToString();
				// Keeps a mode only if its text is new and it is at least 1024 by 768. For
				// example, 800x600 is dropped, and a size already added for another mode is
				// skipped.
				if( !l_ValidResolutions.Contains( l_ResStr ) && l_ResMgr.Resolutions[ i ].Width >= 1024 && l_ResMgr.Resolutions[ i ].Height >= 768 )
				{
					l_ValidResolutions.Add( l_ResStr );
				}
			}

			//---------------------------------------------------
			//	define all settings

			m_SettingCategories = new List<SettingsCategory>();
			SettingsCategory l_Category;
			SettingsGroup l_Group;


			//	general
			l_Category = new SettingsCategory( "General" );

			l_Group = new SettingsGroup( "General.Interface" );
			l_Group.Settings.Add( new Setting( "General.Interface.DisplayHealthBars", "true", true, Setting.SettingType.Boolean ) );
			l_Group.Settings.Add( new Setting( "General.Interface.DisplayCombatText", "false", Setting.SettingType.Boolean ) );
			l_Group.Settings.Add( new Setting( "General.Interface.DisplaySubtitles", "false", Setting.SettingType.Boolean ) );
			l_Group.Settings.Add( new Setting( "General.Interface.SkillbarIsDynamic", "false", Setting.SettingType.Boolean ) );
			l_Group.Settings.Add( new Setting( "General.Interface.RotateMinimap", "false", Setting.SettingType.Boolean ) );
			l_Category.SettingGroups.Add( l_Group );

			l_Group = new SettingsGroup( "General.Misc" );
			l_Group.Settings.Add( new Setting( "General.Misc.Difficulty", "Normal", Setting.SettingType.StringList, new Setting.StringListSettingParam( new string[]{ "Easy", "Normal", "Hard" } ) ) );
			l_Group.Settings.Add( new Setting( "General.Misc.CameraFOV", "50", true, Setting.SettingType.Number, new Setting.NumberSettingParam( 40, 60 ) ) );
			l_Group.Settings.Add( new Setting( "General.Misc.AutoSave", "true", true, Setting.SettingType.Boolean ) );
			l_Category.SettingGroups.Add( l_Group );

			m_SettingCategories.Add( l_Category );



			//	graphics
			l_Category = new SettingsCategory( "Graphics" );

			l_Group = new SettingsGroup( "Graphics.General" );
			// The offered choices come from the filtered display modes found above, not from a
			// fixed list.
			l_Group.Settings.Add( new Setting( "Graphics.General.Resolution", "1024x768", Setting.SettingType.StringList, new Setting.StringListSettingParam( l_ValidResolutions.ToArray() ) ) );
			l_Group.Settings.Add( new Setting( "Graphics.General.VSync", "true", true, Setting.SettingType.Boolean ) );
			l_Category.SettingGroups.Add( l_Group );

			l_Group = new SettingsGroup( "Graphics.Detail" );
			l_Group.Settings.Add( new Setting( "Graphics.Detail.General", "Medium", Setting.SettingType.StringList, new Setting.StringListSettingParam( new string[]{ "VeryLow", "Low", "Medium", "High", "VeryHigh" } ) ) );
			l_Group.Settings.Add( new Setting( "Graphics.Detail.Effect", "medium", Setting.SettingType.StringList, new Setting.StringListSettingParam( new string[]{ "off", "low", "medium", "high" } ) ) );
			l_Group.Settings.Add( new Setting( "Graphics.Detail.FSAA", "0", Setting.SettingType.StringList, new Setting.StringListSettingParam( new string[]{ "0", "2", "4" } ) ) );
			l_Group.Settings.Add( new Setting( "Graphics.Detail.Shadows", "true", true, Setting.SettingType.Boolean ) );
			l_Category.SettingGroups.Add( l_Group );

			l_Group = new SettingsGroup( "Graphics.Color", true );
			l_Group.Settings.Add( new Setting( "Graphics.Color.Gamma", "1.0", Setting.SettingType.Slider, new Setting.SliderSettingParam( 0.5f, 2f ) ) );
			// The two delegates undo each other: one halves and the other doubles, so a value of
			// 1.0 becomes 0.5 and then returns to 1.0.
			l_Group.Settings.Add( new Setting( "Graphics.Color.GlobalBrightness", "1.0", false, Setting.SettingType.Slider, new Setting.SliderSettingParam( 0.25f, 1f, true ), delegate( object p_Value ){ return ((float)p_Value) * 0.5f; }, delegate( object p_Value ){ return ((float)p_Value) * 2f; } ) );
			l_Group.Settings.Add( new Setting( "Graphics.Color.GlobalContrast", "1.0", false, Setting.SettingType.Slider, new Setting.SliderSettingParam( 0.25f, 1f, true ), delegate( object p_Value ){ return ((float)p_Value) * 0.5f; }, delegate( object p_Value ){ return ((float)p_Value) * 2f; } ) );
			l_Group.Settings.Add( new Setting( "Graphics.Color.GlobalSaturation", "1.0", false, Setting.SettingType.Slider, new Setting.SliderSettingParam( 0f, 1f, true ), delegate( object p_Value ){ return ((float)p_Value) * 0.5f; }, delegate( object p_Value ){ return ((float)p_Value) * 2f; } ) );
			l_Category.SettingGroups.Add( l_Group );


			m_SettingCategories.Add( l_Category );



			//	sound
			l_Category = new SettingsCategory( "Sound" );

			l_Group = new SettingsGroup( "Sound.Volume" );
			l_Group.Settings.Add( new Setting( "Sound.Volume.Master", "0.75", Setting.SettingType.Slider, new Setting.SliderSettingParam( 0f, 1f ) ) );
			l_Group.Settings.Add( new Setting( "Sound.Volume.Effect", "0.75", Setting.SettingType.Slider, new Setting.SliderSettingParam( 0f, 1f ) ) );
			l_Group.Settings.Add( new Setting( "Sound.Volume.Speech", "0.75", Setting.SettingType.Slider, new Setting.SliderSettingParam( 0f, 1f ) ) );
			l_Group.Settings.Add( new Setting( "Sound.Volume.Music", "0.75", Setting.SettingType.Slider, new Setting.SliderSettingParam( 0f, 1f ) ) );
			l_Category.SettingGroups.Add( l_Group );

			m_SettingCategories.Add( l_Category );



			//	controls
			l_Category = new SettingsCategory( "Controls" );

			l_Group = new SettingsGroup( "Controls.General" );
			// The first delegate maps two fixed stored strings onto the list entries and passes
			// any other value through unchanged. The second delegate returns its input as it is.
			l_Group.Settings.Add( new Setting( "Controls.General.ControlScheme", "mouse_n_keyboard", false, Setting.SettingType.StringList, new Setting.StringListSettingParam( new string[]{ "mouse_n_keyboard", "gamepad_type1" } ), delegate( object p_Value ){ if( (string)p_Value == "0xD32E9132" ) return "mouse_n_keyboard"; else if( (string)p_Value == "0xED14BB59" ) return "gamepad_type1"; else return p_Value; }, delegate( object p_Value ){ return p_Value; } ) );
			// Unlike the other sliders, this one is given a third argument of 5.
			l_Group.Settings.Add( new Setting( "Controls.General.InputSensitivity", "100", Setting.SettingType.Slider, new Setting.SliderSettingParam( 50, 200, 5 ) ) );
			l_Group.Settings.Add( new Setting( "Controls.General.CamXInvert", "false", Setting.SettingType.Boolean ) );
			l_Group.Settings.Add( new Setting( "Controls.General.CamYInvert", "false", Setting.SettingType.Boolean ) );
			l_Category.SettingGroups.Add( l_Group );

			l_Group = new SettingsGroup( "Controls.Gamepad" );
			l_Group.Settings.Add( new Setting( "Controls.Gamepad.Rumble", "true", Setting.SettingType.Boolean ) );
			l_Category.SettingGroups.Add( l_Group );

			m_SettingCategories.Add( l_Category );



			// The default passed here is the field itself, which is still null on the first call,
			// so a missing key or value leaves the path null.
			m_SettingsFilePath = (string)Registry.GetValue( "HKEY_CURRENT_USER\\Software\\ALLEVEX\\Venetica", "target_folder", m_SettingsFilePath );
			m_SettingsUserFilePath = Path.Combine( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), "Venetica" ), "settings-user.ini" );

			// A null path means no install folder was found, so nothing is loaded and no files are
			// created.
			if( m_SettingsFilePath == null )
			{
				return ErrorCode.NotInstalled;
			}
			else
			{
				// This must run before the next statement, which overwrites the folder path with
				// the ini file path.
				m_GameExePath = Path.Combine( Path.Combine( Path.Combine( m_SettingsFilePath, "bin" ), "release_optimized" ), "Venetica.exe" );

				m_SettingsFilePath = Path.Combine( m_SettingsFilePath, "settings.ini" );

				m_SettingsFile = new SettingsFile( m_SettingsFilePath );
				m_SettingsUserFile = new SettingsFile( m_SettingsUserFilePath );
						
						
				// Both files are loaded before any category reads values, because RetrieveValues
				// is given both file objects.
				m_SettingsFile.Load();
				m_SettingsUserFile.Load();
				
				for( int i = 0; i < m_SettingCategories.Count; ++i )
				{
					m_SettingCategories[ i ].RetrieveValues( m_SettingsFile, m_SettingsUserFile );
				}
			}

			return ErrorCode.None;
		}

		static void Run()
		{
			// Both calls must come before the first window is created.
			// SetCompatibleTextRenderingDefault throws if any window already exists.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			// Current is read only after Create, and Init is run before the message loop shows the
			// form.
			MainForm.Create();
			MainForm.Current.Init();
			Application.Run( MainForm.Current );
		}

		public static void ShowError( ErrorCode p_Error, string p_ErrorParam )
		{
			// Keys follow the pattern Error.<enum name>.Message and .Caption, for example
			// Error.NotInstalled.Message. Any {param} in the message is replaced by the given
			// text.
			MessageBox.Show( AppData.ResourceManager.GetString( "Error." + p_Error.ToString() + ".Message" ).Replace( "{param}", p_ErrorParam ), AppData.ResourceManager.GetString( "Error." + p_Error.ToString() + ".Caption" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		public static void ShowError( ErrorCode p_Error )
		{
			// An empty parameter removes any {param} placeholder from the message.
			ShowError( p_Error, "" );
		}

		public static void ShowInfo( InfoCode p_Info )
		{
			MessageBox.Show( AppData.ResourceManager.GetString( "Info." + p_Info.ToString() + ".Message" ), AppData.ResourceManager.GetString( "Info." + p_Info.ToString() + ".Caption" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		public static DialogResult ShowQuestion( QuestionCode p_Question, MessageBoxButtons p_Buttons )
		{
			return MessageBox.Show( AppData.ResourceManager.GetString( "Question." + p_Question.ToString() + ".Message" ), AppData.ResourceManager.GetString( "Question." + p_Question.ToString() + ".Caption" ), p_Buttons, MessageBoxIcon.Question );
		}

		public static void RunGame()
		{
			System.Diagnostics.ProcessStartInfo l_StartInfo = new System.Diagnostics.ProcessStartInfo();
			l_StartInfo.FileName = m_GameExePath;
			string l_OldCD = Environment.CurrentDirectory;
			// Removing the executable name leaves the folder with its trailing separator, which
			// becomes the working directory while the process starts.
			Environment.CurrentDirectory = m_GameExePath.Substring( 0, m_GameExePath.Length - "Venetica.exe".Length );
			System.Diagnostics.Process.Start( m_GameExePath );
			// The launcher's previous directory is restored before it closes.
			Environment.CurrentDirectory = l_OldCD;
			// The launcher closes after starting the game.
			Application.Exit();
		}

		#endregion



		#region enums

		/// <summary>
		/// Member names are used to build resource keys in ShowError, so renaming a member needs
		/// matching resource strings.
		/// </summary>
		public enum ErrorCode : int
		{
			None = 0,
			Default,

			NotInstalled,

			CantInterpretValue
		}

		/// <summary>
		/// Names map to Info.&lt;name&gt; resource keys in ShowInfo.
		/// </summary>
		public enum InfoCode : int
		{
			None = 0,

			SettingsSaved
		}

		/// <summary>
		/// Names map to Question.&lt;name&gt; resource keys, and ShowQuestion returns the button
		/// the user picked.
		/// </summary>
		public enum QuestionCode : int
		{
			None = 0,

			SaveChanges
		}

		#endregion
	}
}
