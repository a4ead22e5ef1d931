/*
 * A settings window that exists as at most one instance: Create builds it, Current returns it, and
 * Destroy disposes it and clears the reference, which OnFormClosed triggers. Init builds one tab
 * page set from Program.SettingCategories and subscribes to the static Setting.ValueChanged event.
 * Any value change enables buttonApply, so its Enabled state is the form's marker for unsaved
 * changes. Saving copies control values into Program.SettingsUserFile through each category's
 * WriteValues, then writes the file. Closing with unsaved changes asks whether to save, discard or
 * stay open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DalnoVio;


namespace DalnoVio
  {
  /**
   * The main settings window of the application. Uses the Singleton design pattern.
   */
  public class MainForm : Form
    {
    //
    // Protected member attributes
    //

    protected static MainForm m_CurInst;


    //
    // Constructors and destructors
    //

    protected MainForm() // Used for Singleton
      {
      InitializeComponent();

      textBoxAppPath.Text = Program.SettingsFilePath;
      }


    //
    // Public member methods
    //

    public static MainForm Current
      {
      get { return m_CurInst; }
      }

    /**
     * Creates the singleton instance of the class if it doesn't already exist.
     */
    public static void Create()
      {
      // A second call leaves the existing window in place and creates nothing.
      if (m_CurInst == null)
        m_CurInst = new MainForm();
      } // (static public) Create


    /**
     * Destroys the singleton instance of the class if it exists.
     */
    public static void Destroy()
      {
      if (m_CurInst != null)
        {
        m_CurInst.Dispose();
        // Clearing the reference makes Current return null afterwards and lets a later Create
        // build a fresh window.
        m_CurInst = null;
        }
      } // (static public) Destroy


    /**
     * Initializes the main window with data. Loads all settings and display.
     */
    public void Init()
      {
      SuspendLayout();
      // The advanced checkbox's current state decides whether advanced settings get controls.
      GenerateContents(checkAdvanced.Checked);
      ResumeLayout();

      // Each Init call adds another subscription, and OnFormClosed removes one, so Init belongs
      // once per window.
      Setting.ValueChanged += new EventHandler<Setting.ValueChangedEventArgs>(Setting_ValueChanged);
      } // Init


    public void SetControlToolTip(Control p_Control, string p_ToolTip)
      {
      toolTip.SetToolTip(p_Control, p_ToolTip);
      } // SetControlToolTip


    //
    // Protected member methods
    //

    protected void ClearContents()
      {
      tabControl.TabPages.Clear();
      } // ClearContents


    protected void GenerateContents(bool p_ShowAdvanced)
      {
      // Pages are added without clearing first, so callers must start from an empty tabControl or
      // call ClearContents.
      for(int i = 0; i < Program.SettingCategories.Count; i++)
        Program.SettingCategories[i].GenerateControl(tabControl, p_ShowAdvanced);
      } // GenerateContents


    /**
     * Save the user file further known as "settings-user.ini".
     */
    protected void SaveSettings()
      {
      // 1. Apply ui elements to settings
      for(int i = 0; i < Program.SettingCategories.Count; i++)
        Program.SettingCategories[i].WriteValues(Program.SettingsUserFile);

      // 2. Save settings to file
      Program.SettingsUserFile.Save();

      // The saved message appears only when Apply was enabled, that is, when there were changes.
      // OK, Apply and Run Game disable Apply after saving.
      if (buttonApply.Enabled)
        Program.ShowInfo(Program.InfoCode.SettingsSaved);
      } // SaveSettings


    protected void ResetSettings()
      {
      for(int i = 0; i < Program.SettingCategories.Count; i++)
        Program.SettingCategories[i].SetToDefault();
      } // ResetSettings


    protected override void OnFormClosed(FormClosedEventArgs e)
      {
      base.OnFormClosed(e);

      // The new delegate still matches the subscribed one, because delegate equality compares
      // target and method. Without this, the static event would keep calling into a disposed form.
      Setting.ValueChanged -= new EventHandler<Setting.ValueChangedEventArgs>(Setting_ValueChanged);
      Destroy();
      } // OnFormClosed


    protected override void OnFormClosing(FormClosingEventArgs e)
      {
      // If the user answers No, the form closes without saving. Cancel keeps it open.
      if (buttonApply.Enabled)
        {
        DialogResult l_Result = Program.ShowQuestion(Program.QuestionCode.SaveChanges, MessageBoxButtons.YesNoCancel);
        if (l_Result == DialogResult.Yes)
          SaveSettings();
        else if (l_Result == DialogResult.Cancel)
          e.Cancel = true;
        }

      base.OnFormClosing(e);
      } // OnFormClosing


    //
    // Event handling methods
    //

    private void checkAdvanced_CheckedChanged(object sender, EventArgs e)
      {
      tabControl.Visible = false;
      // The current tab's title is kept so the same tab can be selected again after the pages are
      // rebuilt. The control stays hidden while that happens.
      string curTab = tabControl.SelectedTab.Text;

      SuspendLayout();
      ClearContents();
      GenerateContents(((CheckBox)sender).Checked);
      ResumeLayout();

      if (tabControl.TabPages.ContainsKey(curTab)) tabControl.SelectTab(curTab);

      tabControl.Visible = true;
      } // checkAdvanced_CheckedChanged

    private void buttonCancel_Click(object sender, EventArgs e)
      {
      Close();
      } // buttonCancel_Click

    private void buttonOk_Click(object sender, EventArgs e)
      {
      SaveSettings();
      // Apply is cleared before Close so that OnFormClosing does not ask about saving again.
      buttonApply.Enabled = false;
      Close();
      } // buttonOk_Click

    private void buttonApply_Click(object sender, EventArgs e)
      {
      SaveSettings();
      buttonApply.Enabled = false;
      } // buttonApply_Click

    private void buttonResetToDefault_Click(object sender, EventArgs e)
      {
      // Only the in-memory settings are reset. Nothing is written until a save.
      ResetSettings();
      } // buttonResetToDefault_Click

    private void buttonRunGame_Click(object sender, EventArgs e)
      {
      SaveSettings();
      // Cleared before RunGame so that the closing it causes does not ask to save a second time.
      buttonApply.Enabled = false;
      Program.RunGame();
      Close();
      } // buttonRunGame_Click

    private void Setting_ValueChanged(object sender, DalnoVio.Setting.ValueChangedEventArgs e)
      {
      // Any setting change enables Apply, which marks unsaved changes for closing and saving.
      buttonApply.Enabled = true;
      } // Setting_ValueChanged


    //
    // Component Designer methods
    //

    /**
     * @see Form.Dispose()
     */
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        // components owns the tooltip, so disposing it releases the tooltip too.
        components.Dispose();
      }
      base.Dispose(disposing);
    } // Dispose


    private void InitializeComponent(){
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.tabControl = new System.Windows.Forms.TabControl();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonApply = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.checkAdvanced = new System.Windows.Forms.CheckBox();
      this.buttonResetToDefault = new System.Windows.Forms.Button();
      this.buttonRunGame = new System.Windows.Forms.Button();
      this.textBoxAppPath = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      //
      // tabControl
      //
      resources.ApplyResources(this.tabControl, "tabControl");
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      //
      // buttonOk
      //
      resources.ApplyResources(this.buttonOk, "buttonOk");
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      //
      // buttonApply
      //
      resources.ApplyResources(this.buttonApply, "buttonApply");
      this.buttonApply.Name = "buttonApply";
      this.buttonApply.UseVisualStyleBackColor = true;
      this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
      //
      // buttonCancel
      //
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      //
      // checkAdvanced
      //
      resources.ApplyResources(this.checkAdvanced, "checkAdvanced");
      this.checkAdvanced.Name = "checkAdvanced";
      this.checkAdvanced.UseVisualStyleBackColor = true;
      this.checkAdvanced.CheckedChanged += new System.EventHandler(this.checkAdvanced_CheckedChanged);
      //
      // buttonResetToDefault
      //
      resources.ApplyResources(this.buttonResetToDefault, "buttonResetToDefault");
      this.buttonResetToDefault.Name = "buttonResetToDefault";
      this.buttonResetToDefault.UseVisualStyleBackColor = true;
      this.buttonResetToDefault.Click += new System.EventHandler(this.buttonResetToDefault_Click);
      //
      // buttonRunGame
      //
      resources.ApplyResources(this.buttonRunGame, "buttonRunGame");
      this.buttonRunGame.Name = "buttonRunGame";
      this.buttonRunGame.UseVisualStyleBackColor = true;
      this.buttonRunGame.Click += new System.EventHandler(this.buttonRunGame_Click);
      //
      // textBoxAppPath
      //
      resources.ApplyResources(this.textBoxAppPath, "textBoxAppPath");
      this.textBoxAppPath.Name = "textBoxAppPath";
      this.textBoxAppPath.ReadOnly = true;
      //
      // label1
      //
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      //
      // MainForm
      //
      this.AcceptButton = this.buttonOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.label1);
      this.Controls.Add(this.textBoxAppPath);
      this.Controls.Add(this.buttonRunGame);
      this.Controls.Add(this.buttonResetToDefault);
      this.Controls.Add(this.checkAdvanced);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonApply);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.tabControl);
      this.MaximizeBox = false;
      this.Name = "MainForm";
      this.ResumeLayout(false);
      this.PerformLayout();
      } // InitializeComponent


    private IContainer components;
    private TabControl tabControl;
    private Button buttonOk;
    private Button buttonApply;
    private Button buttonCancel;
    private ToolTip toolTip;
    private CheckBox checkAdvanced;
    private Button buttonResetToDefault;
    private Button buttonRunGame;
    private TextBox textBoxAppPath;
    private Label label1;
    } // MainForm
  } // DalnoVio
