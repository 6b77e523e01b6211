namespace NORRENO.Basic
{
    partial class SettingResetForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRestoreSystem = new System.Windows.Forms.Button();
            this.btnRestoreIo = new System.Windows.Forms.Button();
            this.btnRestoreCommunication = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnRestoreSystem
            // 
            this.btnRestoreSystem.Location = new System.Drawing.Point(12, 16);
            this.btnRestoreSystem.Name = "btnRestoreSystem";
            this.btnRestoreSystem.Size = new System.Drawing.Size(220, 46);
            this.btnRestoreSystem.TabIndex = 0;
            this.btnRestoreSystem.Text = "Restore System Settings";
            this.btnRestoreSystem.UseVisualStyleBackColor = true;
            this.btnRestoreSystem.Click += new System.EventHandler(this.btnRestoreSystem_Click);
            // 
            // btnRestoreIo
            // 
            this.btnRestoreIo.Location = new System.Drawing.Point(12, 68);
            this.btnRestoreIo.Name = "btnRestoreIo";
            this.btnRestoreIo.Size = new System.Drawing.Size(220, 46);
            this.btnRestoreIo.TabIndex = 1;
            this.btnRestoreIo.Text = "Restore Function IO Settings";
            this.btnRestoreIo.UseVisualStyleBackColor = true;
            this.btnRestoreIo.Click += new System.EventHandler(this.btnRestoreIo_Click);
            // 
            // btnRestoreCommunication
            // 
            this.btnRestoreCommunication.Location = new System.Drawing.Point(12, 120);
            this.btnRestoreCommunication.Name = "btnRestoreCommunication";
            this.btnRestoreCommunication.Size = new System.Drawing.Size(220, 46);
            this.btnRestoreCommunication.TabIndex = 2;
            this.btnRestoreCommunication.Text = "Restore Communication Settings";
            this.btnRestoreCommunication.UseVisualStyleBackColor = true;
            this.btnRestoreCommunication.Click += new System.EventHandler(this.btnRestoreCommunication_Click);
            // 
            // SettingResetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 383);
            this.Controls.Add(this.btnRestoreCommunication);
            this.Controls.Add(this.btnRestoreIo);
            this.Controls.Add(this.btnRestoreSystem);
            this.Name = "SettingResetForm";
            this.Text = "Setting Reset";
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnRestoreSystem;
        private System.Windows.Forms.Button btnRestoreIo;
        private System.Windows.Forms.Button btnRestoreCommunication;
    }
}
