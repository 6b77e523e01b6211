/*
 * Hosts the application's pages as forms embedded in the tabs of a single TabControl, which is the
 * view handed to the hosting window. Each page's Active flag follows the selected tab, and
 * connection changes are passed to every page. The Child methods are called by the host; the ones
 * that touch the tabs marshal their work through UIThreadInvoke. SetMainForm hands the host window
 * to every page after construction.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using NORRENO.UI.Share;
using System.Reflection;

namespace NORRENO.Basic
{
    public class MainView : IOnlineForm
    {
        TabControl tcContainer;
        /// <summary>
        /// Pages are added here and as tabs in the same order, so a list index equals its tab
        /// index; UpdatePageActive relies on this.
        /// </summary>
        readonly List<ITabPageBase> lstPages = new List<ITabPageBase>();

        public MainView()
        {
            tcContainer = new TabControl();
            tcContainer.Name = "tcContainer";
            tcContainer.SelectedIndex = 0;
            tcContainer.TabIndex = 0;
            tcContainer.SelectedIndexChanged += tcContainer_SelectedIndexChanged;
            tcContainer.Dock = DockStyle.Fill;

            lstPages.Add(new DeviceInfoForm());
            lstPages.Add(new OnlineForm());
            lstPages.Add(new EventsForm());
            lstPages.Add(new SettingResetForm());

            foreach(ITabPageBase page in lstPages)
            {
                Form form = page.View;
                form.Dock = DockStyle.Fill;
                form.FormBorderStyle = FormBorderStyle.None;
                // A top-level form cannot be added as a child control, so this must come before
                // the Controls.Add below.
                form.TopLevel = false;
                TabPage tabPage = new TabPage();
                tabPage.Controls.Add(form);
                tabPage.Text = page.Text;
                form.Parent = tabPage;
                form.Show();
                // Pages start without a main form until SetMainForm is called.
                page.MainForm = null;
                tcContainer.TabPages.Add(tabPage);
                tabPage.Show();
            }
        }
        void tcContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mono hides only the page it switches away from, so the other pages shown at the start
            // are hidden here, once their handles exist; otherwise one stays over the page selected.
            for (int i = 0; i < tcContainer.TabPages.Count; i++)
                if (i != tcContainer.SelectedIndex)
                    tcContainer.TabPages[i].Hide();
            UpdatePageActive();
        }

        /// <summary>
        /// Makes only the selected page active and writes Active only when its value changes, so
        /// pages are not reactivated or deactivated twice.
        /// </summary>
        void UpdatePageActive()
        {
            for(int i=0; i<lstPages.Count; i++)
            {
                if(tcContainer.SelectedIndex == i)
                {
                    if(lstPages[i].Active != true)
                    {
                        lstPages[i].Active = true;
                    }
                }
                else
                {
                    if (lstPages[i].Active == true)
                    {
                        lstPages[i].Active = false;
                    }
                }
            }
        }

        public void ChildUpdateConnection(ConnectionManager con)
        {
            foreach (ITabPageBase page in lstPages)
            {
                // Every page gets the same connection, including null.
                page.Connection = con;
            }
        }

        /// <summary>
        /// Selecting tab 0 raises SelectedIndexChanged only when another tab was selected, so
        /// UpdatePageActive is also called directly for the case where tab 0 was already current.
        /// </summary>
        public void ChildSartedConnection()
        {
            tcContainer.UIThreadInvoke(new Action(() =>
            {
                if (tcContainer.SelectedIndex != 0)
                {
                    tcContainer.SelectedIndex = 0;
                }
                UpdatePageActive();
            }));
        }

        /// <summary>
        /// Deactivates every page without changing the selected tab; ChildActive restores the flag
        /// for the selected one.
        /// </summary>
        public void ChildInactive()
        {
            tcContainer.UIThreadInvoke(new Action(() =>
            {
                for (int i = 0; i < lstPages.Count; i++)
                {
                    if(lstPages[i].Active == true)
                    {
                        lstPages[i].Active = false;
                    }
                }
            }));
        }

        public void ChildActive()
        {
            tcContainer.UIThreadInvoke(new Action(() =>
            {
                UpdatePageActive();
            }));
        }

        /// <summary>
        /// If tab 0 is already selected no change event fires, so page Active flags are left as
        /// they are.
        /// </summary>
        public void ChildFirstView()
        {
            tcContainer.UIThreadInvoke(new Action(() =>
            {
                tcContainer.SelectedIndex = 0;
            }));
        }

        public Control ChildGetView()
        {
            return tcContainer;
        }

        public Assembly ChildExeAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Gives every page the same host window.
        /// </summary>
        public void SetMainForm(Form frm)
        {
            foreach(ITabPageBase page in lstPages)
            {
                page.MainForm = frm;
            }
        }
    }
}
