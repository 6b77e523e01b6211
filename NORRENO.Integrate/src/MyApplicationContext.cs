/*
 * Holds one lazily created application context that caches the Child array on first request and
 * can end the message loop it runs.
 */
using NORRENO.Integrate.Control;

using System.Windows.Forms;

namespace NORRENO.Integrate
{
    class MyApplicationContext:ApplicationContext
    {
        private static MyApplicationContext instance;
        private MyApplicationContext()
        {
        }

        private Child[] childForms;

        internal static MyApplicationContext Instance
        {
            get 
            {
                if (instance == null)
                {
                    instance = new MyApplicationContext();
                }
                return MyApplicationContext.instance; 
            }
        }
        /// <summary>
        /// 获取子功能的窗体
        /// </summary>
        internal Child[] ChildForms
        {
            get
            {
                if (this.childForms == null)
                {
                    // Loaded only once; if Load returns null, it is tried again on the next
                    // access.
                    this.childForms = Child.Load();  
                }
                return this.childForms;
            }
        }
        /// <summary>
        /// 退出程序
        /// </summary>
        internal void Quit()
        {
            // ExitThread ends this context's message loop.
            this.ExitThread();
        }
    }
}
