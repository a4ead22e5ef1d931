using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using DalnoVio;


namespace DalnoVio
  {
  /**
   * A logical group represented by a GroubBox in ui containing one or more settings.
   * It inherits from the SettingsBase class.
   */
  public class SettingsGroup : SettingsBase
    {
    //
    // Constructors and destructors
    //

    public SettingsGroup(string p_Id) : this(p_Id, false) { }


    public SettingsGroup(string p_Id, bool p_IsAdvanced) : base(p_Id, p_IsAdvanced)
      {
      m_Settings = new List<Setting>();
      } // Constructor


    //
    // Public member methods
    //

    public List<Setting> Settings
      {
      get { return m_Settings; }
      } // Settings


    /**
     * Generates the control for this setting.
     *
     * @param p_Parent Parent control for the newly generated control.
     * @param p_ShowAdvanced If yes, settings marked as advanced are also displayed.
     * @return Returns the generated group box or null if the group is hidden.
     */
    public override Control GenerateControl(Control p_Parent, bool p_ShowAdvanced)
      {
      // Hidden advanced groups return null, so callers must skip them.
      if (!p_ShowAdvanced && m_IsAdvancedOption)
        return null;

      // Each group owns a single control. Regenerating disposes the old one together with its
      // children.
      if (m_Control != null)
        {
        m_Control.Dispose();
        m_Control = null;
        }

      GroupBox l_TheControl = new GroupBox();
      // The vertical padding of 3 + 3 = 6 is added to the computed height below.
      l_TheControl.Padding = new Padding(6, 3, 6, 3);
      m_Control = l_TheControl;
      m_Control.Text = m_LocalizedName;
      // Requires MainForm.Create to have run first; otherwise Current is null.
      MainForm.Current.SetControlToolTip(m_Control, m_LocalizedDesc);
      p_Parent.Controls.Add(l_TheControl);
      
      // Bonus Height for Layout per Group
      int l_BonusHeight = 0;

      // Bonus = Height of GroupBox frame
      l_BonusHeight += l_TheControl.ClientRectangle.Height - l_TheControl.DisplayRectangle.Height;

      // Bonus = Inner padding of GroupBox
      l_BonusHeight += m_Control.Padding.Vertical;


      FlowLayoutPanel l_FlowPanel = new FlowLayoutPanel();
      l_FlowPanel.FlowDirection = FlowDirection.TopDown;
      // With top-down flow and wrapping, settings move into a new column if the computed height
      // turns out too short.
      l_FlowPanel.WrapContents = true;
      l_FlowPanel.Dock = DockStyle.Fill;
      m_Control.Controls.Add(l_FlowPanel);

      // Add elements to display in group
      for (int i = 0; i < m_Settings.Count; i++)
        {
        // A setting hidden as advanced returns null and adds no height.
        Control l_SubControl = m_Settings[i].GenerateControl(l_FlowPanel, p_ShowAdvanced);
        // Margins depend on the index, not on how many settings are visible, so a hidden first or
        // last setting changes which margins are counted.
        if (l_SubControl != null)
          {
          // Bonus = Vertical margin between elements in group
          if (i > 0)
            l_BonusHeight += l_FlowPanel.Margin.Top;

          // Bonus = Vertical middle of element
          l_BonusHeight += l_SubControl.Size.Height;

          // Bonus = Vertical margin between elements in group
          if (i < m_Settings.Count - 1)
            l_BonusHeight += l_FlowPanel.Margin.Bottom;
          }
        } // for i Elements

      // Only the height is computed; the width stays as generated. For example, three visible
      // settings of height 20 with margins of 3 give 60 + 2·3 + 2·3 = 72, plus the frame and 6 of
      // padding.
      l_TheControl.Size = new Size(m_Control.Size.Width, l_BonusHeight);

      return m_Control;
      } // GenerateControl


    /**
     * Retrieves the all setting values, stores them in the GUI fields.
     * @param p_SettingsFile The default settings file with default values.
     * @param p_SettingsUserFile The user settings file with the current settings.
     */
    public override void RetrieveValues(SettingsFile p_SettingsFile, SettingsFile p_SettingsUserFile)
      {
      for (int i = 0; i < m_Settings.Count; i++)
        m_Settings[i].RetrieveValues(p_SettingsFile, p_SettingsUserFile);
      } // RetrieveValues


    /**
     * Writes the control contents to the settings user file contents. The update of the entries has to be saved manually afterwards.
     * @param p_SettingsUserFile The user settings file to write the entries to.
     */
    public override void WriteValues(SettingsFile p_SettingsUserFile)
      {
      // This only updates the entries in memory. The caller must call Save afterwards, as
      // MainForm.SaveSettings does.
      for (int i = 0; i < m_Settings.Count; i++)
        m_Settings[i].WriteValues(p_SettingsUserFile);
      } // WriteValues


    /**
     * Sets the value of all settings in the group to their default values.
     */
    public override void SetToDefault()
      {
      for (int i = 0; i < m_Settings.Count; i++)
        m_Settings[i].SetToDefault();
      } // SetToDefault


    /**
     * Updates the ui control with the current value.
     */
    public override void UpdateValueControl()
      {
      for (int i = 0; i < m_Settings.Count; i++)
        m_Settings[i].UpdateValueControl();
      } // UpdateValueControl


    //
    // Protected and Private member attributes
    //

    protected List<Setting> m_Settings;
    } // SettingsGroup
  } // DalnoVio
