using System;
using System.Drawing;

namespace LunarDestroyer
{
	/// <summary>
	/// rodicovska trieda pre vsetky lode (clovek a pocitac)
	/// </summary>
	public partial class SpaceShip
	{
		#region premenne

			public Point pPozicia;
			protected Rectangle stvorec;
			protected double dRychlost = 0;
			protected bool Enabled;
			protected bool bAkceleruje;
			protected Color Farba;
			protected int iMaxRychl;
			protected int Thrust;
			protected int iHmota;
			protected int iRychlOtac;
			protected float fRot = 0;
			protected float fSmer = 0;
			protected bool bNabojZotr = true;
			protected Bitmap imgLod = null;
			public Naboj[] Naboje;
			// tu su dynamicke premenne
			protected Bitmap imgExplozia = null;
			protected int iRychlStrely = 25;
		#endregion

		#region konstruktory
			// konstruktor
			public SpaceShip (int _startX, int _startY, bool _zotrvacnost, float _otocenie, Color _farba)
			{
				pPozicia.X = _startX;
				pPozicia.Y = _startY;
				iMaxRychl = 20; // maximalna rychlost lode
				Thrust = 45; // zrychlenie
				iHmota = 5; // hmotnost lode
				iRychlOtac = 15; // o kolko stupnov sa pootoci
				// Holds at most 10 live shots; Vystrel does nothing while all ten are active.
				Naboje = new Naboj[10]; // pamat na vystrely
				Enabled = true;
				bNabojZotr = _zotrvacnost;
				fRot = _otocenie;
				Farba = _farba;
				// imgLod is always null in a new object, so every ship loads the file itself, and
				// a missing Ship.gif throws here.
				if (imgLod == null)
					imgLod = (Bitmap) Image.FromFile("Ship.gif"); // obrazok lode
				imgLod.MakeTransparent (Color.Black); // priesvitnost obrazka
			}
		
			public SpaceShip()
			{
				// pomocny konstruktor
			}
		#endregion

		#region properties

			public Point Stred
				// funkcia vracia stred lode, potrebny pri rotacii v kresleni
			{
				get
				{
					// Uses stvorec, not pPozicia; Pohyb sets stvorec, and Kresli moves it around
					// the origin.
					return new Point (stvorec.X + (stvorec.Width / 2), stvorec.Y + (stvorec.Height / 2) );
				}
			}

			public int Hmota // vlastnosti pre properties hodnot
			{
				get { return iHmota;}
			}
			public bool NabojZotr
			{
				get { return bNabojZotr; }
				set { bNabojZotr = value; }
			}
			public double Rychlost
			{
				get { return dRychlost; }
				set { dRychlost =  value;}
			}
			public bool IsActive
			{
				get { return Enabled;}
				set { Enabled = value; }
			}
			public bool Akceleruje
			{
				get { return bAkceleruje; }
			}
			public float Rotuje
			{
				get { return fRot; }
			}
			public float Smer
			{
				get { return fSmer; }
			}

		#endregion

		#region funkcie

			public	void Kresli (Graphics _kresli)
				// vykresli lod otocenu podla fRot
			{
				Point stred = Stred; // ulozim stred z funkcie Stred
				// The origin moves to the ship centre so that RotateTransform turns the image
				// about its middle rather than the form corner.
				_kresli.TranslateTransform (stred.X, stred.Y );
				_kresli.RotateTransform (fRot);
				// Moving stvorec by minus the centre places it around the new origin; the change
				// is kept in the field after the call.
				stvorec.Offset (-stred.X, -stred.Y);
				// vykresli
				_kresli.DrawImage (imgLod,
					stvorec,
					0, 0,
					imgLod.Width,
					imgLod.Height,
					GraphicsUnit.Pixel);
				if (bAkceleruje)
				{
					_kresli.FillEllipse (Brushes.Yellow, stvorec.Left + (stvorec.Width / 2) - 3, stvorec.Bottom, 5, 14);
					_kresli.FillEllipse (Brushes.Red, stvorec.Left + (stvorec.Width / 2) - 2, stvorec.Bottom, 3, 6);
					// The flame shows for one drawn frame per Akceleruj call, so holding thrust
					// must call Akceleruj every frame.
					bAkceleruje = false;
				}
				// Without this reset the next object drawn with the same Graphics would inherit
				// the rotation.
				_kresli.ResetTransform ();
			}
				
