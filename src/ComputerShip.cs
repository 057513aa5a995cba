using System;
using System.Drawing;
using System.Collections;

namespace LunarDestroyer
{
	/// <summary>
	/// lod ovladana pocitacom
	/// 1. dedenie z triedy SpaceShip
	/// 2. ovladanie umela inteligencia
	/// </summary>
	public class ComputerShip : SpaceShip
	{
		/// <summary>
		/// Created in the constructor; this class never reads it.
		/// </summary>
		private Queue qFronta;
		// konstruktor
		public ComputerShip (int _startX, int _startY, bool _zotrvacnost, float _otocenie, Color _farba)
		{
			// nastavime podla _start poziciu
			pPozicia.X = _startX;
			pPozicia.Y = _startY;
			iMaxRychl = 20; // maximalna rychlost lode
			Thrust = 50; // zrychlenie
			iHmota = 5; // hmotnost lode
			iRychlOtac = 10; // o kolko stupnov sa pootoci
			Naboje = new Naboj[100]; // pamat na vystrely
			Enabled = true;
			bNabojZotr = _zotrvacnost;
			fRot = _otocenie;
			Farba = _farba;
			qFronta = new Queue ();
			if (imgLod == null)
				imgLod = (Bitmap) Image.FromFile("Ship.gif"); // obrazok lode
			imgLod.MakeTransparent (Color.Black); // priesvitnost obrazka
		}
		
		public override bool Hrac ()
		{
			// funkcia vracia ci je aktivny hrac (ked je to true) alebo comp (ked je false)
			// sluzi aby sa dalo rozlisovat medzi poctom zotrelych pre danu lod
			// ked je hra pre viac hracov
			return false;
		}

		public override void Prezi (ArrayList Asteroidy)
		{
			// rozhodovanie sa AI
			if (this.IsActive)
			{ // teda ak je naozaj zivy
				// New Random each frame is seeded from the clock, so frames close together make
				// the same choice.
				Random nahodne = new Random();
				// Picks one of four actions per frame; thrust fires with roughly 9% chance once
				// chosen, a turn left with 59%.
				switch (nahodne.Next(4))
				{
					case 0:  if (nahodne.Next(100) > 90) // moc casto by nestlacal plyun
						this.Akceleruj ();
				break;
					case 1: if (nahodne.Next(100) > 40)
						this.Dolava();
				break;
					case 2: if (nahodne.Next(100) > 60)
						this.Doprava ();
				break;
					case 3: if (nahodne.Next(100) > 70)
						this.Vystrel();
				break;
				}
				// Movement runs every active frame, whether or not an action fired.
				this.Pohyb ();
			}
		}
	}
}
