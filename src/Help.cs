/*
 * Shows a fixed-size dialog whose constructor builds two tabs via InitializeComponent, each
 * holding a borderless read-only multiline text box: one with the game rules, one with the key
 * controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LunarDestroyer
{
	/// <summary>
	/// pomocny screen s tutorialom klavesov a popis startu
	/// </summary>

	public class Help : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both tab pages are added to this control, and index 0 is selected when the dialog opens.
		/// </summary>
		private System.Windows.Forms.TabControl tabContr1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Help()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Nothing shown assigns components, so this check skips it while it stays null.
				if(components != null)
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
			this.tabContr1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.tabContr1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabContr1
			// 
			this.tabContr1.Controls.Add(this.tabPage1);
			this.tabContr1.Controls.Add(this.tabPage2);
			this.tabContr1.Location = new System.Drawing.Point(8, 16);
			this.tabContr1.Name = "tabContr1";
			this.tabContr1.SelectedIndex = 0;
			this.tabContr1.Size = new System.Drawing.Size(376, 352);
			this.tabContr1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.textBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(368, 326);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Pravidlá";
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.Control;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBox1.ForeColor = System.Drawing.SystemColors.InfoText;
			this.textBox1.Location = new System.Drawing.Point(16, 16);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(336, 296);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "Úloha:\r\nVesmírnou loďou je treba zostreliť čo najviac asteroidov.\r\n\r\nV prí" +
				"pade hry dvoch hráčovje úlohou zostreliť nepriateľskú loď, ak to nie je duel tak" +
				" po nerozhodnom boji sa na konci ráta počet zostrelených asteroidov.\r\n\r\nZa kaž" +
				"dý asteroid dostáva hráč 1 bod.";
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.textBox2);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(368, 326);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Ovládanie";
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.SystemColors.Control;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBox2.ForeColor = System.Drawing.Color.Black;
			this.textBox2.Location = new System.Drawing.Point(16, 15);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(336, 296);
			this.textBox2.TabIndex = 1;
			this.textBox2.Text = "Ovládanie lodí:\r\n  Hráč 1\tkurzorové šípky a streľba klávesou L\r\n  Hráč 2\tklávesy W," +
				"A,S,D a streľba klávesou Q\r\n\r\nOvládanie hry:\r\n  F1\tZobrazenie nápovedy\r\n  F8\tPo" +
				"zastavenie hry\r\n  F9\tNová hra\r\n  F10\tKoniec hry";
			// 
			// Help
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(392, 386);
			this.Controls.Add(this.tabContr1);
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Help";
			this.Text = "Help";
			this.tabContr1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
