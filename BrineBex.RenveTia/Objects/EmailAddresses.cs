/*
 * A modal dialog for picking email recipients. Callers fill the To, Cc and Bcc boxes through the
 * constructor, register named groups of DisplayValueObject entries with AddGroup, and read the
 * three properties back after OK. Choosing a group lists each entry's Display text.
 * Double-clicking an entry, or pressing a To, Cc or Bcc button, appends that entry's Value plus ";
 * " to a box. The buttons also set which box later double-clicks fill, and with no entry selected
 * they append every entry of the group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BrineBex.RenveTia.Objects
{
	internal class EmailAddresses : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tb_To;
		private System.Windows.Forms.TextBox tb_Cc;
		private System.Windows.Forms.TextBox tb_Bcc;
		private System.Windows.Forms.Button b_Cancel;
		private System.Windows.Forms.Button b_Ok;
		private System.Windows.Forms.ListBox lb_Items;
		private System.Windows.Forms.ListBox lb_Groups;
		private System.Windows.Forms.Button b_To;
		private System.Windows.Forms.Button b_Cc;
		private System.Windows.Forms.Button b_Bcc;

		public string To
		{
			get { return tb_To.Text; }
			set 
			{ 
				tb_To.Text = value;
				// A non-blank value gets a trailing "; " so appended addresses stay separated:
				// "a@x" becomes "a@x; ", while "a@x;" and "" are left as they are.
				if(!tb_To.Text.Trim().Equals(""))
					if(!tb_To.Text.Trim().EndsWith(";"))
						tb_To.Text += "; ";
			}
		}

		public string Cc
		{
			get { return tb_Cc.Text; }
			set 
			{ 
				tb_Cc.Text = value;
				if(!tb_Cc.Text.Trim().Equals(""))
					if(!tb_Cc.Text.Trim().EndsWith(";"))
						tb_Cc.Text += "; ";
			}
		}

		public string Bcc
		{
			get { return tb_Bcc.Text; }
			set 
			{ 
				tb_Bcc.Text = value;
				if(!tb_Bcc.Text.Trim().Equals(""))
					if(!tb_Bcc.Text.Trim().EndsWith(";"))
						tb_Bcc.Text += "; ";
			}
		}
		/// <summary>
		/// Parallel to itemsList: the group at index i in lb_Groups owns the entries at
		/// itemsList[i], so the two lists are always added to together.
		/// </summary>
		private List<string> groupsList = new List<string>();
		private List<DisplayValueObject[]> itemsList = new List<DisplayValueObject[]>();
		/// <summary>
		/// Box that double-clicked entries go to, set by the last To, Cc or Bcc button press.
		/// </summary>
		private string focus = "TO";

		public EmailAddresses(string to, string cc, string bcc)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			To = to;
			Cc = cc;
			Bcc = bcc;
			RefreshGroups();
		}

		public void AddGroup(string groupname, DisplayValueObject[] items)
		{
			groupsList.Add(groupname);
			itemsList.Add(items);
			RefreshGroups();
		}

		public void RefreshGroups()
		{
			lb_Groups.Items.Clear();
			foreach(string g in groupsList)
				lb_Groups.Items.Add(g);
			lb_Items.Items.Clear();
			// Items stay disabled until a group is chosen, since an item index only has meaning
			// against the selected group.
			lb_Items.Enabled = false;
		}

		private void b_Ok_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void b_Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();		
		}

		private void lb_Groups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lb_Items.Items.Clear();
			lb_Items.Enabled = true;
			if (lb_Groups.SelectedIndex == -1)
			{
				lb_Items.Enabled = false;
			}
			else
			{
				// Entries are listed in array order, so lb_Items.SelectedIndex can later index the
				// same array to fetch the Value.
				foreach (DisplayValueObject o in itemsList[lb_Groups.SelectedIndex])
					lb_Items.Items.Add(o.Display);
			}
		}

		private void lb_Items_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{		
			// A null sender marks a call from a To, Cc or Bcc button. With a group chosen but no
			// entry selected, each entry is selected in turn and added through the recursive call,
			// which takes the single-entry branch. For a group of 3, three addresses are added and
			// the selection is then cleared.
			if(sender == null && lb_Items.SelectedIndex == -1 && lb_Groups.SelectedIndex != -1)
			{
				for(int i = 0; i < itemsList[lb_Groups.SelectedIndex].Length; i++)
				{
					lb_Items.SelectedIndex = i;
					lb_Items_MouseDoubleClick(null, null);
				}
				lb_Items.SelectedIndex = -1;
			}
			else if(lb_Items.SelectedIndex != -1)
			{
				DisplayValueObject[] o = itemsList[lb_Groups.SelectedIndex];
				string selected = o[lb_Items.SelectedIndex].Value;
				switch(focus.ToUpper())
				{		
					case "TO" :
						tb_To.Text += selected + "; ";
						break;
					case "CC" :
						tb_Cc.Text += selected + "; ";
						break;
					case "BCC" :
						tb_Bcc.Text += selected + "; ";
						break;
					default :
						tb_To.Text += selected + "; ";
						break;
				}

			}
		}

		private void b_To_Click(object sender, System.EventArgs e)
		{
			focus = "TO";
			lb_Items_MouseDoubleClick(null, null);
		}

		private void b_Cc_Click(object sender, System.EventArgs e)
		{
			focus = "CC";
			lb_Items_MouseDoubleClick(null, null);
		}

		private void b_Bcc_Click(object sender, System.EventArgs e)
		{
			focus = "BCC";
			lb_Items_MouseDoubleClick(null, null);
		}
	

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tb_To = new System.Windows.Forms.TextBox();
			this.tb_Cc = new System.Windows.Forms.TextBox();
			this.tb_Bcc = new System.Windows.Forms.TextBox();
			this.b_Cancel = new System.Windows.Forms.Button();
			this.b_Ok = new System.Windows.Forms.Button();
			this.lb_Items = new System.Windows.Forms.ListBox();
			this.lb_Groups = new System.Windows.Forms.ListBox();
			this.b_To = new System.Windows.Forms.Button();
			this.b_Cc = new System.Windows.Forms.Button();
			this.b_Bcc = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tb_To
			// 
			this.tb_To.Location = new System.Drawing.Point(93, 258);
			this.tb_To.Name = "tb_To";
			this.tb_To.Size = new System.Drawing.Size(460, 20);
			this.tb_To.TabIndex = 3;
			// 
			// tb_Cc
			// 
			this.tb_Cc.Location = new System.Drawing.Point(93, 287);
			this.tb_Cc.Name = "tb_CC";
			this.tb_Cc.Size = new System.Drawing.Size(460, 20);
			this.tb_Cc.TabIndex = 4;
			// 
			// tb_Bcc
			// 
			this.tb_Bcc.Location = new System.Drawing.Point(93, 316);
			this.tb_Bcc.Name = "tb_BCC";
			this.tb_Bcc.Size = new System.Drawing.Size(460, 20);
			this.tb_Bcc.TabIndex = 5;
			// 
			// b_Cancel
			// 
			this.b_Cancel.Location = new System.Drawing.Point(478, 343);
			this.b_Cancel.Name = "b_Cancel";
			this.b_Cancel.Size = new System.Drawing.Size(75, 23);
			this.b_Cancel.TabIndex = 8;
			this.b_Cancel.Text = "Cancel";
			this.b_Cancel.UseVisualStyleBackColor = true;
			this.b_Cancel.Click += new System.EventHandler(this.b_Cancel_Click);
			// 
			// b_Ok
			// 
			this.b_Ok.Location = new System.Drawing.Point(397, 343);
			this.b_Ok.Name = "b_Ok";
			this.b_Ok.Size = new System.Drawing.Size(75, 23);
			this.b_Ok.TabIndex = 9;
			this.b_Ok.Text = "OK";
			this.b_Ok.UseVisualStyleBackColor = true;
			this.b_Ok.Click += new System.EventHandler(this.b_Ok_Click);
			// 
			// lb_Items
			// 
			this.lb_Items.FormattingEnabled = true;
			this.lb_Items.Location = new System.Drawing.Point(208, 12);
			this.lb_Items.Name = "lb_Items";
			this.lb_Items.Size = new System.Drawing.Size(345, 238);
			this.lb_Items.TabIndex = 10;
			this.lb_Items.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_Items_MouseDoubleClick);
			// 
			// lb_Groups
			// 
			this.lb_Groups.FormattingEnabled = true;
			this.lb_Groups.Location = new System.Drawing.Point(12, 12);
			this.lb_Groups.Name = "lb_Groups";
			this.lb_Groups.Size = new System.Drawing.Size(190, 238);
			this.lb_Groups.TabIndex = 11;
			this.lb_Groups.SelectedIndexChanged += new System.EventHandler(this.lb_Groups_SelectedIndexChanged);
			// 
			// b_To
			// 
			this.b_To.Location = new System.Drawing.Point(12, 256);
			this.b_To.Name = "b_To";
			this.b_To.Size = new System.Drawing.Size(75, 23);
			this.b_To.TabIndex = 12;
			this.b_To.Text = "To - >";
			this.b_To.UseVisualStyleBackColor = true;
			this.b_To.Click += new System.EventHandler(this.b_To_Click);
			// 
			// b_Cc
			// 
			this.b_Cc.Location = new System.Drawing.Point(12, 285);
			this.b_Cc.Name = "b_Cc";
			this.b_Cc.Size = new System.Drawing.Size(75, 23);
			this.b_Cc.TabIndex = 13;
			this.b_Cc.Text = "Cc - >";
			this.b_Cc.UseVisualStyleBackColor = true;
			this.b_Cc.Click += new System.EventHandler(this.b_Cc_Click);
			// 
			// b_Bcc
			// 
			this.b_Bcc.Location = new System.Drawing.Point(12, 314);
			this.b_Bcc.Name = "b_Bcc";
			this.b_Bcc.Size = new System.Drawing.Size(75, 23);
			this.b_Bcc.TabIndex = 14;
			this.b_Bcc.Text = "Bcc - >";
			this.b_Bcc.UseVisualStyleBackColor = true;
			this.b_Bcc.Click += new System.EventHandler(this.b_Bcc_Click);
			// 
			// EmailAddresses
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(565, 377);
			this.ControlBox = false;
			this.Controls.Add(this.b_Bcc);
			this.Controls.Add(this.b_Cc);
			this.Controls.Add(this.b_To);
			this.Controls.Add(this.lb_Groups);
			this.Controls.Add(this.lb_Items);
			this.Controls.Add(this.b_Ok);
			this.Controls.Add(this.b_Cancel);
			this.Controls.Add(this.tb_Bcc);
			this.Controls.Add(this.tb_Cc);
			this.Controls.Add(this.tb_To);
			this.Name = "EmailAddresses";
			this.Text = "EmailAddresses";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
