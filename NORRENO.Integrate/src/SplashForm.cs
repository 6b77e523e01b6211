/*
 * Shows a borderless splash image, then half a second later loads the Child list and opens
 * MainForm, closing itself once MainForm appears.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using NORRENO.UI.Share;
using NORRENO.Integrate.Control;

namespace NORRENO.Integrate
{
    public partial class SplashForm : Form
    {
        public SplashForm()
        {
            InitializeComponent();
            
            //强制图片的实际大小显示初自动适应
            this.Size = new System.Drawing.Size(400, 200);
        }

        private void SplashForm_Shown(object sender, EventArgs e)
        {
            new Thread(delegate()
            {
                Thread.Sleep(500);  
                // The form work is handed to UIThreadInvoke rather than run on this worker thread.
                this.UIThreadInvoke(delegate()
                {
                    //先获取所有窗体
                    Child[] childs = MyApplicationContext.Instance.ChildForms;
                    Form f = new MainForm();
                    f.Shown += delegate
                    {
                        // Closing waits until MainForm is shown, so one window stays visible
                        // throughout.
                        this.Close();
                    };
                    f.Show();
                });
            }).Start();
        }
    }
}
