/*
 * These tests drive LForm through reflection, just as the game's own events would. Private fields
 * choose the mode and asteroid count before Inicializuj builds a round. A frame is advanced by
 * calling LForm_Paint on an offscreen bitmap, and keys and menu clicks are delivered directly to
 * the form. Modal dialogs are caught by a polling timer that reads their text and then closes them
 * or hands them to a callback. Each test then checks private state such as Hrac1, Hrac2,
 * AsteroidList, Skore1 and Ltimer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LunarDestroyer.Tests
{
	/// <summary>
	/// Kazda uloha hry cez LForm tak, ako ju spaja sama hra; bezi pod xvfb-run.
	/// </summary>
	public class GameTests
	{
		/// <summary>
		/// These flags let the helpers reach private and protected instance members as well as
		/// public ones.
		/// </summary>
		const BindingFlags Vsetko = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>
		/// GetField does not return private fields declared in a base class, so the loop climbs
		/// BaseType until some type declares the field. If no type declares it, t ends as null and
		/// the next GetField call throws NullReferenceException.
		/// </summary>
		static T Daj<T>(object o, string meno)
		{
			Type t = o.GetType();
			while (t.GetField(meno, Vsetko) == null) t = t.BaseType;
			return (T)t.GetField(meno, Vsetko).GetValue(o);
		}

		static void Nastav(object o, string meno, object hodnota)
		{
			// Only the runtime type is searched, so unlike Daj this does not reach private fields
			// declared in a base class.
			o.GetType().GetField(meno, Vsetko).SetValue(o, hodnota);
		}

		// Nova hra s danym rozlozenim lodi tak, ako ju spusti dialog
		static LForm Hra(int hrac, int pocetAst, bool duel = false)
		{
			// The fields are set before Inicializuj so that the round it builds uses them.
			LForm f = new LForm();
			Nastav(f, "iHrac", hrac);
			Nastav(f, "iPocetAst", pocetAst);
			Nastav(f, "bDuel", duel);
			Nastav(f, "bZac", true);
			f.Inicializuj();
			return f;
		}

		static SpaceShip Hrac(LForm f, int i)
		{
			// Slot i is the field Hrac1 or Hrac2, and it can be null; mode 0, for example, has no
			// second ship.
			return Daj<SpaceShip>(f, "Hrac" + i);
		}

		// Jeden krok hry: prekreslenie, ktore posuva scenu
		static void Krok(LForm f)
		{
			// Painting into a client-sized bitmap runs the per-frame game logic without the window
			// being shown, and the bitmap and graphics are disposed after every frame.
			using (Bitmap b = new Bitmap(f.ClientSize.Width, f.ClientSize.Height))
			using (Graphics g = Graphics.FromImage(b))
				f.GetType().GetMethod("LForm_Paint", Vsetko).Invoke(f, new object[] { f, new PaintEventArgs(g, f.ClientRectangle) });
		}

		static void Kluc(LForm f, Keys k)
		{
			// OnKeyDown is called directly, so the form needs neither focus nor a running message
			// loop.
			f.GetType().GetMethod("OnKeyDown", Vsetko).Invoke(f, new object[] { new KeyEventArgs(k) });
		}

		static void Menu(LForm f, int ponuka, int polozka)
		{
			// The first index picks the top menu and the second picks its item. In these tests
			// (0,0) is new game, (0,1) pause, (0,2) quit, (1,0) shot inertia, (2,0) about and
			// (2,1) help.
			f.Menu.MenuItems[ponuka].MenuItems[polozka].PerformClick();
		}

		static System.Windows.Forms.Timer Casovac(LForm f)
		{
			return Daj<System.Windows.Forms.Timer>(f, "Ltimer");
		}

		// Spusti akciu; prvy modalny dialog, ktory otvori, odovzda obsluhe (inak ho zavrie)
		// a vrati jeho spravu (text MessageBoxu drzi Mono v poli msgbox_text, inak nadpis okna),
		// alebo null, ak sa ziadny neotvoril
		static string Dialog(Action akcia, Action<Form> obsluha = null)
		{
			string sprava = null;
			// A WinForms timer only ticks while a message loop runs, which here means inside the
			// loop of a modal dialog opened by akcia. If no dialog opens, the handler never runs
			// and sprava stays null.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
			t.Tick += (s, e) =>
			{
				foreach (Form d in Application.OpenForms)
					if (d.Modal)
					{
						// The timer is stopped before the dialog is handled so that a later tick
						// cannot pick up the same dialog again while obsluha is still clicking in
						// it.
						t.Stop();
						FieldInfo text = d.GetType().GetField("msgbox_text", Vsetko);
						sprava = text == null ? d.Text : (string)text.GetValue(d);
						if (obsluha == null) d.Close(); else obsluha(d);
						return;
					}
			};
			t.Start();
			// The finally block disposes the timer even when akcia throws.
			try { akcia(); } finally { t.Dispose(); }
			return sprava;
		}

		static Control Najdi(Form d, string meno)
		{
			// The search is recursive through child controls, and [0] throws if no control has
			// this name.
			return d.Controls.Find(meno, true)[0];
		}

		[Fact]
		public void MainShowsTheRisingTitleAndQuitClosesTheWindow()
		{
			LForm okno = null;
			Exception chyba = null;
			// Main blocks in its message loop until the window closes, so it runs on its own
			// thread. The timer is created on that same thread so that it ticks inside that loop.
			Thread vlakno = new Thread(() =>
			{
				try
				{
					System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
					t.Tick += (s, e) =>
					{
						foreach (Form o in Application.OpenForms) okno = o as LForm ?? okno;
						// Quit is clicked only after the title position NadpisPos reaches 11.
						if (okno == null || Daj<int>(okno, "NadpisPos") < 11) return;
						t.Stop();
						Menu(okno, 0, 2);
					};
					t.Start();
					typeof(LForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
				}
				catch (Exception e) { chyba = e; }
			}) { IsBackground = true };
			vlakno.Start();
			// The thread is a background thread with a 30-second limit, so a loop that never ends
			// fails the test without keeping the process alive.
			Assert.True(vlakno.Join(30000));
			Assert.Null(chyba);
			Assert.False(okno.Visible);
			Assert.False(Daj<bool>(okno, "bZac"));
			Assert.Equal(75, Casovac(okno).Interval);
			Assert.IsType<HumanShip>(Hrac(okno, 1));
			Assert.Null(Hrac(okno, 2));
			Assert.Single(Daj<ArrayList>(okno, "AsteroidList"));
		}

		[Fact]
		public void ArrowsTurnAndThrustTheShipWhichDriftsAndWrapsAcrossTheEdge()
		{
			using (LForm f = Hra(0, 0))
			{
				SpaceShip lod = Hrac(f, 1);
				Point start = lod.pPozicia;
				// Each Left press turns the ship by 15 degrees: 360 - 6 × 15 = 270.
				for (int i = 0; i < 6; i++) Kluc(f, Keys.Left);
				Kluc(f, Keys.Up);
				Assert.Equal(270f, lod.Rotuje);
				Assert.Equal(270f, lod.Smer, 3);
				Assert.Equal(9, lod.Rychlost);
				Krok(f);
				Krok(f);
				// At speed 9 on heading 270, two frames move the ship 18 px left and leave Y
				// unchanged.
				Assert.Equal(new Point(start.X - 18, start.Y), lod.pPozicia);
				// Moving 9 left from X=5 gives -4, which wraps to width - 4.
				lod.pPozicia.X = 5;
				Krok(f);
				Assert.Equal(f.ClientSize.Width - 4, lod.pPozicia.X);
				for (int i = 0; i < 5; i++) Kluc(f, Keys.Up);
				Assert.Equal(25, lod.Rychlost);
			}
		}

		[Fact]
		public void KeysReachOnlyActiveHumanShips()
		{
			using (LForm f = Hra(3, 0))
			{
				SpaceShip h1 = Hrac(f, 1), h2 = Hrac(f, 2);
				// In mode 3 the arrow keys and L act only on ship 1, which turns from 270 to 255;
				// ship 2 stays at 450 with no speed and no shot.
				foreach (Keys k in new[] { Keys.Left, Keys.Up, Keys.L }) Kluc(f, k);
				Assert.Equal(255f, h1.Rotuje);
				Assert.True(h1.Rychlost > 0 && h1.Naboje[0] != null);
				Assert.Equal(450f, h2.Rotuje);
				Assert.True(h2.Rychlost == 0 && h2.Naboje[0] == null);
				// These keys act on ship 2: A turns it -15 and each D +15, so 450 + 15 = 465 is
				// reported as 105.
				foreach (Keys k in new[] { Keys.A, Keys.D, Keys.D, Keys.W, Keys.Q }) Kluc(f, k);
				Assert.Equal(255f, h1.Rotuje);
				Assert.Equal(105f, h2.Rotuje);
				Assert.True(h2.Rychlost > 0 && h2.Naboje[0] != null);
				// A ship that is not active ignores its fire key, so slot 1 stays empty.
				h1.IsActive = false;
				Kluc(f, Keys.L);
				Assert.Null(h1.Naboje[1]);
			}
			using (LForm f = Hra(2, 0))
			{
				// In mode 2 the second ship is a computer ship, so the second player's keys do
				// nothing.
				foreach (Keys k in new[] { Keys.A, Keys.W, Keys.Q }) Kluc(f, k);
				Assert.Equal(450f, Hrac(f, 2).Rotuje);
				Assert.Equal(0, Hrac(f, 2).Rychlost);
				Assert.Null(Hrac(f, 2).Naboje[0]);
			}
		}

		[Fact]
		public void NewGameDialogPicksModeAndCountAndF9StartsThatRound()
		{
			using (LForm f = new LForm())
			{
				// The first new-game dialog is closed without an answer, and the timer stays on.
				Dialog(() => Menu(f, 0, 0));
				Assert.True(Casovac(f).Enabled);
				Dialog(() => Menu(f, 0, 0), d =>
				{
					CheckBox duel = (CheckBox)Najdi(d, "chkDuel");
					((RadioButton)Najdi(d, "rad3")).PerformClick();
					duel.Checked = true;
					// Each radio button sets HracZac to its own number, and the duel box is
					// enabled only for modes 2 to 4.
					foreach (int m in new[] { 0, 1, 2, 4, 3 })
					{
						((RadioButton)Najdi(d, "rad" + m)).PerformClick();
						Assert.Equal(m, ((NewGameForm)d).HracZac);
						Assert.Equal(m >= 2, duel.Enabled);
					}
					((NumericUpDown)Najdi(d, "numPocetAst")).Value = 4;
					((Button)Najdi(d, "btnHraj")).PerformClick();
				});
				// rad3 was clicked last, so the round starts with two human ships and 4 asteroids.
				Assert.IsType<HumanShip>(Hrac(f, 2));
				Assert.Equal(4, Daj<ArrayList>(f, "AsteroidList").Count);
				Assert.True(Daj<bool>(f, "bZac"));
				Assert.True(Casovac(f).Enabled);
			}
		}

		[Fact]
		public void EachModeSeatsItsShipsAwayFromTheAsteroidsAndADuelHasNone()
		{
			// These are the expected ship types for modes 0 to 4, with an empty name where a slot
			// is null.
			string[] lode = { "HumanShip-", "-ComputerShip", "HumanShip-ComputerShip", "HumanShip-HumanShip", "ComputerShip-ComputerShip" };
			for (int m = 0; m < 5; m++)
				using (LForm f = Hra(m, 25))
				{
					Func<int, string> meno = i => Hrac(f, i) == null ? "" : Hrac(f, i).GetType().Name;
					Assert.Equal(lode[m], meno(1) + "-" + meno(2));
					int w = f.ClientSize.Width, h = f.ClientSize.Height;
					ArrayList asteroidy = Daj<ArrayList>(f, "AsteroidList");
					Assert.Equal(25, asteroidy.Count);
					// Every asteroid lies outside the middle third in both X and Y, which places
					// it in a corner region.
					foreach (Asteroid a in asteroidy)
						Assert.True((a.pPozicia.X <= w / 3 || a.pPozicia.X >= 2 * w / 3) && (a.pPozicia.Y <= h / 3 || a.pPozicia.Y >= 2 * h / 3));
				}
			using (LForm f = Hra(3, 25, true))
			{
				// In a duel no asteroids are created even though the count is 25.
				Assert.Empty(Daj<ArrayList>(f, "AsteroidList"));
				SpaceShip h1 = Hrac(f, 1);
				// Under mode 9, Inicializuj leaves Hrac1 as the same object.
				Nastav(f, "iHrac", 9);
				f.Inicializuj();
				Assert.Same(h1, Hrac(f, 1));
			}
		}

		[Fact]
		public void ShotLeavesTheNoseIntoTheFirstFreeSlotAndRetiresAfterFourCrossings()
		{
			using (LForm f = Hra(0, 0))
			{
				SpaceShip lod = Hrac(f, 1);
				// Two shots fill slots 0 and 1. Freeing slot 0 makes the third shot reuse it, so
				// slot 2 stays empty, and the shot starts at the ship's nose (Predok).
				Kluc(f, Keys.L);
				Kluc(f, Keys.L);
				lod.Naboje[0].Aktivny = false;
				Kluc(f, Keys.L);
				Naboj strela = lod.Naboje[0];
				Assert.True(strela.Aktivny && lod.Naboje[1] != null && lod.Naboje[2] == null);
				Assert.Equal(lod.Predok(), strela.pPozicia);
				lod.Naboje[1].Aktivny = false;
				Krok(f);
				// On heading 360, one frame moves the shot 25 px straight up.
				Assert.Equal(new Point(lod.Predok().X, lod.Predok().Y - 25), strela.pPozicia);
				for (int i = 0; i < 5; i++)
				{
					Assert.True(strela.Aktivny);
					// From Y=10, each frame carries the shot 25 px past the top edge. The shot is
					// still active before each of five such frames and inactive after the fifth.
					strela.pPozicia = new Point(100, 10);
					Krok(f);
				}
				Assert.False(strela.Aktivny);
				// Nine Right presses give 360 + 135, a down-right heading. A shot at (width-5,
				// height-5) moves 16 px on each axis and wraps to (11, 11).
				for (int i = 0; i < 9; i++) Kluc(f, Keys.Right);
				Kluc(f, Keys.L);
				lod.Naboje[0].pPozicia = new Point(f.ClientSize.Width - 5, f.ClientSize.Height - 5);
				Krok(f);
				Assert.Equal(new Point(11, 11), lod.Naboje[0].pPozicia);
			}
		}

		[Fact]
		public void ShotBlowsUpAnAsteroidForAPointThroughSeventeenFrames()
		{
			using (LForm f = Hra(0, 1))
			{
				SpaceShip lod = Hrac(f, 1);
				ArrayList asteroidy = Daj<ArrayList>(f, "AsteroidList");
				Asteroid a = (Asteroid)asteroidy[0];
				a.Rychlost = 0;
				// The asteroid is placed 7 × 25 px beyond the nose, so the shot at 25 px per frame
				// reaches it on the seventh frame and not the sixth.
				a.pPozicia = new Point(lod.Predok().X - 14, lod.Predok().Y - 7 * 25 - 14);
				Kluc(f, Keys.L);
				for (int i = 0; i < 6; i++) Krok(f);
				Assert.False(a.Exploduje);
				Krok(f);
				Assert.True(a.Exploduje);
				Assert.False(lod.Naboje[0].Aktivny);
				Assert.Equal(1, Daj<int>(f, "Skore1"));
				Assert.Same(a.AsteroidImg, a.AsteroidImg);
				// The hit frame plus 16 more gives 17 explosion frames, after which the first
				// frame's bitmap is disposed and its Width throws.
				Bitmap prvy = Daj<Bitmap>(a, "imgExplozia");
				for (int i = 0; i < 16; i++)
				{
					Assert.True(a.IsActive);
					Krok(f);
				}
				Assert.False(a.IsActive);
				Assert.Throws<ArgumentException>(() => prvy.Width);
				// The spent asteroid stays in the list for one more frame and is removed on the
				// next.
				Assert.Same(a, asteroidy[0]);
				Krok(f);
				Assert.Empty(asteroidy);
			}
			using (Bitmap cerveny = new Bitmap(8, 8))
			{
				using (Graphics g = Graphics.FromImage(cerveny)) g.Clear(Color.Red);
				// A shot inside the rectangle over a solid bitmap counts as a hit.
				Assert.True(new Naboj(2, 2, 0, 0, Color.Red).NarazilDo(new Rectangle(0, 0, 8, 8), cerveny));
			}
		}

		[Fact]
		public void ShipIsLostToAnAsteroidAShotOrTheOtherShip()
		{
			using (LForm f = Hra(0, 1))
			{
				SpaceShip lod = Hrac(f, 1);
				Asteroid a = (Asteroid)Daj<ArrayList>(f, "AsteroidList")[0];
				a.Rychlost = 0;
				// Placing the asteroid on the ship destroys the ship and starts the asteroid's
				// explosion in a single frame.
				a.pPozicia = lod.pPozicia;
				Krok(f);
				Assert.False(lod.IsActive);
				Assert.True(a.Exploduje);
			}
			using (LForm f = Hra(0, 0))
			{
				SpaceShip lod = Hrac(f, 1);
				Kluc(f, Keys.L);
				// A ship's own shot placed at offset (14, 37) from it destroys it, and the shot
				// goes inactive.
				lod.Naboje[0].pPozicia = new Point(lod.pPozicia.X + 14, lod.pPozicia.Y + 37);
				Krok(f);
				Assert.False(lod.IsActive);
				Assert.False(lod.Naboje[0].Aktivny);
			}
			using (LForm f = Hra(3, 0))
			{
				// Two overlapping ships destroy each other.
				Hrac(f, 2).pPozicia = Hrac(f, 1).pPozicia;
				Krok(f);
				Assert.False(Hrac(f, 1).IsActive || Hrac(f, 2).IsActive);
			}
		}

		static void Koniec(bool duel, bool zije1, bool zije2, int pocetAst, int skore1, int skore2, string sprava)
		{
			// Koniec builds a mode 3 round with the given survivors and scores, then runs one
			// timer tick directly. The timer stays on only when no message appears, which means
			// the round goes on.
			using (LForm f = Hra(3, pocetAst, duel))
			{
				Hrac(f, 1).IsActive = zije1;
				Hrac(f, 2).IsActive = zije2;
				Nastav(f, "Skore1", skore1);
				Nastav(f, "Skore2", skore2);
				Assert.Equal(sprava, Dialog(() => f.GetType().GetMethod("Ltimer_Tick", Vsetko).Invoke(f, new object[] { f, EventArgs.Empty })));
				Assert.Equal(sprava == null, Casovac(f).Enabled);
			}
		}

		[Fact]
		public void EachEndOfARoundStopsTheTimerWithItsMessage()
		{
			Koniec(false, false, true, 1, 0, 0, "Prehral 1. hrac!");
			Koniec(false, true, false, 1, 0, 0, "Vyhral 1. hrac!");
			Koniec(false, false, false, 1, 2, 1, "Prehral 1. (2) aj 2. (1) hrac!");
			// With no asteroids left and both ships alive, the higher score wins, and a 4-4 tie
			// keeps the round going.
			Koniec(false, true, true, 0, 3, 2, "Vyhral 1 hrac!\nDosiahol skore 3.");
			Koniec(false, true, true, 0, 2, 3, "Vyhral 2 hrac!\nDosiahol skore 3.");
			Koniec(false, true, true, 0, 4, 4, null);
			Koniec(true, true, false, 0, 0, 0, "Prehral 2 hrac!");
			Koniec(true, false, false, 0, 0, 0, "Prehral 1. aj 2. hrac!");
		}

		[Fact]
		public void ComputerShipActsAndMovesOnEachTickWithoutKeys()
		{
			using (LForm f = Hra(1, 0))
			{
				SpaceShip lod = Hrac(f, 2);
				// At speed 10 on heading 360, one frame moves the ship up.
				lod.Rychlost = 10;
				Point start = lod.pPozicia;
				Krok(f);
				Assert.True(lod.pPozicia.Y < start.Y);
				// The loop stops as soon as the ship has turned, changed speed or fired, and the
				// test fails if none of these happens within 200 frames.
				for (int i = 0; i < 200 && lod.Rotuje == 360 && lod.Rychlost == 10 && lod.Naboje[0] == null; i++)
				{
					Thread.Sleep(5);
					Krok(f);
				}
				Assert.False(lod.Rotuje == 360 && lod.Rychlost == 10 && lod.Naboje[0] == null);
			}
		}

		[Fact]
		public void PauseStopsTheTimerAndASecondPauseStartsIt()
		{
			using (LForm f = Hra(0, 1))
			{
				// The pause item switches the timer off and then back on.
				Menu(f, 0, 1);
				Assert.False(Casovac(f).Enabled);
				Menu(f, 0, 1);
				Assert.True(Casovac(f).Enabled);
			}
		}

		[Fact]
		public void HelpAndAboutShowTheirDialogsAndTheGameRunsOnAfter()
		{
			using (LForm f = Hra(0, 1))
			{
				// The help dialog's title is "Help", and the about dialog's message contains the
				// given text; the game keeps running after either one.
				Assert.Equal("Help", Dialog(() => Menu(f, 2, 1)));
				Assert.True(Casovac(f).Enabled);
				Assert.Contains("PRG30", Dialog(() => Menu(f, 2, 0)));
				Assert.True(Casovac(f).Enabled);
			}
		}

		[Fact]
		public void ShotInertiaToggleReachesBothShips()
		{
			using (LForm f = Hra(2, 0))
			{
				SpaceShip[] lode = { Hrac(f, 1), Hrac(f, 2) };
				// These are the expected shot directions for ships 1 and 2 after the second
				// toggle.
				float[] sucet = { 291.8f, 68.2f };
				foreach (SpaceShip lod in lode) lod.Rychlost = 10;
				for (int i = 0; i < 2; i++)
				{
					Menu(f, 1, 0);
					for (int j = 0; j < 2; j++)
					{
						// Pass i fires the shot that lands in slot i. With the toggle in its first
						// state, the shot adds the ship's speed of 10 to its own 25 and follows
						// the ship's heading. After the second toggle the shot has speed 26 and
						// the directions in sucet.
						lode[j].Vystrel();
						Naboj n = lode[j].Naboje[i];
						Assert.Equal(i == 0 ? 35 : 26, n.Rychlost);
						Assert.Equal(i == 0 ? lode[j].Rotuje : sucet[j], Daj<float>(n, "fSmer"), 1);
					}
				}
			}
		}
	}
}
