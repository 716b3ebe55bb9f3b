using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrineBex.RenveTia.Objects
{
    public partial class SendEmail : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox tb_To;
        private System.Windows.Forms.TextBox tb_Cc;
        private System.Windows.Forms.TextBox tb_Bcc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_Subject;
        private System.Windows.Forms.TextBox tb_Body;
        private System.Windows.Forms.Button b_Cancel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_Attachments;
        private System.Windows.Forms.Button b_AddAttachment;
        List<string> groupList = new List<string>();
        List<DisplayValueObject[]> itemList = new List<DisplayValueObject[]>();
        private Button b_To;
        private Button b_Cc;
        private Button b_Bcc;
        private Button b_Send;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tb_To = new System.Windows.Forms.TextBox();
            this.tb_Cc = new System.Windows.Forms.TextBox();
            this.tb_Bcc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_Subject = new System.Windows.Forms.TextBox();
            this.tb_Body = new System.Windows.Forms.TextBox();
            this.b_Cancel = new System.Windows.Forms.Button();
            this.b_Send = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_Attachments = new System.Windows.Forms.TextBox();
            this.b_AddAttachment = new System.Windows.Forms.Button();
            this.b_To = new System.Windows.Forms.Button();
            this.b_Cc = new System.Windows.Forms.Button();
            this.b_Bcc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tb_To
            // 
            this.tb_To.Location = new System.Drawing.Point(87, 6);
            this.tb_To.Name = "tb_To";
            this.tb_To.Size = new System.Drawing.Size(599, 20);
            this.tb_To.TabIndex = 0;
            // 
            // tb_Cc
            // 
            this.tb_Cc.Location = new System.Drawing.Point(87, 35);
            this.tb_Cc.Name = "tb_Cc";
            this.tb_Cc.Size = new System.Drawing.Size(599, 20);
            this.tb_Cc.TabIndex = 2;
            // 
            // tb_Bcc
            // 
            this.tb_Bcc.Location = new System.Drawing.Point(87, 64);
            this.tb_Bcc.Name = "tb_Bcc";
            this.tb_Bcc.Size = new System.Drawing.Size(599, 20);
            this.tb_Bcc.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Subject:";
            // 
            // tb_Subject
            // 
            this.tb_Subject.Location = new System.Drawing.Point(87, 90);
            this.tb_Subject.Name = "tb_Subject";
            this.tb_Subject.Size = new System.Drawing.Size(599, 20);
            this.tb_Subject.TabIndex = 7;
            // 
            // tb_Body
            // 
            this.tb_Body.Location = new System.Drawing.Point(15, 155);
            this.tb_Body.Multiline = true;
            this.tb_Body.Name = "tb_Body";
            this.tb_Body.Size = new System.Drawing.Size(671, 336);
            this.tb_Body.TabIndex = 8;
            // 
            // b_Cancel
            // 
            this.b_Cancel.Location = new System.Drawing.Point(611, 497);
            this.b_Cancel.Name = "b_Cancel";
            this.b_Cancel.Size = new System.Drawing.Size(75, 23);
            this.b_Cancel.TabIndex = 9;
            this.b_Cancel.Text = "Cancel";
            this.b_Cancel.UseVisualStyleBackColor = true;
            this.b_Cancel.Click += new System.EventHandler(this.b_Cancel_Click);
            // 
            // b_Send
            // 
            this.b_Send.Location = new System.Drawing.Point(530, 497);
            this.b_Send.Name = "b_Send";
            this.b_Send.Size = new System.Drawing.Size(75, 23);
            this.b_Send.TabIndex = 10;
            this.b_Send.Text = "Send";
            this.b_Send.UseVisualStyleBackColor = true;
            this.b_Send.Click += new System.EventHandler(this.b_Send_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Attachments:";
            // 
            // tb_Attachments
            // 
            this.tb_Attachments.Location = new System.Drawing.Point(87, 116);
            this.tb_Attachments.Name = "tb_Attachments";
            this.tb_Attachments.Size = new System.Drawing.Size(518, 20);
            this.tb_Attachments.TabIndex = 12;
            // 
            // b_AddAttachment
            // 
            this.b_AddAttachment.Location = new System.Drawing.Point(611, 114);
            this.b_AddAttachment.Name = "b_AddAttachment";
            this.b_AddAttachment.Size = new System.Drawing.Size(75, 23);
            this.b_AddAttachment.TabIndex = 13;
            this.b_AddAttachment.Text = "Add...";
            this.b_AddAttachment.UseVisualStyleBackColor = true;
            this.b_AddAttachment.Click += new System.EventHandler(this.b_AddAttachment_Click);
            // 
            // b_To
            // 
            this.b_To.Location = new System.Drawing.Point(15, 4);
            this.b_To.Name = "b_To";
            this.b_To.Size = new System.Drawing.Size(66, 23);
            this.b_To.TabIndex = 14;
            this.b_To.Text = "To...";
            this.b_To.UseVisualStyleBackColor = true;
            this.b_To.Click += new System.EventHandler(this.b_AddressManager_Click);
            // 
            // b_Cc
            // 
            this.b_Cc.Location = new System.Drawing.Point(15, 33);
            this.b_Cc.Name = "b_Cc";
            this.b_Cc.Size = new System.Drawing.Size(66, 23);
            this.b_Cc.TabIndex = 15;
            this.b_Cc.Text = "Cc...";
            this.b_Cc.UseVisualStyleBackColor = true;
            this.b_Cc.Click += new System.EventHandler(this.b_AddressManager_Click);
            // 
            // b_Bcc
            // 
            this.b_Bcc.Location = new System.Drawing.Point(15, 62);
            this.b_Bcc.Name = "b_Bcc";
            this.b_Bcc.Size = new System.Drawing.Size(66, 23);
            this.b_Bcc.TabIndex = 16;
            this.b_Bcc.Text = "Bcc...";
            this.b_Bcc.UseVisualStyleBackColor = true;
            this.b_Bcc.Click += new System.EventHandler(this.b_AddressManager_Click);
            // 
            // SendEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 532);
            this.ControlBox = false;
            this.Controls.Add(this.b_Bcc);
            this.Controls.Add(this.b_Cc);
            this.Controls.Add(this.b_To);
            this.Controls.Add(this.b_AddAttachment);
            this.Controls.Add(this.tb_Attachments);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.b_Send);
            this.Controls.Add(this.b_Cancel);
            this.Controls.Add(this.tb_Body);
            this.Controls.Add(this.tb_Subject);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tb_Bcc);
            this.Controls.Add(this.tb_Cc);
            this.Controls.Add(this.tb_To);
            this.Name = "SendEmail";
            this.Text = "SendEmail";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
