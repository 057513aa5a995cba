/*
 * Collects new-game settings: a game-type code from five radio buttons, a duel flag and an
 * asteroid count. Clicking a radio button stores its code and re-evaluates the duel checkbox,
 * which only the last three options enable. Checking duel disables the asteroid controls. The Play
 * button reads the count and closes with DialogResult OK, and callers then read the three
 * properties.
 */
namespace LunarDestroyer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for NewGameForm.
	/// </summary>
	public class NewGameForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblHrac1;
		private System.Windows.Forms.Button btnHraj;
		/// <summary>
		/// Game-type code from 0 to 4, taken from the clicked button's name; it stays 0 if no
		/// button is clicked, matching rad0's initial check.
		/// </summary>
		private int iHracZac=0;
		private bool bDuelZac=false;
		/// <summary>
		/// Replaced on Play by the spinner value, which starts at 1 and is limited to 1 through 25.
		/// </summary>
		private int iPocetAst=10;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rad0;
		private System.Windows.Forms.RadioButton rad3;
		private System.Windows.Forms.RadioButton rad1;
		private System.Windows.Forms.RadioButton rad4;
		private System.Windows.Forms.RadioButton rad2;
		private System.Windows.Forms.CheckBox chkDuel;
		private System.Windows.Forms.Label lblPocetAst;
		private System.Windows.Forms.NumericUpDown numPocetAst;
		private System.ComponentModel.Container components = null;

		public NewGameForm()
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
			this.lblHrac1 = new System.Windows.Forms.Label();
			this.btnHraj = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rad0 = new System.Windows.Forms.RadioButton();
			this.rad3 = new System.Windows.Forms.RadioButton();
			this.rad1 = new System.Windows.Forms.RadioButton();
			this.rad4 = new System.Windows.Forms.RadioButton();
			this.rad2 = new System.Windows.Forms.RadioButton();
			this.chkDuel = new System.Windows.Forms.CheckBox();
			this.lblPocetAst = new System.Windows.Forms.Label();
			this.numPocetAst = new System.Windows.Forms.NumericUpDown();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPocetAst)).BeginInit();
			this.SuspendLayout();
			// 
			// lblHrac1
			// 
			this.lblHrac1.Font = new System.Drawing.Font("Verdana", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold))));
			this.lblHrac1.Location = new System.Drawing.Point(96, 32);
			this.lblHrac1.Name = "lblHrac1";
			this.lblHrac1.Size = new System.Drawing.Size(216, 48);
			this.lblHrac1.TabIndex = 0;
			this.lblHrac1.Text = "Typ Hry";
			this.lblHrac1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnHraj
			// 
			this.btnHraj.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnHraj.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
			this.btnHraj.Location = new System.Drawing.Point(144, 344);
			this.btnHraj.Name = "btnHraj";
			this.btnHraj.Size = new System.Drawing.Size(120, 23);
			this.btnHraj.TabIndex = 2;
			this.btnHraj.Text = "Hraj";
			this.btnHraj.Click += new System.EventHandler(this.btnHraj_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rad0);
			this.groupBox1.Controls.Add(this.rad3);
			this.groupBox1.Controls.Add(this.rad1);
			this.groupBox1.Controls.Add(this.rad4);
			this.groupBox1.Controls.Add(this.rad2);
			this.groupBox1.Location = new System.Drawing.Point(72, 96);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(264, 152);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			// 
			// rad0
			// 
			this.rad0.Checked = true;
			this.rad0.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.rad0.Location = new System.Drawing.Point(32, 24);
			this.rad0.Name = "rad0";
			this.rad0.TabIndex = 0;
			this.rad0.TabStop = true;
			this.rad0.Text = "1 Hráč";
			this.rad0.Click += new System.EventHandler(this.rad_Click);
			// 
			// rad3
			// 
			this.rad3.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.rad3.Location = new System.Drawing.Point(32, 64);
			this.rad3.Name = "rad3";
			this.rad3.TabIndex = 0;
			this.rad3.Text = "2 Hráči";
			this.rad3.Click += new System.EventHandler(this.rad_Click);
			// 
			// rad1
			// 
			this.rad1.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.rad1.Location = new System.Drawing.Point(152, 24);
			this.rad1.Name = "rad1";
			this.rad1.TabIndex = 0;
			this.rad1.Text = "1 Počítač";
			this.rad1.Click += new System.EventHandler(this.rad_Click);
			// 
			// rad4
			// 
			this.rad4.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.rad4.Location = new System.Drawing.Point(152, 64);
			this.rad4.Name = "rad4";
			this.rad4.TabIndex = 0;
			this.rad4.Text = "2 Počítače";
			this.rad4.Click += new System.EventHandler(this.rad_Click);
			// 
			// rad2
			// 
			this.rad2.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.rad2.Location = new System.Drawing.Point(64, 104);
			this.rad2.Name = "rad2";
			this.rad2.Size = new System.Drawing.Size(144, 24);
			this.rad2.TabIndex = 0;
			this.rad2.Text = "Hráč vs Počítač";
			this.rad2.Click += new System.EventHandler(this.rad_Click);
			// 
			// chkDuel
			// 
			this.chkDuel.Enabled = false;
			this.chkDuel.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
			this.chkDuel.Location = new System.Drawing.Point(80, 272);
			this.chkDuel.Name = "chkDuel";
			this.chkDuel.Size = new System.Drawing.Size(256, 24);
			this.chkDuel.TabIndex = 5;
			this.chkDuel.Text = "Duel (hra dvoch hráčov)";
			this.chkDuel.CheckedChanged += new System.EventHandler(this.chkDuel_CheckedChanged);
			// 
			// lblPocetAst
			// 
			this.lblPocetAst.Font = new System.Drawing.Font("Verdana", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
			this.lblPocetAst.Location = new System.Drawing.Point(80, 304);
			this.lblPocetAst.Name = "lblPocetAst";
			this.lblPocetAst.Size = new System.Drawing.Size(136, 23);
			this.lblPocetAst.TabIndex = 6;
			this.lblPocetAst.Text = "Počet Asteroidov";
			// 
			// numPocetAst
			// 
			this.numPocetAst.Location = new System.Drawing.Point(216, 304);
			this.numPocetAst.Maximum = new System.Decimal(new int[] {
																		25,
																		0,
																		0,
																		0});
			this.numPocetAst.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numPocetAst.Name = "numPocetAst";
			this.numPocetAst.ReadOnly = true;
			this.numPocetAst.TabIndex = 9;
			this.numPocetAst.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			// 
			// NewGameForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(392, 386);
			this.Controls.Add(this.numPocetAst);
			this.Controls.Add(this.lblPocetAst);
			this.Controls.Add(this.chkDuel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnHraj);
			this.Controls.Add(this.lblHrac1);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "NewGameForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Nová hra";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numPocetAst)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public int HracZac
		{
			get {return iHracZac;}
		}
		public bool DuelZac
		{
			get {return bDuelZac;}
		}
		public int PocetAst
		{
			get {return iPocetAst;}
		}
		private void btnHraj_Click(object sender, System.EventArgs e)
		{
			// The spinner is ReadOnly, so its text changes only through the arrows and stays in
			// range.
			iPocetAst = Convert.ToInt32(numPocetAst.Text);
			this.Close();
		}
		private void rad_Click(object sender, System.EventArgs e)
		{
			switch(((RadioButton)sender).Name)
			{
				case("rad0"):
					// By the time Click fires the radio is already checked, so the duel rules see
					// the new choice.
					chkDuel_CheckedChanged(sender, e);
					iHracZac = 0;
					break;
				case("rad1"):
					chkDuel_CheckedChanged(sender, e);
					iHracZac = 1;
					break;
				case("rad2"):
					chkDuel_CheckedChanged(sender, e);
					iHracZac = 2;
					break;
				case("rad3"):
					chkDuel_CheckedChanged(sender, e);
					iHracZac = 3;
					break;
				case("rad4"):
					chkDuel_CheckedChanged(sender, e);
					iHracZac = 4;
					break;
				default:
					chkDuel_CheckedChanged(sender, e);
					iHracZac = 0;
					break;
			}
		}

		private void chkDuel_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rad0.Checked || rad1.Checked)
			{
				chkDuel.Enabled = false;
				// Clearing Checked here can raise CheckedChanged again, which re-enters this
				// method once with consistent state.
				chkDuel.Checked = false;
			}
			else
				chkDuel.Enabled = true;
			bDuelZac = chkDuel.Checked;
			numPocetAst.Enabled = !chkDuel.Checked;
			lblPocetAst.Enabled =!chkDuel.Checked;
		}
	}
}