			public	void Dolava ()
			{
				fRot = fRot - iRychlOtac;
				// osetrenie zaporneho nasobku
				if (fRot < 0)
				{
					// Keeps fRot in [0, 360); one step of 15 from 0 gives 345.
					fRot = fRot + 360;
				}
			}
	
			public	void Doprava ()
			{
				fRot = fRot + iRychlOtac;
				// osetrenie prelomenia
				if (fRot >=360)
				{
					fRot = fRot - 360;
				}
			}

			public	void Akceleruj ()
			{  // zrychli
				// Exact float comparison: the vector sum below runs whenever heading and travel
				// direction differ at all.
				if (fSmer != fRot) // ak sa nezhoduje smero natocenia
					// ked sa stroj otoci nevieme to ovplivnit inak ako zrychlenim
				{
					// premietnutie do x,y
					double x_zr = Thrust / iHmota * Math.Sin(Math.PI * fRot / 180);
					// Screen Y grows downward, so angle 0 points up and the cosine is negated.
					double y_zr = -1 * Thrust / iHmota * Math.Cos (Math.PI * fRot / 180);
					// predchadzajuca rychlost premietnuta do x,y
					double x_rych = dRychlost * Math.Sin (Math.PI * fSmer / 180);
					double y_rych = -1 * dRychlost * Math.Cos (Math.PI * fSmer / 180);
					// sucet rychlosti
					double x_ = x_rych + x_zr;
					double y_ = y_rych + y_zr;
					dRychlost = Math.Sqrt(x_ * x_ + y_ * y_);
					// maximalna rychlost
					if (dRychlost > iMaxRychl) dRychlost = iMaxRychl;
					// teraz premietnutie do bodu a tangens / arkus tangens == uhol v stupnoch
					if (x_==0 || y_==0)
						fSmer = fRot;
					else if (x_>0 && y_>0)
						fSmer = (float)(Math.Atan (y_ / x_) * (180/Math.PI) + 90);
					else if (x_>0)
						fSmer = (float)(Math.Atan (x_ / -y_) * (180/Math.PI) );
					else if (y_>0)
						fSmer = (float)(Math.Atan (-x_ / y_) * (180/Math.PI) + 180 );
					else 
						fSmer = (float)(Math.Atan (-y_ / -x_) * (180/Math.PI) + 270 );
				} else // zrychlenie rovnakym smerom, uz je to jednoduchsie
				{
					// A Random made per call is seeded from the clock, so calls close together
					// give the same jitter.
					Random nahodne = new Random();
					// Integer division again: (45 + 0..9) / 5 adds 9 or 10.
					dRychlost += (Thrust + nahodne.Next (10)) / iHmota;
					if (dRychlost > iMaxRychl) dRychlost = iMaxRychl;
				}
				bAkceleruje = true;
			}

			public	void Pohyb ()
			{  // posunie lod o rychlost v smere letu fSmer
				pPozicia.X = pPozicia.X + (int)(dRychlost * Math.Sin (Math.PI * fSmer / 180));
				pPozicia.Y = pPozicia.Y - (int)(dRychlost * Math.Cos (Math.PI * fSmer / 180));
				// vyzualny stvorec lode na novej pozicii
				stvorec = new Rectangle (pPozicia.X, pPozicia.Y, imgLod.Width, imgLod.Height);
			}

			public	Rectangle GetBounds ()
				// vrati vyzualny stvorec objektu
			{
				return stvorec;
			}
			
