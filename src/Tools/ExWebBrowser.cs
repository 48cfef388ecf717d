/*
 * Forwards each key press, other than the bare Shift, Control and Alt keys, to a page script
 * function named shortcutKey together with a modifier flag, so the page can handle its own
 * shortcuts. When the script returns true the time is recorded, and command keys arriving within
 * 200 ms afterwards are swallowed so the browser does not also act on a key the page already took.
 */
using System;
using System.Windows.Forms;


namespace com.cyrito.SmartERPDesktop.Tools
{
    /// <summary>
    /// 扩展浏览器
    /// </summary>
    public class ExWebBrowser : WebBrowser
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ExWebBrowser()
        {
            base.AllowNavigation = true;
            base.AllowWebBrowserDrop = false;
            base.IsWebBrowserContextMenuEnabled = false;
            base.WebBrowserShortcutsEnabled = false;
            base.ScriptErrorsSuppressed = true;

            // 支持快捷键
            this.PreviewKeyDown += ExWebBrowser_PreviewKeyDown;
        }

        DateTime? lastShortcutKey;

        /// <summary>
        /// 预处理命令按键
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            // Example: a key the page accepted at t = 0 makes a command key at t = 150 ms return
            // true and stop there, while one at t = 250 ms goes on to the base control.
            if(lastShortcutKey.HasValue)
            {
                // Cancel
                if((DateTime.Now - lastShortcutKey.Value).TotalMilliseconds < 200)
                {
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ExWebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            var document = this.Document;
            if (document == null)
            {
                return;
            }

            int key = e.KeyValue;

            // 忽略功能键
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Menu: // Alt

                    return;
            }

            // 忽略特定组合
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.P:
                    // Ctrl+P, Ctrl+L and Ctrl+O are marked as input keys, so the control receives
                    // them as ordinary keys rather than preprocessing them as commands.
                    case Keys.L:
                    case Keys.O:
                        e.IsInputKey = true;
                        break;
                }
            }

            // 热键标识
            int flag = 0;

            // Uses the same bit values as KeyModifiers, e.g. Ctrl+Shift gives Control | Shift.
            if (e.Alt)
            {
                flag |= (int)KeyModifiers.Alt;
            }

            if (e.Control)
            {
                flag |= (int)KeyModifiers.Control;
            }

            if (e.Shift)
            {
                flag |= (int)KeyModifiers.Shift;
            }

            // 页面分发
            SendShortcutKey(document, key, flag);
        }

        private void SendShortcutKey(HtmlDocument document, int key, int flag)
        {
            try
            {
                // A script error, a missing function or a non-boolean return throws and is
                // swallowed by the catch, leaving lastShortcutKey unchanged.
                if ((bool)document.InvokeScript("shortcutKey", new object[] { key, flag }))
                {
                    lastShortcutKey = DateTime.Now;
                }
                else
                {
                    lastShortcutKey = null;
                }
            }
            catch
            {
            }
        }
    }
}
