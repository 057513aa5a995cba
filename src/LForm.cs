/*
 * Runs a Windows Forms asteroid game. The timer ticks every 75 ms, checks end conditions and calls
 * Refresh; each paint then advances the scene one step through Space before drawing it.
 * Inicializuj builds the asteroid list and one or two ships from the mode, duel flag and asteroid
 * count chosen in NewGameForm. Ships, their shot arrays and the asteroids are shared fields that
 * the movement and collision methods change in place. Inactive asteroids are removed only while
 * painting. Until a game is started, paint shows a rising title instead.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace LunarDestroyer
{
	public class LForm : System.Windows.Forms.Form
	{
		//Premenne
		int NadpisPos=1;
		/// <summary>
		/// Selects title screen or game in LForm_Paint; set true once the New Game dialog closes,
		/// even when it was cancelled.
		/// </summary>
		bool bZac=false;
		bool bPauza=false;
		SpaceShip Hrac1=null;
		SpaceShip Hrac2=null;
		/// <summary>
		/// Game mode from NewGameForm, matched by the switch in Inicializuj: 0 one human, 1 one AI,
		/// 2 human and AI, 3 two humans, 4 two AI.
		/// </summary>
		int iHrac=0;
		/// <summary>
		/// In duel mode Inicializuj forces zero asteroids, and the tick only ends the game when
		/// ships are lost.
		/// </summary>
		bool bDuel=false;
		int iPocetAst=1;
		private System.Collections.ArrayList AsteroidList;
		/// <summary>
		/// Raised through ref in KolizieAstNaboje, one point per asteroid hit by that ship's shots;
		/// reset to zero by Inicializuj.
		/// </summary>
		int Skore1;
		int Skore2;

		//Object
		private System.Windows.Forms.MenuItem mnuNova;
		private System.Windows.Forms.MenuItem mnuUkonc;
		private System.Windows.Forms.MainMenu mnuLunar;
		private System.Windows.Forms.Timer Ltimer;
		private System.Windows.Forms.MenuItem mnuHra;
		private System.Windows.Forms.MenuItem mnuPomoc;
		private System.Windows.Forms.MenuItem mnuOhre;
		private System.Windows.Forms.MenuItem mnuNastavenia;
		private System.Windows.Forms.MenuItem mnuZotrvacnost;
		private System.Windows.Forms.MenuItem mnuPauza;
		private System.Windows.Forms.MenuItem mnuPom;
		private System.ComponentModel.IContainer components;
		
		public LForm()
		{
			// Must run before Inicializuj, which reads mnuZotrvacnost.Checked and the
			// ClientRectangle sized from ClientSize here.
			InitializeComponent();

			//Zabraneny blikaniu obrazu
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			Inicializuj();
		}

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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mnuLunar = new System.Windows.Forms.MainMenu();
			this.mnuHra = new System.Windows.Forms.MenuItem();
			this.mnuNova = new System.Windows.Forms.MenuItem();
			this.mnuUkonc = new System.Windows.Forms.MenuItem();
			this.mnuNastavenia = new System.Windows.Forms.MenuItem();
			this.mnuZotrvacnost = new System.Windows.Forms.MenuItem();
			this.mnuPomoc = new System.Windows.Forms.MenuItem();
			this.mnuOhre = new System.Windows.Forms.MenuItem();
			this.Ltimer = new System.Windows.Forms.Timer(this.components);
			this.mnuPom = new System.Windows.Forms.MenuItem();
			this.mnuPauza = new System.Windows.Forms.MenuItem();
			// 
			// mnuLunar
			// 
			this.mnuLunar.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuHra,
																					  this.mnuNastavenia,
																					  this.mnuPomoc});
			// 
			// mnuHra
			// 
			this.mnuHra.Index = 0;
			this.mnuHra.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuNova,
																					this.mnuPauza,
																					this.mnuUkonc});
			this.mnuHra.Text = "&Hra";
			// 
			// mnuNova
			// 
			this.mnuNova.Index = 0;
			this.mnuNova.Shortcut = System.Windows.Forms.Shortcut.F9;
			this.mnuNova.Text = "&Nová";
			this.mnuNova.Click += new System.EventHandler(this.mnuNova_Click);
			// 
			// mnuUkonc
			// 
			this.mnuUkonc.Index = 2;
			this.mnuUkonc.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.mnuUkonc.Text = "&Ukončiť";
			this.mnuUkonc.Click += new System.EventHandler(this.mnuUkonc_Click);
			// 
			// mnuNastavenia
			// 
			this.mnuNastavenia.Index = 1;
			this.mnuNastavenia.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.mnuZotrvacnost});
			this.mnuNastavenia.Text = "&Zotrvačnosť";
			// 
			// mnuZotrvacnost
			// 
			this.mnuZotrvacnost.Checked = true;
			this.mnuZotrvacnost.Index = 0;
			this.mnuZotrvacnost.Text = "Zotrvacnost striel";
			this.mnuZotrvacnost.Click += new System.EventHandler(this.mnuZotrvacnost_Click);
			// 
			// mnuPomoc
			// 
			this.mnuPomoc.Index = 2;
			this.mnuPomoc.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuOhre,
																					  this.mnuPom});
			this.mnuPomoc.Text = "&Pomoc";
			// 
			// mnuOhre
			// 
			this.mnuOhre.Index = 0;
			this.mnuOhre.Text = "&O hre";
			this.mnuOhre.Click += new System.EventHandler(this.mnuOhre_Click);
			// 
			// Ltimer
			// 
			this.Ltimer.Enabled = true;
			this.Ltimer.Tick += new System.EventHandler(this.Ltimer_Tick);
			// 
			// mnuPom
			// 
			this.mnuPom.Index = 1;
			this.mnuPom.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.mnuPom.Text = "&Pomoc";
			this.mnuPom.Click += new System.EventHandler(this.mnuPom_Click);
			// 
			// mnuPauza
			// 
			this.mnuPauza.Index = 1;
			this.mnuPauza.Shortcut = System.Windows.Forms.Shortcut.F8;
			this.mnuPauza.Text = "&Pauza";
			this.mnuPauza.Click += new System.EventHandler(this.mnuPauza_Click);
			// 
			// LForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.ForeColor = System.Drawing.Color.White;
			this.Menu = this.mnuLunar;
			this.Name = "LForm";
			this.Text = "The Lunar Destroyer";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LForm_KeyDown);
			this.Load += new System.EventHandler(this.LForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.LForm_Paint);

		}
		#endregion

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new LForm());
		}


		//Inicializuj
		public void Inicializuj()
		{
			// Overrides any asteroid count from the dialog, so a duel has only ships.
			if (bDuel==true) iPocetAst=0;

			//Skore
			Skore1=0;
			Skore2=0;

			//Inicializuj pocet a polohu astoridu
			System.Random Rnd1=new System.Random();
			AsteroidList=new ArrayList();

			int i,x,y;
			// An x inside the middle third is shifted left by a third, and y the same, so no
			// asteroid starts in the central column or row where ships spawn; with width 792,
			// x=400 becomes 400-264=136.
			for(i=0;i<iPocetAst;i++){
				x=Rnd1.Next(ClientRectangle.Width);
				if(x>ClientRectangle.Width/3) if(x<2*ClientRectangle.Width/3)
					x-=ClientRectangle.Width/3;

				y=Rnd1.Next(ClientRectangle.Height);
				if(y>ClientRectangle.Height/3) if(y<2*ClientRectangle.Height/3)
					y-=ClientRectangle.Height/3;

				AsteroidList.Add(new Asteroid(x,y,Rnd1.Next(360)));
			}

			//Inicializuj lode
			float fSmer=270;
			int iOd=50;
			Color cHrac1=Color.Aqua;
			Color cHrac2=Color.Red;
			switch(iHrac) {
				//Jeden hrac
				case 0: Hrac1=new HumanShip(ClientRectangle.Width/2,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer+90,cHrac1);
					Hrac2=null;
					break;

					//Len AI
				case 1: Hrac2=new ComputerShip(ClientRectangle.Width/2,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer+90,cHrac2);
					Hrac1=null;
					break;

					//Hrac s AI
				case 2: Hrac1=new HumanShip(ClientRectangle.Width/2-iOd,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer,cHrac1);
					Hrac2=new ComputerShip(ClientRectangle.Width/2+iOd,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer+180,cHrac2);
					break;

					//2 hraci
				case 3: Hrac1=new HumanShip(ClientRectangle.Width/2-iOd,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer,cHrac1);
					Hrac2=new HumanShip(ClientRectangle.Width/2+iOd,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer+180,cHrac2);
					break;

					//2 AI
				case 4: Hrac1=new ComputerShip(ClientRectangle.Width/2-iOd,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer,cHrac1);
					Hrac2=new ComputerShip(ClientRectangle.Width/2+iOd,ClientRectangle.Height/2,
					mnuZotrvacnost.Checked,fSmer+180,cHrac2);
					break;
			}
		}


		//Konec
		private void Koniec(string _meno)
		{
			// Stopping the timer first keeps later ticks from repeating the message; a new game or
			// a menu dialog restarts it.
			Ltimer.Stop();
			MessageBox.Show("Prehral"+_meno+" hrac!");
		}

		//Vyhra
		private void VyhraSoSkore(string _meno, int skore)
		{
			Ltimer.Stop();
			MessageBox.Show("Vyhral"+_meno+" hrac!\nDosiahol skore "+skore+".");
		}

		//Vyhra
		private void Vyhra(string _meno)
		{
			Ltimer.Stop();
			MessageBox.Show("Vyhral"+_meno+" hrac!");
		}

		#region Timer a jeho funkcie
		// Kedy casovac prebiehne
		private void Ltimer_Tick(System.Object sender, System.EventArgs e)
		{
			// Non-duel checks run in priority order, so at most one message per tick. The order is
			// both ships down, then ship 1 down, then ship 2 down (a win for player 1), then an
			// empty asteroid list decided by score.
			if (bDuel==false)
			{
				//Spolocny koniec
				if(Hrac1!=null && Hrac1.IsActive==false && Hrac2!=null && Hrac2.IsActive==false)
				{
					Koniec(" 1. ("+Skore1+") aj 2. ("+Skore2+")");
				}

				//Koniec hraca 1
				else if(Hrac1!=null && Hrac1.IsActive==false) Koniec(" 1.");

				//Vyhra hraca 1
				else if(Hrac2!=null && Hrac2.IsActive==false) Vyhra(" 1.");

				//Vsetky asteroidy znicene
				else if(AsteroidList!=null && AsteroidList.Count==0) {
					if(Skore1>Skore2) VyhraSoSkore(" 1",Skore1);
					else if(Skore1<Skore2) VyhraSoSkore(" 2",Skore2);
				}
			}
			else
			{
				//Obaja hraci znicen
				if(Hrac1!=null && Hrac1.IsActive==false && Hrac2!=null && Hrac2.IsActive==false)
					Koniec(" 1. aj 2.");

					//Hrac1 znicen
				else {
					// Reached only when at most one ship is down, so at most one of these messages
					// appears.
					if(Hrac1!=null && Hrac1.IsActive==false)
						Koniec(" 1");

					//Hrac2 znicen
					if(Hrac2!=null && Hrac2.IsActive==false)
						Koniec(" 2");
				}
		}
		// Repainting drives the simulation: LForm_Paint calls Space, so each tick advances the
		// game one step.
		this.Refresh();
		}
		
		//Strela hybsa
		private void PohniNaboj(Naboj Strela)
		{
			// VnutriStvorca wraps or pins the shot at the edges and returns true once its
			// edge-crossing budget is spent; only then is the shot deactivated.
			Strela.Pohyb();
			// Znici naboj vari vonkajsim okraju
			if (Strela.VnutriStvorca(ClientRectangle))
				Strela.Aktivny=false;
		}

		//Kolekcia pohni strelu
		private void KolPohniNabojeLode(Naboj[] Naboje, SpaceShip Lod1, SpaceShip Lod2)
		{
			// Each active shot is tested against both ships passed in, including the one that
			// fired it; null slots hold no shot.
			for(int i=0;i<Naboje.Length;i++)
				if(Naboje[i]!=null && Naboje[i].Aktivny){
					PohniNaboj(Naboje[i]);
					// Sleduj kolizie
					KolizieNabLod(Naboje[i],Lod1);
					KolizieNabLod(Naboje[i],Lod2);
				}
		}

		//Hraci pohnu
		private void PohniLodou(SpaceShip Lod)
		{
			if (Lod!=null && Lod.IsActive)
			{
				// Human ships move from their own state, while other ships are given the asteroid
				// list through Prezi. The result of the edge call is not used here.
				if(Lod.Hrac()) Lod.Pohyb();
				//Prezi
				else Lod.Prezi(AsteroidList);
				Lod.VnutriStvorca(ClientRectangle);
			}
		}

		//Asteroidy pohnu
		private void PohniAsteroidy(System.Collections.ArrayList Asteroidy)
		{
			foreach(Asteroid A in Asteroidy)
			{
				A.Move();
				A.VnutriStvorca(ClientRectangle);
			}
		}

		//Kedy strela strela do asteroidy
		private bool KolizieAstNab(Naboj Strela,Asteroid A)
		{
			if (Strela.NarazilDo(A.GetBounds(),A.AsteroidImg)==true)
			{
				A.Exploduje=true;
				Strela.Aktivny=false;
				return true;
			} else return false;
		}

		//Kolekcia astoroidov narazu
		private void KolizieAstNaboje(Naboj[] Naboje, Asteroid A, ref int skore)
		{
			// After a hit, A.Exploduje is true, so the remaining shots skip this asteroid and it
			// adds at most one point.
			foreach(Naboj S in Naboje)
				if(S!=null && S.Aktivny==true && A.Exploduje==false)
					if(KolizieAstNab(S,A)) skore++;
		}

		//Detekcia kolizii
		private void KolizieNabLod(Naboj Strela, SpaceShip Lod)
		{
			if (Lod!=null && Lod.IsActive==true && Strela.NarazilDo(Lod.GetBounds(),Lod.LodImg)==true)
			{
				Strela.Aktivny=false;
				Lod.IsActive=false;
			}
		}

		//Kolizie lodi s asteroidoma
		private void KolizieAstLod(Asteroid A,SpaceShip Lod)
		{
			if (Lod.NarazilDo(A.GetBounds(),A.AsteroidImg)==true)
			{
				A.Exploduje=true;
				Lod.IsActive=false;
			}
		}

		//Kolizie asteroidov
		private void KolizieAsteroidov(ArrayList Asteroidy, SpaceShip Lod1, SpaceShip Lod2)
		{
			//Kazda asteroida
			foreach(Asteroid A in Asteroidy)
			{
				// Ship 1 is tested first. The second check re-reads Exploduje, so an asteroid
				// already hit by ship 1 or its shots is not scored or collided again by ship 2.
				if(A.Exploduje==false){
					if(Lod1!=null && Lod1.IsActive==true)
					{
						// Kolizie lodi
						KolizieAstLod(A,Lod1);

						// Kolizie striel s asterodoma
						KolizieAstNaboje(Lod1.Naboje,A,ref Skore1);
					}
					if(Lod2!=null && Lod2.IsActive==true && A.Exploduje==false)
					{
						// Kolizie Lodi
						KolizieAstLod(A,Lod2);

						// Kolizie strely s asteroidom
						KolizieAstNaboje(Lod2.Naboje,A,ref Skore2);
					}
				}
			}
		}

		// Kolizie medzi lodmi
		private void KolizieLodLod(SpaceShip Lod1,SpaceShip Lod2)
		{
			// Two touching active ships destroy each other.
			if(Lod1!=null && Lod2!=null && Lod1.IsActive && Lod2.IsActive
				&& Lod1.NarazilDo(Lod2.GetBounds(), Lod2.LodImg))
			{
				Lod1.IsActive=false;
				Lod2.IsActive=false;
			}
		}

		//Preskup scenu
		private void Space()
		{
			// Order per step: ships move, ship-to-ship contact, shots move and hit ships,
			// asteroids move, then asteroids are tested against ships and shots.
			PohniLodou(Hrac1);
			PohniLodou(Hrac2);
			KolizieLodLod(Hrac1,Hrac2);

			if (Hrac1!=null) KolPohniNabojeLode(Hrac1.Naboje, Hrac1, Hrac2);
			if (Hrac2!=null) KolPohniNabojeLode(Hrac2.Naboje, Hrac1, Hrac2);

			PohniAsteroidy(AsteroidList);
			KolizieAsteroidov(AsteroidList, Hrac1, Hrac2);
		}

		//Scena
		private void VykresliNaboje(Naboj[] Naboje, Graphics g)
		{
			for(int i=0;i<Naboje.Length;i++)
				if(Naboje[i]!=null && Naboje[i].Aktivny!=false) Naboje[i].Kresli(g);
		}
		#endregion

		//Do formu kresli
		private void LForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// NadpisPos grows by 5 each paint until it passes half the form height, so the title
			// rises from the bottom. The x offset assumes 15 px per character, giving 396-285=111
			// at the default width.
			if (bZac==false)
			{
				string sNad="The Lunar Destroyer";
				Point pNad=new Point(ClientRectangle.Width/2-sNad.Length*15,ClientRectangle.Height-NadpisPos);
				using (Font pismo=new Font("Verdana",36))
					e.Graphics.DrawString(sNad,pismo,Brushes.Azure,pNad);

				//Vycenruj pozdrav
				if (NadpisPos<=Height/2) NadpisPos+=5; 
			}
			else
			{
				Graphics g=e.Graphics;
				// Space runs before drawing, so each frame shows the state after this step.
				Space();
				//Nakresli asteroidy
				for(int i=0;i<AsteroidList.Count;i++){
					// Asteroids that are no longer active are dropped as the list is drawn.
					// Removing at i shifts the next asteroid into slot i, so i steps back to draw it.
					Asteroid A=(Asteroid)AsteroidList[i];
					if (A.IsActive==true) A.Kresli(g);
					else AsteroidList.RemoveAt(i--);
				}

				// A ship's shots are drawn only while that ship is active.
				if(Hrac1!=null && Hrac1.IsActive==true) {
					VykresliNaboje(Hrac1.Naboje,e.Graphics);
					Hrac1.Kresli(g);
				}
				if(Hrac2!=null && Hrac2.IsActive==true) {
					VykresliNaboje(Hrac2.Naboje,e.Graphics);
					Hrac2.Kresli(g);
				}
			}
		}

		private void LForm_Load(object sender, System.EventArgs e)
		{
			Ltimer.Enabled=true;
			// 75 ms between ticks, about 13 steps per second.
			Ltimer.Interval=75;
		}

		private void mnuUkonc_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void mnuOhre_Click(object sender, System.EventArgs e)
		{
			// The game stays frozen while the About box is open.
			Ltimer.Stop();
			MessageBox.Show("Započtový program PRG30,2005,Jan Novak","O hre");
			Ltimer.Start();
		}
		
		private void mnuNova_Click(object sender, System.EventArgs e)
		{
			// The timer restarts and bZac turns true even when the dialog is cancelled, so play
			// continues with the current setup.
			Ltimer.Stop();
			NewGameForm Zac=new NewGameForm();
			if (Zac.ShowDialog(this)==DialogResult.OK)
			{
					iHrac=Zac.HracZac;
					bDuel=Zac.DuelZac;
					iPocetAst=Zac.PocetAst;
					Inicializuj();
			}
			Ltimer.Start();
			bZac=true;
			Zac.Dispose();
		}

		/// <summary>
		/// KeyData includes modifier bits, so a key held with Shift or Ctrl matches no case. Player
		/// 1 uses the arrows and L, player 2 uses W, A, D and Q, and only active human ships react.
		/// </summary>
		private void LForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{	
			//Klavesy hraca1
			if (Hrac1!=null&&Hrac1.Hrac()==true&&Hrac1.IsActive==true)
				switch (e.KeyData)
				{
					//Up
					case Keys.Up: Hrac1.Akceleruj();
						break;
						//Left
					case Keys.Left: Hrac1.Dolava();
						break;
						//Right
					case Keys.Right: Hrac1.Doprava();
						break;
						//Shoot
					case Keys.L: Hrac1.Vystrel();
						break;
				}

			//Klavesy hraca2
			if (Hrac2!=null&&Hrac2.Hrac()==true&&Hrac2.IsActive==true)
				switch (e.KeyData)
				{
					//Up
					case Keys.W: Hrac2.Akceleruj();
						break;
						//Left
					case Keys.A: Hrac2.Dolava();
						break;
						//Right
					case Keys.D: Hrac2.Doprava();
						break;
						//Shoot
					case Keys.Q: Hrac2.Vystrel();
						break;
				}
		}

		private void mnuZotrvacnost_Click(object sender, System.EventArgs e)
		{
			// New ships read the checkmark in Inicializuj; ships that already exist are updated
			// here.
			mnuZotrvacnost.Checked=!mnuZotrvacnost.Checked;
			if (Hrac1!=null) Hrac1.NabojZotr=mnuZotrvacnost.Checked;
			if (Hrac2!=null) Hrac2.NabojZotr=mnuZotrvacnost.Checked;
		}

		private void mnuPauza_Click(object sender, System.EventArgs e)
		{
			// Stopping the timer halts both the end checks and the Refresh that drives Space.
			bPauza=!bPauza;
			if (bPauza==true) Ltimer.Stop(); else Ltimer.Start();
		}

		private void mnuPom_Click(object sender, System.EventArgs e)
		{
			// The game stays frozen while the modal help dialog is open.
			Ltimer.Stop();
			Help pom=new Help();
			pom.ShowDialog(this);
			pom.Dispose();
			Ltimer.Start();
		}

	}
}
