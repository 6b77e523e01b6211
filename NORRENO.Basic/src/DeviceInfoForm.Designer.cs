namespace NORRENO.Basic
{
    partial class DeviceInfoForm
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.txtVerProg = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSet = new System.Windows.Forms.Button();
            this.btnNow = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.dtSetDate = new System.Windows.Forms.DateTimePicker();
            this.dtSetTime = new System.Windows.Forms.DateTimePicker();
            this.btnUploadFirmware = new System.Windows.Forms.Button();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtVerHmi = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Serial";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(118, 10);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.ReadOnly = true;
            this.txtSerial.Size = new System.Drawing.Size(132, 20);
            this.txtSerial.TabIndex = 1;
            // 
            // txtVerProg
            // 
            this.txtVerProg.Location = new System.Drawing.Point(118, 36);
            this.txtVerProg.Name = "txtVerProg";
            this.txtVerProg.ReadOnly = true;
            this.txtVerProg.Size = new System.Drawing.Size(132, 20);
            this.txtVerProg.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Software Version";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDate
            // 
            this.txtDate.Location = new System.Drawing.Point(118, 88);
            this.txtDate.Name = "txtDate";
            this.txtDate.ReadOnly = true;
            this.txtDate.Size = new System.Drawing.Size(132, 20);
            this.txtDate.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.TabIndex = 6;
            this.label4.Text = "Date";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 181);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 20);
            this.label5.TabIndex = 12;
            this.label5.Text = "Time";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(256, 157);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(155, 45);
            this.btnSet.TabIndex = 14;
            this.btnSet.Text = "Update device date/time";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // btnNow
            // 
            this.btnNow.Location = new System.Drawing.Point(118, 208);
            this.btnNow.Name = "btnNow";
            this.btnNow.Size = new System.Drawing.Size(47, 23);
            this.btnNow.TabIndex = 15;
            this.btnNow.Text = "Now";
            this.btnNow.UseVisualStyleBackColor = true;
            this.btnNow.Click += new System.EventHandler(this.btnNow_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 155);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 20);
            this.label6.TabIndex = 10;
            this.label6.Text = "Date";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtSetDate
            // 
            this.dtSetDate.CustomFormat = "yyyy MMM dd";
            this.dtSetDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtSetDate.Location = new System.Drawing.Point(118, 156);
            this.dtSetDate.Name = "dtSetDate";
            this.dtSetDate.Size = new System.Drawing.Size(132, 20);
            this.dtSetDate.TabIndex = 11;
            // 
            // dtSetTime
            // 
            this.dtSetTime.CustomFormat = "HH:mm:ss";
            this.dtSetTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtSetTime.Location = new System.Drawing.Point(118, 182);
            this.dtSetTime.Name = "dtSetTime";
            this.dtSetTime.ShowUpDown = true;
            this.dtSetTime.Size = new System.Drawing.Size(132, 20);
            this.dtSetTime.TabIndex = 13;
            // 
            // btnUploadFirmware
            // 
            this.btnUploadFirmware.Location = new System.Drawing.Point(118, 252);
            this.btnUploadFirmware.Name = "btnUploadFirmware";
            this.btnUploadFirmware.Size = new System.Drawing.Size(293, 32);
            this.btnUploadFirmware.TabIndex = 16;
            this.btnUploadFirmware.Text = "Upload device firmware";
            this.btnUploadFirmware.UseVisualStyleBackColor = true;
            this.btnUploadFirmware.Click += new System.EventHandler(this.btnUploadFirmware_Click);
            // 
            // txtTime
            // 
            this.txtTime.Location = new System.Drawing.Point(118, 114);
            this.txtTime.Name = "txtTime";
            this.txtTime.ReadOnly = true;
            this.txtTime.Size = new System.Drawing.Size(132, 20);
            this.txtTime.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "Time";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtVerHmi
            // 
            this.txtVerHmi.Location = new System.Drawing.Point(118, 62);
            this.txtVerHmi.Name = "txtVerHmi";
            this.txtVerHmi.ReadOnly = true;
            this.txtVerHmi.Size = new System.Drawing.Size(132, 20);
            this.txtVerHmi.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 61);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 20);
            this.label8.TabIndex = 4;
            this.label8.Text = "HMI Version";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DeviceInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 355);
            this.Controls.Add(this.txtVerHmi);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtTime);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnUploadFirmware);
            this.Controls.Add(this.dtSetTime);
            this.Controls.Add(this.dtSetDate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnNow);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtVerProg);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.label1);
            this.Name = "DeviceInfoForm";
            this.Text = "Device";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.TextBox txtVerProg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.Button btnNow;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dtSetDate;
        private System.Windows.Forms.DateTimePicker dtSetTime;
        private System.Windows.Forms.Button btnUploadFirmware;
        private System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtVerHmi;
        private System.Windows.Forms.Label label8;
    }
}
