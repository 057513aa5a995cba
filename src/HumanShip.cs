using System.Drawing;

namespace LunarDestroyer
{
	/// <summary>
	/// lod ovladana clovekom (dedi z triedy SpaceShip)
	/// </summary>
	public class HumanShip : SpaceShip
	{
		#region konstruktor

		// konstruktor
		public HumanShip (int _startX, int _startY, bool _zotrvacnost, float _otocenie, Color _farba)
		{
			// nastavime podla _start poziciu
			pPozicia.X = _startX;
			pPozicia.Y = _startY;
			// A human ship has top speed 25 and the computer ship 20; both get 100 shot slots.
			iMaxRychl = 25; // maximalna rychlost lode
			Thrust = 45; // zrychlenie
			iHmota = 5; // hmotnost lode
			iRychlOtac = 15; // o kolko stupnov sa pootoci
			Naboje = new Naboj[100]; // pamat na vystrely
			Enabled = true;
			bNabojZotr = _zotrvacnost;
			fRot = _otocenie;
			Farba = _farba;
			if (imgLod == null)
				imgLod = (Bitmap) Image.FromFile("Ship.gif"); // obrazok lode
			// Black pixels turn transparent for drawing; NarazilDo also treats black as empty.
			imgLod.MakeTransparent (Color.Black); // priesvitnost obrazka
		}
		
		#endregion

		#region funkcie

		/// <summary>
		/// True keeps asteroid kills counted for a human player in multiplayer scoring.
		/// </summary>
		public override bool Hrac ()
		{
			// funkcia vracia ci je aktivny hrac (ked je to true) alebo comp (ked je false)
			// sluzi aby sa dalo rozlisovat medzi poctom zotrelych pre danu lod
			// ked je hra pre viac hracov
			return true;
		}

		#endregion
		
	}
}
