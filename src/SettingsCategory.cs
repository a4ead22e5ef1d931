using System.Collections.Generic;
using System.Windows.Forms;
using DalnoVio.Resources;


namespace DalnoVio
{
    /// <summary>
    /// A category shown as one tab page; it passes every operation on to its groups in list order.
    /// </summary>
    public class SettingsCategory : SettingsBase
    {
        protected List<SettingsGroup> m_SettingGroups;

        /// <summary>Sub-items of the category.</summary>
        public List<SettingsGroup> SettingGroups
        {
            get { return m_SettingGroups; }
        }

        /// <summary>Constructor</summary>
        public SettingsCategory(string p_Id) : this(p_Id, /*isAdvanced*/false) { }

        /// <summary>Constructor</summary>
        /// <param name="p_Id"></param>
        public SettingsCategory(string p_Id, bool p_IsAdvanced) : base(p_Id, p_IsAdvanced)
        {
            m_SettingGroups = new List<SettingsGroup>();
        }

        public override Control GenerateControl(Control p_Parent, bool p_ShowAdvanced)
        {
            // do not show advanced settings if they are disabled
            if (p_ShowAdvanced == false && m_IsAdvancedOption)
                return null;

            // Delete old control if existent.
            if (m_Control != null)
            {
                m_Control.Dispose();
                m_Control = null;
            }

            // Create control for the category:
	        // It's a tab page in a tab control and a panel with table layout panel as main control within the category.
            TabControl tabControl = (TabControl)p_Parent;
	        TabPage    tabPage = new TabPage(m_LocalizedName);		
	        // The tab is named after its localized text, so two categories with the same name get
	        // the same control name.
	        tabPage.Name = tabPage.Text;
	        tabPage.ToolTipText = m_LocalizedDesc;
	        tabPage.AutoScroll = true;
	        tabControl.TabPages.Add(tabPage);
	        m_Control = tabPage;

            TableLayoutPanel layoutPanel = new TableLayoutPanel();
            layoutPanel.AutoSize =  true;
            // The panel is docked to the top and auto-sized, so the tab scrolls, through
            // AutoScroll, once content is taller than the page.
            layoutPanel.Dock = DockStyle.Top;
	        m_Control.Controls.Add(layoutPanel);

            // Create control for every sub group.
            for (int i = 0;  i < m_SettingGroups.Count;  ++i)
	        {
                // Groups may return null when hidden as advanced; only shown ones get docked.
                Control subControl = m_SettingGroups[i].GenerateControl(layoutPanel, p_ShowAdvanced);
                if (subControl != null)
                    subControl.Dock = DockStyle.Fill;
	        }

	        return m_Control;
        }

        /// <remarks>Calls Settings::RetrieveValues() of its children.</remarks>
        public override void RetrieveValues(SettingsFile p_SettingsFile, SettingsFile p_SettingsUserFile)
        {
            for (int i=0;  i < m_SettingGroups.Count;  ++i)
                m_SettingGroups[i].RetrieveValues(p_SettingsFile, p_SettingsUserFile);
        }

        /// <remarks>Calls Settings::WriteValues() of its children.</remarks>
        public override void WriteValues(SettingsFile p_SettingsUserFile)
        {
            for (int i=0;  i < m_SettingGroups.Count;  ++i)
                m_SettingGroups[i].WriteValues(p_SettingsUserFile);
        }

        /// <remarks>Calls Settings::SetToDefault() of its children.</remarks>
        public override void SetToDefault()
        {
            for (int i=0;  i < m_SettingGroups.Count;  ++i)
                m_SettingGroups[i].SetToDefault();
        }

        /// <remarks>Calls Settings::UpdateValueControl() of its children.</remarks>
        public override void UpdateValueControl()
        {
            for (int i=0;  i < m_SettingGroups.Count;  ++i)
                m_SettingGroups[i].UpdateValueControl();
        }
    }
}
