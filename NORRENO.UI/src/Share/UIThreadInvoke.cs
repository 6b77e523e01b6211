using System;
using System.Windows.Forms;

namespace NORRENO.UI.Share
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread and returns when it has run.
        /// </summary>
        public static void UIThreadInvoke(this Control c, Action a)
        {
            if (c.InvokeRequired)
                c.Invoke(a);
            else
                a();
        }
    }
}
