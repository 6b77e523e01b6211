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
            this.lblSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.txtVerProg = new System.Windows.Forms.TextBox();
            this.lblVerProg = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblSetTime = new System.Windows.Forms.Label();
            this.btnSet = new System.Windows.Forms.Button();
            this.btnNow = new System.Windows.Forms.Button();
            this.tmrClock = new System.Windows.Forms.Timer(this.components);
            this.lblSetDate = new System.Windows.Forms.Label();
            this.dtSetDate = new System.Windows.Forms.DateTimePicker();
            this.dtSetTime = new System.Windows.Forms.DateTimePicker();
            this.btnUploadFirmware = new System.Windows.Forms.Button();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.txtVerHmi = new System.Windows.Forms.TextBox();
            this.lblVerHmi = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSerial
            // 
            this.lblSerial.Location = new System.Drawing.Point(12, 9);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(100, 20);
            this.lblSerial.TabIndex = 0;
            this.lblSerial.Text = "Serial";
            this.lblSerial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // lblVerProg
            // 
            this.lblVerProg.Location = new System.Drawing.Point(12, 35);
            this.lblVerProg.Name = "lblVerProg";
            this.lblVerProg.Size = new System.Drawing.Size(100, 20);
            this.lblVerProg.TabIndex = 2;
            this.lblVerProg.Text = "Software Version";
            this.lblVerProg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDate
            // 
            this.txtDate.Location = new System.Drawing.Point(118, 88);
            this.txtDate.Name = "txtDate";
            this.txtDate.ReadOnly = true;
            this.txtDate.Size = new System.Drawing.Size(132, 20);
            this.txtDate.TabIndex = 7;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(12, 88);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(100, 20);
            this.lblDate.TabIndex = 6;
            this.lblDate.Text = "Date";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSetTime
            // 
            this.lblSetTime.Location = new System.Drawing.Point(12, 181);
            this.lblSetTime.Name = "lblSetTime";
            this.lblSetTime.Size = new System.Drawing.Size(100, 20);
            this.lblSetTime.TabIndex = 12;
            this.lblSetTime.Text = "Time";
            this.lblSetTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // tmrClock
            // 
            this.tmrClock.Interval = 1000;
            this.tmrClock.Tick += new System.EventHandler(this.tmrClock_Tick);
            // 
            // lblSetDate
            // 
            this.lblSetDate.Location = new System.Drawing.Point(12, 155);
            this.lblSetDate.Name = "lblSetDate";
            this.lblSetDate.Size = new System.Drawing.Size(100, 20);
            this.lblSetDate.TabIndex = 10;
            this.lblSetDate.Text = "Date";
            this.lblSetDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // lblTime
            // 
            this.lblTime.Location = new System.Drawing.Point(12, 114);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(100, 20);
            this.lblTime.TabIndex = 8;
            this.lblTime.Text = "Time";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtVerHmi
            // 
            this.txtVerHmi.Location = new System.Drawing.Point(118, 62);
            this.txtVerHmi.Name = "txtVerHmi";
            this.txtVerHmi.ReadOnly = true;
            this.txtVerHmi.Size = new System.Drawing.Size(132, 20);
            this.txtVerHmi.TabIndex = 5;
            // 
            // lblVerHmi
            // 
            this.lblVerHmi.Location = new System.Drawing.Point(12, 61);
            this.lblVerHmi.Name = "lblVerHmi";
            this.lblVerHmi.Size = new System.Drawing.Size(100, 20);
            this.lblVerHmi.TabIndex = 4;
            this.lblVerHmi.Text = "HMI Version";
            this.lblVerHmi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DeviceInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 355);
            this.Controls.Add(this.txtVerHmi);
            this.Controls.Add(this.lblVerHmi);
            this.Controls.Add(this.txtTime);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.btnUploadFirmware);
            this.Controls.Add(this.dtSetTime);
            this.Controls.Add(this.dtSetDate);
            this.Controls.Add(this.lblSetDate);
            this.Controls.Add(this.btnNow);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.lblSetTime);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.txtVerProg);
            this.Controls.Add(this.lblVerProg);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.lblSerial);
            this.Name = "DeviceInfoForm";
            this.Text = "Device";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.TextBox txtVerProg;
        private System.Windows.Forms.Label lblVerProg;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblSetTime;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.Button btnNow;
        private System.Windows.Forms.Timer tmrClock;
        private System.Windows.Forms.Label lblSetDate;
        private System.Windows.Forms.DateTimePicker dtSetDate;
        private System.Windows.Forms.DateTimePicker dtSetTime;
        private System.Windows.Forms.Button btnUploadFirmware;
        private System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.TextBox txtVerHmi;
        private System.Windows.Forms.Label lblVerHmi;
    }
}
