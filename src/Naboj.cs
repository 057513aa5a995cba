using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace LunarDestroyer
{
	///<summary>
	///Strela vo scene
	///</summary>
	public class Naboj
	{
        //Sprava
		public Point pPozicia;
		private int iRychlost;
		private float fSmer;

		//Pocet vratenych v styrch rovinach
		private int iVrateni;

		//Farby a zobrazenie
		private Color Farba;
		/// <summary>
		/// A new shot starts inactive, so it is neither moved nor drawn until Aktivny is set.
		/// </summary>
		bool bAktivny=false;

		//Chovanie ked naraz
		private bool bKolStop=false;

		//Maximalny pocet vrateni ktore ma urobi
		private int iMaxVrat=4;

		//Priemer na oznacenie miesta kde bude strely
		protected int iPriemer=5;

		//Konstruktor
		public Naboj(int _startX,int _startY,int _rychlost, float _smer, Color _farba)
		{
			pPozicia=new Point();
			pPozicia.X=_startX;
			pPozicia.Y=_startY;
			Farba=_farba;
			iRychlost=_rychlost;
			fSmer=_smer;
			iVrateni=0;
		}

		//Kresli loptu
		public void Kresli(Graphics _kresli)
		{
			if (bAktivny==false) return;
			using (SolidBrush stetec=new SolidBrush(Farba))
				_kresli.FillEllipse(stetec,pPozicia.X, pPozicia.Y, iPriemer, iPriemer);
		}

        #region Properties

		//Rychlost striel setter a getter
		public int Rychlost
		{
			get {return iRychlost;}
			set {iRychlost=value;}
		}

		//koliea setter a getter
		public bool Ostava
		{
			get {return bKolStop;}
			set {bKolStop=value;}
		}

		//Set a get Aktivny stav
		public bool Aktivny
		{
			get {return bAktivny;}
			set {bAktivny=value;}
		}
        #endregion

		//Pocita pohyb
		public void Pohyb()
		{
			// 0 degrees points up and angles grow clockwise, because screen Y grows downward.
			// Example: speed 10 at 90 degrees gives sX=10, sY=0. The int casts truncate, so small
			// speeds at shallow angles can lose a whole axis of movement.
			int sX=(int)(iRychlost*Math.Sin(Math.PI*fSmer/180));
			int sY=-(int)(iRychlost*Math.Cos(Math.PI*fSmer/180));
			pPozicia.X=pPozicia.X+sX;
			pPozicia.Y=pPozicia.Y+sY;
		}

		//Vnutri strely
		public bool VnutriStvorca(Rectangle _stvorecTest)
		{
			//Kontrola X vlavo/vpravo
			if(pPozicia.X<_stvorecTest.X)
			{
				//Pocet povolenych znicenii
				if(iVrateni<iMaxVrat)
				{
					// With bKolStop the shot is pinned to the edge. Otherwise it wraps around:
					// X=-3 becomes Right+(-3), which is Right-3.
					if(bKolStop==true) pPozicia.X=_stvorecTest.X;
					else pPozicia.X=_stvorecTest.Right+pPozicia.X;
					// Every edge crossing, bounce or wrap, uses up one of the iMaxVrat allowed
					// crossings.
					iVrateni++;
				}
				//Nechaj zniknut
				else return true;
			}

			//Pocet povolenych zniceni ked dosiahne koniec
			if(pPozicia.X>_stvorecTest.Right)
			{
				if(iVrateni<iMaxVrat)
				{
					if(bKolStop==true) pPozicia.X=_stvorecTest.Right-iPriemer;
					else pPozicia.X=_stvorecTest.X+(pPozicia.X-_stvorecTest.Right);
					iVrateni++;
				}
				//nechaj zniknut
				else return true;
			}

			//Kontorola na hornej/dolnej strane
			if(pPozicia.Y<_stvorecTest.Y)
			{
				//Pocet povolenych vratenii
				if(iVrateni<iMaxVrat)
				{
					if(bKolStop==true) pPozicia.Y=_stvorecTest.Y;
					else pPozicia.Y=_stvorecTest.Bottom+pPozicia.Y;
					iVrateni++;
				}
				//nechaj zniknut
				else return true;
			}

			//Pocet povolenych vratenii na koncu obrazovky
			if(pPozicia.Y>_stvorecTest.Bottom)
			{
				//Neprekroci povolene vratenie
				if(iVrateni<iMaxVrat)
				{
					//Sledovat Strelu
					if(bKolStop==true) pPozicia.Y=_stvorecTest.Bottom-iPriemer;
					else pPozicia.Y=_stvorecTest.Y+(pPozicia.Y-_stvorecTest.Bottom);
					iVrateni++;
				}
				//nechaj zniknut
				else return true;
			}
			// false means the shot is still in play. Each axis is corrected at most once per call.
			return false;
		}

		//Odmasi pre kolize
		public Rectangle Okraje()
		{
			return new Rectangle(pPozicia.X,pPozicia.Y,iPriemer,iPriemer);
		}

		//Sleduj narazy a zisti na pixel ci strela strelila do objektu alebo su len rohy odmasi
		public bool NarazilDo(Rectangle _stvorec, Bitmap _bitmap)
		{
			//Sekcia pri rovine
			Rectangle A=new Rectangle(_stvorec.X,_stvorec.Y,_stvorec.Width,_stvorec.Height);

			//Narazy do sekcii
			Rectangle B=Okraje();
			// The cheap rectangle test comes first; the bitmap is locked only when the boxes
			// overlap.
			if (A.IntersectsWith(B)==false) return false;
			else
			{
				A.Intersect(B);
				// The overlap is converted into the bitmap's own coordinates. This assumes the
				// bitmap is the same size as the rectangle passed in.
				BitmapData bmpData=_bitmap.LockBits(new Rectangle(A.X-_stvorec.X,A.Y-_stvorec.Y,A.Width,A.Height),
					ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

				//Pozicia v mape poctom bytov v rade
				int stride=bmpData.Stride;
				IntPtr Scan0=bmpData.Scan0;

				// Reading raw pixel memory needs this project to be built with unsafe code
				// enabled.
				unsafe
				{
					//Najdi miesto v rade
					byte* mapStart=(byte*)(void*)Scan0;
					//Kolko bajtov v rade preskoc
					int rozdiel=stride-A.Width*3;
					//Zisti kolko premennych je v rade
					for(int row=0;row<A.Height;++row)
					{
						for(int col=0;col<A.Width;++col)
						{
							//Rohy neodmasuj len pixel
							if(mapStart[0]!=0 || mapStart[1]!=0 || mapStart[2]!=0)
							{
								// The bitmap must be unlocked before either return, or the next
								// LockBits on it will fail.
								_bitmap.UnlockBits(bmpData);
								//Zasahla, indikacia straty
								return true; 
							}
							mapStart+=3;
						}
						//Preskoc bydlo na konci rady 
						mapStart+=rozdiel;
					}
				}
				//unlock bit
				_bitmap.UnlockBits(bmpData);
				//Odmaskov pixly v rohoch
				return false;
			}
		}
	}
}