			public	bool VnutriStvorca (Rectangle _stvorecTest)
			{  // je stvorec vo vnutri urceneho stvorca ? ked nie tak lod preleti na druhu stranu
				// Returns false when any edge was crossed, after the position has already been
				// wrapped.
				bool bSpat = true;
				// lavy okraj
				if (pPozicia.X < _stvorecTest.X)
				{
					// The new X is the right edge plus stvorec.X.
					pPozicia.X = _stvorecTest.Right + stvorec.X;
					bSpat = false;
				}
				// pravy
				if (pPozicia.X > _stvorecTest.Right)
				{
					pPozicia.X = _stvorecTest.X + (pPozicia.X - _stvorecTest.Right);
					bSpat = false;
				}
				// horny
				if (pPozicia.Y < _stvorecTest.Y)
				{
					pPozicia.Y = _stvorecTest.Bottom + stvorec.Y;
					bSpat = false;
				}
				// dolny
				if (pPozicia.Y > _stvorecTest.Bottom)
				{
					pPozicia.Y = _stvorecTest.Y + (pPozicia.Y - _stvorecTest.Bottom);
					bSpat = false;
				}			
				return bSpat;
			}

			public	void Vystrel ()
			{
				// Takes the first null or inactive slot; setting i to Length ends the loop after
				// one shot.
				for (int i=0; i<Naboje.Length; i++)
					if (Naboje[i] == null || Naboje[i].Aktivny == false)
					{ // nuly zatial su reprezentovane rovnako ako aktivny == false
						if (bNabojZotr)
							if (fSmer != fRot)
							{
								float fSkutSmer;
								// The muzzle speed adds to the ship's own velocity as a vector,
								// the same as in Akceleruj.
								double x_strely = iRychlStrely * Math.Sin(Math.PI * fRot / 180);
								double y_strely = -1 * iRychlStrely * Math.Cos (Math.PI * fRot / 180);
								// predchadzajuca rychlost premietnuta do x,y
								double x_rych = dRychlost * Math.Sin (Math.PI * fSmer / 180);
								double y_rych = -1 * dRychlost * Math.Cos (Math.PI * fSmer / 180);
								// sucet rychlosti
								double x_ = x_rych + x_strely;
								double y_ = y_rych + y_strely;
								double dSkutRych = Math.Sqrt(x_ * x_ + y_ * y_);
								// teraz premietnutie do bodu a tangens / arkus tangens == uhol v stupnoch
								if (x_==0)
									fSkutSmer = 0;
								else if (x_>0 && y_>0)
									fSkutSmer = (float)(Math.Atan (y_ / x_) * (180/Math.PI) + 90);
								else if (x_>0)
									fSkutSmer = (float)(Math.Atan (x_ / -y_) * (180/Math.PI) );
								else if (y_>0)
									fSkutSmer = (float)(Math.Atan (-x_ / y_) * (180/Math.PI) + 180 );
								else 
									fSkutSmer = (float)(Math.Atan (-y_ / -x_) * (180/Math.PI) + 270 );
								// vytvor naboj
								Naboje[i] = new Naboj (Predok().X,
									Predok().Y,
									(int)dSkutRych,
									fSkutSmer,
									Farba);
							}
							else
								Naboje[i] = new Naboj (Predok().X,
									Predok().Y,
									(int)dRychlost + iRychlStrely,
									fRot,
									Farba);
						else
							Naboje[i] = new Naboj (Predok().X,
								Predok().Y,
								(int)(dRychlost + iRychlStrely),
								fRot,
								Farba);
						Naboje[i].Aktivny = true;
						i = Naboje.Length;
					}
			}
			
			public	Point Predok ()
				// vrati bod na konci (predku lode)
			{
				// potrebujeme polomer OBDLZNIKA = pytagorova veta (polovica vysky ^ 2 + polovica sirky ^ 2)
				int radius = (int)Math.Sqrt (Math.Pow(imgLod.Height / 2, 2) + Math.Pow(imgLod.Width / 2, 2));
				// One pixel past the bounding radius along the heading, so a new shot starts
				// outside the ship image.
				return new Point (){
					X = pPozicia.X + (imgLod.Width/2) + (int)((radius + 1) * Math.Sin(Math.PI * fRot / 180)),
					Y = pPozicia.Y + (imgLod.Height/2) - (int)((radius + 1) * Math.Cos (Math.PI * fRot / 180))
				};
			}

