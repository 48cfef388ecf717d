namespace com.cyrito.SmartERPDesktop
{
    partial class ConfigForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxOrg = new System.Windows.Forms.TextBox();
            this.cbUrl = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "服务器地址:";
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(156, 96);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(127, 43);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "机构编号:";
            // 
            // textBoxOrg
            // 
            this.textBoxOrg.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::com.cyrito.SmartERPDesktop.Properties.Settings.Default, "app_org", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxOrg.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxOrg.Location = new System.Drawing.Point(89, 58);
            this.textBoxOrg.Name = "textBoxOrg";
            this.textBoxOrg.Size = new System.Drawing.Size(100, 21);
            this.textBoxOrg.TabIndex = 3;
            this.textBoxOrg.Text = global::com.cyrito.SmartERPDesktop.Properties.Settings.Default.app_org;
            this.textBoxOrg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxOrg_KeyPress);
            // 
            // cbUrl
            // 
            this.cbUrl.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::com.cyrito.SmartERPDesktop.Properties.Settings.Default, "app_url", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbUrl.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.cbUrl.Items.AddRange(new object[] {
            "https://ct.erp.example/",
            "https://sa.erp.example/",
            "https://oc.erp.example/",
            "https://hk.erp.example/",
            "https://main.erp.example/",
            "http://localhost/"});
            this.cbUrl.Location = new System.Drawing.Point(89, 25);
            this.cbUrl.Name = "cbUrl";
            this.cbUrl.Size = new System.Drawing.Size(338, 20);
            this.cbUrl.TabIndex = 1;
            this.cbUrl.Text = global::com.cyrito.SmartERPDesktop.Properties.Settings.Default.app_url;
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 172);
            this.Controls.Add(this.textBoxOrg);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.cbUrl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "配置 SmartERP";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbUrl;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxOrg;
    }
}
