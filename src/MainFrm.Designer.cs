namespace Update
{
    partial class MainFrm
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labMessage = new System.Windows.Forms.Label();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lable6 = new System.Windows.Forms.Label();
            this.txtNewFileAddress = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtVersionAddress = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ckCheck = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtVersionFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labMessage);
            this.groupBox1.Controls.Add(this.pBar);
            this.groupBox1.Location = new System.Drawing.Point(6, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(459, 77);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "升级信息";
            // 
            // labMessage
            // 
            this.labMessage.AutoSize = true;
            this.labMessage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labMessage.ForeColor = System.Drawing.Color.Red;
            this.labMessage.Location = new System.Drawing.Point(12, 50);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(84, 14);
            this.labMessage.TabIndex = 1;
            this.labMessage.Text = "准备升级...";
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(10, 17);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(431, 23);
            this.pBar.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lable6);
            this.groupBox2.Controls.Add(this.txtNewFileAddress);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.txtVersionAddress);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.ckCheck);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtVersionFile);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(6, 94);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(459, 134);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "升级设置";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(311, 107);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(113, 12);
            this.label8.TabIndex = 13;
            this.label8.Text = "非特殊情况请勿修改";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Blue;
            this.label7.Location = new System.Drawing.Point(311, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(113, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "非特殊情况请勿修改";
            // 
            // lable6
            // 
            this.lable6.AutoSize = true;
            this.lable6.ForeColor = System.Drawing.Color.Blue;
            this.lable6.Location = new System.Drawing.Point(310, 20);
            this.lable6.Name = "lable6";
            this.lable6.Size = new System.Drawing.Size(143, 12);
            this.lable6.TabIndex = 10;
            this.lable6.Text = "无需目录,默认程序根目录";
            // 
            // txtNewFileAddress
            // 
            this.txtNewFileAddress.Location = new System.Drawing.Point(123, 101);
            this.txtNewFileAddress.Name = "txtNewFileAddress";
            this.txtNewFileAddress.ReadOnly = true;
            this.txtNewFileAddress.Size = new System.Drawing.Size(182, 21);
            this.txtNewFileAddress.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "升级文件检测地址:";
            // 
            // txtVersionAddress
            // 
            this.txtVersionAddress.Location = new System.Drawing.Point(123, 74);
            this.txtVersionAddress.Name = "txtVersionAddress";
            this.txtVersionAddress.ReadOnly = true;
            this.txtVersionAddress.Size = new System.Drawing.Size(182, 21);
            this.txtVersionAddress.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "新版本检测地址:";
            // 
            // ckCheck
            // 
            this.ckCheck.AutoSize = true;
            this.ckCheck.Checked = true;
            this.ckCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckCheck.Location = new System.Drawing.Point(123, 46);
            this.ckCheck.Name = "ckCheck";
            this.ckCheck.Size = new System.Drawing.Size(72, 16);
            this.ckCheck.TabIndex = 5;
            this.ckCheck.Text = "开启检测";
            this.ckCheck.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "启动时检测升级:";
            // 
            // txtVersionFile
            // 
            this.txtVersionFile.Location = new System.Drawing.Point(123, 17);
            this.txtVersionFile.Name = "txtVersionFile";
            this.txtVersionFile.Size = new System.Drawing.Size(182, 21);
            this.txtVersionFile.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "程序版本文件名:";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(318, 234);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(101, 25);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存配置(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(471, 260);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统更新";
            this.Load += new System.EventHandler(this.Update_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labMessage;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtNewFileAddress;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtVersionAddress;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckCheck;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtVersionFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lable6;
        private System.Windows.Forms.Button btnSave;
    }
}
