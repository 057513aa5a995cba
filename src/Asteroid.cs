using System;
using System.Drawing;
using System.Windows.Forms;

namespace LunarDestroyer
{
	/// <summary>
	/// asteroid letiaci po hracej ploche
	/// </summary>
	public class Asteroid
	{
		private int iPriemer;
		private float fSmer;
		private int iRychlost;
		private bool bAktivny;
		public Point pPozicia = new Point();
		private Bitmap imgAsteroid = null;
		private Bitmap imgExplozia = null;
		private Bitmap imgKolizia = null;
		private bool bKolStop = false;
		private int iExplSekv = 0;
		/// <summary>
		/// The explosion shows frames 1 to 17; past that the asteroid turns inactive.
		/// </summary>
		private int iExplPocet = 17;
		private string sAstVybuchPreffix = "vybuch";

		 // -----  konstruktor   -----;
		public Asteroid(int _startX, int _startY, float _smer)
		{
			pPozicia.X = _startX;
			pPozicia.Y = _startY;
			iRychlost = 6;
			fSmer = _smer;
			bAktivny = true;
			Random nahodne = new Random();
			if (imgAsteroid == null)
				imgAsteroid = (Bitmap) Image.FromFile ("Asteroid" + nahodne.Next(3) + ".gif");
			// Drawn at half image width, as a square, and used for the bounds too.
			iPriemer = imgAsteroid.Width / 2;
			imgAsteroid.MakeTransparent (Color.Black); // "vypre" cierne miesta v obrazku
		}

		// -----  funkcie   -----
		public void Kresli (Graphics _kresli)
		{ // vykresli aktualne ak je aktivny
			if (iExplSekv == 0)
			{
				Rectangle rectAst = new Rectangle (pPozicia.X, pPozicia.Y, iPriemer, iPriemer);
				_kresli.DrawImage (imgAsteroid,
					rectAst,
					0, 0,
					imgAsteroid.Width,
					imgAsteroid.Height,
					GraphicsUnit.Pixel);
			}
			else
			{
				// Each draw call advances one frame, so the animation speed follows the redraw
				// rate.
				VykresliExpl (_kresli);
				iExplSekv++;
				if (iExplSekv > iExplPocet)
					bAktivny = false;
			}
		}
		
		private void VykresliExpl (Graphics _kresli)
		// animacia explozie
		{
			Rectangle rectAst = new Rectangle (pPozicia.X, pPozicia.Y, iPriemer, iPriemer);
			// Loads a file per frame; frame N reads "vybuch" + N + ".gif". The previous frame is
			// released first.
			if (imgExplozia != null) imgExplozia.Dispose();
			imgExplozia = (Bitmap) Image.FromFile (sAstVybuchPreffix + iExplSekv + ".gif");
			imgExplozia.MakeTransparent (Color.Black);
			// teraz diery transparentne budu pre tento obrazok
			_kresli.DrawImage (imgExplozia,
				rectAst,
				0, 0,
				imgExplozia.Width,
				imgExplozia.Height,
				GraphicsUnit.Pixel);
		}

		public Rectangle GetBounds ()
		{ // vrati obdlznikovy referencny priestor v ktorom sa nachadza asteroid
			return new Rectangle (pPozicia.X, pPozicia.Y, iPriemer, iPriemer);
		}

		public void Move ()
		{
			// Truncates to int, so at speed 6 small components may round to 0 and the path drifts
			// toward an axis.
			int x_moved = (int)(iRychlost * Math.Sin(Math.PI * fSmer / 180d));
			int y_moved = -(int)(iRychlost * Math.Cos (Math.PI * fSmer / 180d));
			pPozicia.X = pPozicia.X + x_moved;
			pPozicia.Y = pPozicia.Y + y_moved;
		}

		#region properties
		
		public Point Stred
		{ // vrati bod v strede asteroidu
			get
			{
				return new Point (pPozicia.X + (AsteroidImg.Width / 2),
							                pPozicia.Y + (AsteroidImg.Height / 2));
			}
		}
		
		public int Rychlost
		{ 
			get { return iRychlost; }
			set { iRychlost = value; }
		}
		
		public float Smer
		{
			get { return fSmer; }
		}

		public bool IsActive
		{
			get { return bAktivny; }
			set { bAktivny = value; }
		}

		public bool Exploduje
		{ // pomocna automaticka spojka ktora meni sekvenciu explozie, get vracia ci je vo vybuchu
			get { 
				if (iExplSekv == 0)
					return false;
				return true;
			}
			set
			{
				// Any set value, even false, starts the explosion at frame 1.
				iExplSekv = 1;
			}
		}

		#endregion

		#region jedna funkcia riesiaca nahodne vyletnutie mimo stvorca

		public bool VnutriStvorca (Rectangle _stvorecTest)
		{
			bool bSpat = true;
			if (pPozicia.X < _stvorecTest.X) // lavy okraj
			{
				if (bKolStop)
					pPozicia.X = _stvorecTest.X;
				else
					pPozicia.X = _stvorecTest.Right + pPozicia.X;
				bSpat = false;
			}
			if (pPozicia.X > _stvorecTest.Right) // pravy okraj
			{
				if (bKolStop)
					pPozicia.X = _stvorecTest.Right - iPriemer;
				else
					pPozicia.X = _stvorecTest.X + (pPozicia.X - _stvorecTest.Right);
				bSpat = false;
			}
			if (pPozicia.Y < _stvorecTest.Y) // horny okraj
			{
				if (bKolStop)
					pPozicia.Y = _stvorecTest.Y;
				else
					pPozicia.Y = _stvorecTest.Bottom + pPozicia.Y;
				bSpat = false;
			}
			if (pPozicia.Y > _stvorecTest.Bottom) // dolny okraj
			{
				if (bKolStop)
					pPozicia.Y = _stvorecTest.Bottom - iPriemer;
				else
					pPozicia.Y = _stvorecTest.Y + (pPozicia.Y - _stvorecTest.Bottom);
				bSpat = false;
			}
			return bSpat;
		}

		#endregion
		
		#region vrati bitmapu asteroidu pre x-kolizny test
		
		/// <summary>
		/// The scaled bitmap is made on the first get and kept; Stred also calls this.
		/// </summary>
		public Bitmap AsteroidImg
		{
			// vratim obrazok v aktualnej velkosti
			get
			{
				if (imgKolizia == null) imgKolizia = new Bitmap (imgAsteroid, iPriemer, iPriemer);
				return imgKolizia;
			}
		}
		
		#endregion	
	}
}
