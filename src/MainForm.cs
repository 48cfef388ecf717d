/*
 * Hosts the web application in a browser control and exposes its public methods to page script, so
 * the page can drive an RFID card device and silent printing. On load it registers two global
 * hotkeys, then either forces the configuration dialog when no server address is stored or
 * navigates to the stored address with the organisation number appended. The RFID methods share
 * one device object and each returns a serialized JSResult for the script to parse. Ctrl+Shift+P
 * writes browser and page-setup values to the current user's registry before opening the page
 * setup dialog.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using com.cyrito.SmartERPDesktop.Properties;
using System.Diagnostics;
using com.cyrito.SmartERPDesktop.Tools;
using com.cyrito.SmartERPDesktop.Tools.RFID;


namespace com.cyrito.SmartERPDesktop
{
    /// <summary>
    /// 主窗口
    /// </summary>
    [ComVisible(true)]
    public partial class MainForm : Form
    {
        /// <summary>
        /// Shared by every location method; each of ReadLocation, TakeLocation and CancelLocation
        /// checks Ready and falls back to Setup before touching the device.
        /// </summary>
        IRFID rfid;
        HotkeyHelper hotKeyHelper;
        /// <summary>
        /// Second, hidden browser used only for silent printing; created on the first PrintDirect
        /// call and reused afterwards, so its DocumentCompleted handler is attached once.
        /// </summary>
        WebBrowser printBrowser;

        public MainForm()
        {
            InitializeComponent();

            // Must be assigned before SetupLocation runs, since that method calls Setup on it.
            rfid = new XinHai();

            // Tries the device once at start; the JSON result is discarded, and later location
            // calls retry Setup whenever the device is not ready.
            SetupLocation();
          
            // Makes this form's public methods callable from page script through window.external;
            // the WebBrowser control requires that object to be COM-visible, which is why the
            // class carries ComVisible(true).
            webBrowser1.ObjectForScripting = this;
            webBrowser1.DocumentCompleted += webBrowser1_DocumentCompleted;
            // The full_screen setting picks a borderless, topmost, maximized window; otherwise the
            // window is sized by hand to the primary screen's working area.
            if (Settings.Default.full_screen)
            {
                this.TopMost = true;
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
                this.WindowState = FormWindowState.Normal;
                this.StartPosition = FormStartPosition.Manual;

                var mWidth = this.DefaultMargin.Left + this.DefaultMargin.Right + 1;
                var mHeight = this.DefaultMargin.Top + this.DefaultMargin.Bottom + 1;

                // Example: if DefaultMargin is 3 on each side, mWidth and mHeight are both 7, so
                // with a 1920 x 1040 working area the form sits at x = -7 and measures 1934 x
                // 1047, pushing its side borders just off screen.
                this.Left = -mWidth;
                this.Top = 0;
                this.Size = new System.Drawing.Size(
                    System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Width + 2 * mWidth,
                    System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Height + mHeight);
            }
        }

        /// <summary>
        /// Pairs with LoadSmartERP, which shows the progress bar and starts its marquee before
        /// navigating.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            progressBar1.Visible = false;
            progressBar1.MarqueeAnimationSpeed = 0;
        }

        protected override void WndProc(ref Message message)
        {
            // The low four bits of WParam are masked off before comparing; when the rest equals
            // 0xF010 the message is dropped before the base procedure, so that command has no
            // effect on this window.
            if (message.Msg == 0x0112)
            {
                int wparam = message.WParam.ToInt32() & 0xfff0;
                if (wparam == 0xF010)
                {
                    return;
                }
            }
            base.WndProc(ref message);
        }

        /// <summary>
        /// 载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Registers against this form's window handle; the helper also installs itself as a
            // message filter, which MainForm_FormClosed removes through UnregisterHotkeys.
            hotKeyHelper = new HotkeyHelper(this.Handle);
            hotKeyHelper.OnHotkey += hotKeyHelper_OnHotkey;

            // 配置快捷键
            hotKeyHelper.RegisterHotkey(Keys.P, KeyModifiers.Control | KeyModifiers.Shift);// Ctrl + Shift + P
            hotKeyHelper.RegisterHotkey(Keys.S, KeyModifiers.Control | KeyModifiers.Shift); // Ctrl + Shift + S

            // First run with no stored address: the dialog opens without a control box, and
            // closing it without saving ends the application.
            if (string.IsNullOrEmpty(Settings.Default.app_url))
            {
                // 强行加载
                LoadConfigForm(true);
            }
            else
            {
                LoadSmartERP();
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        /// <param name="key"></param>
        void hotKeyHelper_OnHotkey(HotKey key)
        {
            if (key.Key == Keys.P)
            { // Ctrl + Shift + P
                // 直接跳过，由于webBrowser控件调用的是IE内核，如果你没有在IE控件是指IE默认版本，这里默认是11
                int BrowserVer = webBrowser1.Version.Major;       /*获取当前Webbrowser控件的  IE内核的默认版本 */
                // Chosen from the control's major version, e.g. Version.Major 11 gives 11001, 8
                // gives 8888, and anything below 8 gives 7000.
                int RegVal;

                // webBrowser 控件默认版本(WB_FEATURE_BROWSER_EMULATION_DEFAULT=7000)，会导致打印显示不全，此处需要强行指定版本
                //   windows 8 或者 Windows NT 6.2 版本会导致版本下降，戒之
                //  设置 WebBrowser 控件 浏览器特征版本（最高IE11）（官方文档：https://msdn.microsoft.com/en-us/library/ee330730.aspx）,
                //  WebBrowser 控件正确版本对照表（参考：https://en.wikipedia.org/wiki/Internet_Explorer_version_history）                                                                                          
                if (BrowserVer >= 11)
                    RegVal = 11001; /*设置webbrowser的internet特性为IE11 */
                else if (BrowserVer == 10)
                    RegVal = 10001;
                else if (BrowserVer == 9)
                    RegVal = 9999;
                else if (BrowserVer == 8)
                    RegVal = 8888;
                else
                    RegVal = 7000;      /*7000为WB_FEATURE_BROWSER_EMULATION_DEFAULT*/  //WinXP下默认是使用IE7，Win7下是Ie默认版本

                // Any registry failure is swallowed, so the page setup dialog below still opens.
                try
                {
                    var key1 = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
                    // The value name is the running process name plus .exe, e.g. a process named
                    // App writes App.exe.
                    key1.SetValue(Process.GetCurrentProcess().ProcessName + ".exe", RegVal, RegistryValueKind.DWord);
                    key1.Close();

                    // 页面设置，恢复空白
                    using (var key2 = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\PageSetup"))
                    {
                        // Empty header and footer, zero margins and no shrink-to-fit, as stored
                        // for the current user's page setup.
                        key2.SetValue("footer", string.Empty);
                        key2.SetValue("header", string.Empty);
                        key2.SetValue("margin_bottom", 0);
                        key2.SetValue("margin_left", 0);
                        key2.SetValue("margin_right", 0);
                        key2.SetValue("margin_top", 0);
                        key2.SetValue("Shrink_To_Fit", "no");//开起页面缩放
                    }
                }
                catch
                {

                }

                // 加载
                if (webBrowser1.Document != null)
                {
                    // Only opened when a page is loaded.
                    webBrowser1.ShowPageSetupDialog();
                }
            }
            else if (key.Key == Keys.S)
            { // Ctrl + Shift + S
                LoadConfigForm();
            }
        }

        /// <summary>
        /// With init true, a result other than OK closes this form, and since Program runs this
        /// form through Application.Run, that ends the application.
        /// </summary>
        private void LoadConfigForm(bool init = false)
        {
            var form = new ConfigForm();
            if (init)
            {
                form.ControlBox = false;
            }

            var result = form.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // once its result is read.
            form.Dispose();
            if (result == DialogResult.OK)
            {
                // Reads the settings the dialog just saved, so a new address or organisation takes
                // effect at once.
                LoadSmartERP();
            }
            else
            {
                // 退出系统
                if (init)
                    this.Close();
            }
        }

        private void LoadSmartERP()
        {
            string url = Settings.Default.app_url, org = Settings.Default.app_org;
            if (!string.IsNullOrEmpty(org))
            {
                if (url.IndexOf('?') == -1)
                {
                    url += "?";
                }
                else
                {
                    url += "&";
                }

                url += "org=" + org;
            }

            // Shown until webBrowser1_DocumentCompleted hides it and stops the marquee.
            progressBar1.MarqueeAnimationSpeed = 20;
            progressBar1.Visible = true;

            webBrowser1.Url = new Uri(url);
        }

        /// <summary>
        /// 打印机快速打印
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public bool PrintDirect(string url)
        {
            if (printBrowser == null)
            {
                printBrowser = new WebBrowser();
                printBrowser.ScriptErrorsSuppressed = true;
                printBrowser.DocumentCompleted += printBrowser_DocumentCompleted;
            }

            if (!url.Contains("quick=1"))
            {
                if (url.Contains("?"))
                {
                    url += "&quick=1";
                }
                else
                {
                    url += "?quick=1";
                }
            }

            printBrowser.Navigate(url);

            // True only means navigation was started; printing happens later in
            // printBrowser_DocumentCompleted, and its errors surface there as a message box.
            return true;
        }

        void printBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted can fire for frames before the whole page is done; printing waits
            // until the browser reports Complete.
            if (printBrowser.ReadyState == WebBrowserReadyState.Complete)
            {
                try
                {
                    // ActiveXInstance is the underlying browser COM object, called late-bound
                    // through dynamic with the print command and the option not to prompt the
                    // user, so no print dialog is shown.
                    dynamic shellBrowser = printBrowser.ActiveXInstance;
                    shellBrowser.ExecWB(COMHelper.OLECMDID.OLECMDID_PRINT, COMHelper.OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER, null, null);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message, this.Text);
                }
            }
        }

        /// <summary>
        /// 设置位置参数
        /// </summary>
        /// <returns></returns>
        public string SetupLocation()
        {
            // Shared result pattern for the location methods: OK marks success, and on failure
            // Result carries the device's LastResultMessage.
            var result = new JSResult();

            if(rfid.Setup())
            {
                result.OK = true;
            }
            else
            {
                result.Result = rfid.LastResultMessage;
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 读取位置编码
        /// </summary>
        /// <returns></returns>
        public string ReadLocation()
        {
            var result = new JSResult();

            // Setup runs only when the device is not already ready; Retry is set once the device
            // is usable, so the script can tell a failed read from an unavailable device.
            if (rfid.Ready || rfid.Setup())
            {
                result.Retry = true;
                var cardNo = rfid.ReadCardNo();
                // A null card number means the read failed and LastResultMessage explains why.
                if (cardNo == null)
                {
                    result.Result = rfid.LastResultMessage;
                }
                else
                {
                    result.OK = true;
                    result.Result = cardNo.ToString();
                }
            }
            else
            {
                result.Result = rfid.LastResultMessage;
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 获取位置编码
        /// </summary>
        /// <returns></returns>
        public string TakeLocation(int hours = 0)
        {
            var result = new JSResult();

            if (rfid.Ready || rfid.Setup())
            {
                result.Retry = true;

                int cardNo = 0;
                // On success MakeCard fills cardNo through ref; hours is passed straight through
                // and defaults to 0.
                if (rfid.MakeCard(ref cardNo, hours))
                {
                    result.Result = cardNo.ToString();
                    result.OK = true;
                }
                else
                {
                    result.Result = rfid.LastResultMessage;
                }
            }
            else
            {
                result.Result = rfid.LastResultMessage;
                result.Retry = false;
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 撤销位置编码
        /// </summary>
        /// <returns></returns>
        public string CancelLocation()
        {
            var result = new JSResult();

            if (rfid.Ready || rfid.Setup())
            {
                result.Retry = true;

                int cardNo = 0;
                // On success CancelCard fills cardNo through ref with the cancelled card's number.
                if (rfid.CancelCard(ref cardNo))
                {
                    result.Result = cardNo.ToString();
                    result.OK = true;
                }
                else
                {
                    result.Result = rfid.LastResultMessage;
                }
            }
            else
            {
                result.Result = rfid.LastResultMessage;
                result.Retry = false;
            }

            return JsonConvert.SerializeObject(result);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the message filter and releases the hotkeys registered in MainForm_Load.
            this.hotKeyHelper.UnregisterHotkeys();
        }
    }
}
