/*
 * Lets the user set the server address and organisation number, stores both in the application
 * settings and closes with an OK result. The designer binds the combo box and text box to those
 * same settings, and the save handler validates the address before writing and persisting them.
 */
using System;
using System.Windows.Forms;

using com.cyrito.SmartERPDesktop.Properties;

namespace com.cyrito.SmartERPDesktop
{
    public partial class ConfigForm : Form
    {
        public ConfigForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // URL
            var str = cbUrl.Text;
            if (str == string.Empty)
            {
                cbUrl.Focus();
                return;
            }
            // 验证
            Uri uri;
            // Only an absolute URI passes; on failure the text is selected so it can be retyped,
            // and the dialog stays open with no result set.
            var success = Uri.TryCreate(str, UriKind.Absolute, out uri);
            if (!success)
            {
                cbUrl.Focus();
                cbUrl.SelectAll();
                return;
            }
            // 设置
            Settings.Default.app_url = uri.ToString();
            // An empty organisation number is stored as is, and MainForm then adds no org
            // parameter to the address.
            Settings.Default.app_org = textBoxOrg.Text.Trim();

            // 保存
            Settings.Default.Save();

            // 返回
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Lets through characters that Char.IsNumber accepts and character code 8; every other key
        /// press is marked handled and never reaches the text box.
        /// </summary>
        private void textBoxOrg_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
    }
}