			 /// <summary>
			 /// Pixel test: true only when both images have a non-black pixel at the same spot in
			 /// the overlap.
			 /// </summary>
			 unsafe public	bool NarazilDo (Rectangle _stvorec, Bitmap _bitmap)
				//  vrati true ak prvok s _stvorcom a prvok s _stvorcom+_bitmap prienik s jeho plochou  (kolizny test)
			{
				//  _stvorec je stvorec tohto prvku vzhladom k mimbo prvku
				Rectangle prienik = new Rectangle (_stvorec.X, _stvorec.Y, _stvorec.Width, _stvorec.Height);
				Rectangle okraj = GetBounds();
				if (!prienik.IntersectsWith (okraj))
					return false;
				else 
				{
					prienik.Intersect (okraj);
					// vypocitame stredy s ohladom na _bitmap 
					Rectangle priestorObrazka1 = new Rectangle (prienik.X - okraj.X, prienik.Y - okraj.Y, prienik.Width, prienik.Height);
					Rectangle priestorObrazka2 = new Rectangle (prienik.X - _stvorec.X, prienik.Y - _stvorec.Y, prienik.Width, prienik.Height);
					// taktiez zablokujeme tieto pametove bloky - ak su preekryte vrati sa true, inak false
					System.Drawing.Imaging.BitmapData bitDat1 = imgLod.LockBits (priestorObrazka1,
						                                       System.Drawing.Imaging.ImageLockMode.ReadOnly, 
						                                       System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					System.Drawing.Imaging.BitmapData bitDat2 = _bitmap.LockBits (priestorObrazka2, 
						                                       System.Drawing.Imaging.ImageLockMode.ReadOnly, 
						                                       System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					// Each pointer advances by the stride of its own bitmap.
					int stride = bitDat1.Stride;
					IntPtr ptr1 = bitDat1.Scan0;
					IntPtr ptr2 = bitDat2.Scan0;
					byte* bptr1 = (byte*)(void*)ptr1;
					byte* bptr2 = (byte*)(void*)ptr2;
					// Padding at the end of each 24bpp row, skipped after each row.
					int rozdiel = stride - (prienik.Width * 3);
					int rozdiel2 = bitDat2.Stride - (prienik.Width * 3);
					// teraz budeme prechadzat povodne obrazky 
					for (int y = 0; y < prienik.Height; y++) 
					{
						for (int x = 0; x < prienik.Width; x++) 
						{
							// Only a pixel with all three channels zero (black) counts as empty.
							if ((bptr1[0] != 0 || bptr1[1] != 0 || bptr1[2] != 0) &&
								(bptr2[0] != 0 || bptr2[1] != 0 || bptr2[2] != 0)) 
							{
								// The bits must be unlocked before returning, or the bitmaps stay
								// locked for later use.
								imgLod.UnlockBits (bitDat1);
								_bitmap.UnlockBits (bitDat2);
								return true;
							}
							bptr1 = bptr1 + 3;
							bptr2 = bptr2 + 3;
						}
						bptr1 = bptr1 + rozdiel;
						bptr2 = bptr2 + rozdiel2;
					}
					imgLod.UnlockBits (bitDat1);
					_bitmap.UnlockBits (bitDat2);
					return false;
				}
			}

			#region header
				public	Bitmap LodImg // obrazok lode
				{
					get { return imgLod; }
				}
			#endregion

			#region virtual
				/// <summary>
				/// Base ships count as players; ComputerShip overrides this with false.
				/// </summary>
				public virtual bool Hrac ()
				{
					return true;
				}
				
				public virtual void Prezi (System.Collections.ArrayList Asteroidy)
				{
					return;
				}
			#endregion
		#endregion
	}
}
