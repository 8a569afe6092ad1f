// The start: does the simulation's part for the player through the stand-in in stubs/Simulation,
// in one pass with fixed positions, and prints what the player's own code decided at each step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AntMe.Deutsch;
using AntMe.Simulation;

namespace AntMe.Player.FirstOne
{
    public static class Program
    {
        /// <summary>
        /// Ants in the order NeueAmeise made them; Finde's numbers count within one caste in this
        /// order.
        /// </summary>
        private static readonly List<Basisameise> Ameisen = new List<Basisameise>();

        public static void Main()
        {
            SpielerAttribute spieler = typeof(FirstOneKlasse).GetCustomAttribute<SpielerAttribute>();
            Console.WriteLine($"1. Team {spieler.Volkname}: {spieler.Vorname} ({spieler.Nachname})");
            Volk volk = new Volk(typeof(FirstOneKlasse));
            // The tests expect forty ants to be General 1, Heavy 10, Kaempfer 20, Sammler 5 and
            // Scout 4, so every later Finde number stays in range.
            for (int i = 0; i < 40; i++) { Ameisen.Add(volk.NeueAmeise()); }
            Console.WriteLine("1. 40 ants: " + string.Join(", ", volk.Anzahl.Select(k => $"{k.Value} {k.Key}")));

            Basisameise general = Finde("General", 0);
            // Wartet stores the nest in the shared bau and sprays a mark with Information 1 at the
            // General's spot; only that mark draws Heavies.
            general.Wartet();
            Zeige("2. General waits", general);
            Basisameise heavy = Finde("Heavy", 0);
            heavy.X = 200;
            heavy.RiechtFreund(general.GesprühteMarkierung);
            Zeige($"2. Heavy smells mark {general.GesprühteMarkierung.Information}", heavy);

            Basisameise scout = Finde("Scout", 0);
            scout.Wartet();
            Zeige("3. Scout waits", scout);
            Zucker fern = new Zucker { X = 400, Y = 300, Menge = 100 };
            Zucker nah = new Zucker { X = 120, Y = 160, Menge = 100 };
            // From the origin the piles lie sqrt(400² + 300²) = 500 and sqrt(120² + 160²) = 200
            // away; the repeated sighting takes no new slot.
            scout.Sieht(fern);
            scout.Sieht(nah);
            scout.Sieht(fern);
            Zeige("3. Scout sees sugar at 500, at 200, at 500 again", scout);
            // The nearer pile, in Z2, should become NaechsterBerg 2.
            general.Tick();
            Zeige("3. General ticks", general);

            Basisameise sammler = Finde("Sammler", 0);
            // Heading for Z2 gives Richtung Atan2(160, 120) = 53.13 degrees, rounded to 53, and
            // 200 to walk.
            sammler.Wartet();
            Zeige("4. Sammler waits", sammler);
            // Here the pile is sqrt(12² + 16²) = 20 away, under the 30 at which the tests expect a
            // ticking Sammler to take it as Ziel.
            sammler.X = 108;
            sammler.Y = 144;
            sammler.ZurückgelegteStrecke = 180;
            sammler.Tick();
            Zeige("4. Sammler near the pile ticks", sammler);
            sammler.X = nah.X;
            sammler.Y = nah.Y;
            // The tests expect a Sammler to take 10, and the label is built after this call, so it
            // shows 90 left.
            sammler.ZielErreicht(nah);
            Zeige($"4. Sammler reaches the pile (left {nah.Menge})", sammler);

            // The apple is 150 from the origin, nearer than the fruit at 500, so it should stay
            // NaechsterApfel.
            Obst apfel = new Obst { X = -90, Y = 120, Menge = 50 };
            scout.Sieht(apfel);
            scout.Sieht(new Obst { X = -300, Y = -400, Menge = 50 });
            Zeige("5. Scout sees fruit at 150, then at 500", scout);
            general.Tick();
            Zeige("5. General ticks", general);
            Basisameise träger = Finde("Sammler", 1);
            träger.Wartet();
            Zeige("5. Another Sammler waits", träger);
            träger.X = apfel.X;
            träger.Y = apfel.Y;
            // 0 carriers times any load limit is below Menge 50, so the Sammler takes the fruit
            // and the stub's Nimm makes AnzahlTräger 1.
            träger.ZielErreicht(apfel);
            Zeige($"5. It reaches the fruit ({apfel.AnzahlTräger} carrier)", träger);

            // Angriff 0 and a load of 5 make this enemy prey: attacked, listed in Opfer, then
            // hunted by the idle Kaempfer toward direction 0 for 300.
            Ameise beute = new Ameise { X = 300, Y = 0, Angriff = 0, AktuelleEnergie = 50, AktuelleLast = 5 };
            Basisameise kaempfer = Finde("Kaempfer", 0);
            kaempfer.SiehtFeind(beute);
            Zeige($"6. Kaempfer sees an unarmed enemy with sugar (prey {FirstOneKlasse.Opfer.Count})", kaempfer);
            Basisameise jäger = Finde("Kaempfer", 1);
            jäger.Wartet();
            Zeige("6. Idle Kaempfer waits", jäger);

            // Too strong for a Sammler, which should flee from (0, 100) toward 90 + 180 = 270;
            // Heavies attack it anyway, and only they attack bugs.
            Ameise feind = new Ameise { X = 0, Y = 100, Angriff = 30, AktuelleEnergie = 300 };
            Basisameise sammler3 = Finde("Sammler", 2);
            sammler3.SiehtFeind(feind);
            Zeige("7. Sammler sees a stronger armed enemy", sammler3);
            Basisameise heavy2 = Finde("Heavy", 1);
            heavy2.SiehtFeind(feind);
            Zeige("7. Heavy sees it", heavy2);
            Basisameise heavy3 = Finde("Heavy", 2);
            heavy3.SiehtFeind(new Wanze { X = -100, Y = 0, Angriff = 50, AktuelleEnergie = 1000 });
            Zeige("7. Heavy sees a bug", heavy3);
            general.WirdAngegriffen(feind);
            Zeige("7. General is attacked", general);

            Basisameise müde = Finde("Kaempfer", 2);
            // As in the tests: past half the range with the nest already known, the Kaempfer
            // should turn to 180 with 600 to walk.
            müde.X = 600;
            müde.ZurückgelegteStrecke = 800;
            müde.Tick();
            Zeige($"8. Kaempfer after 800 of {müde.Reichweite} ticks", müde);
        }

        private static Basisameise Finde(string kaste, int nummer)
        {
            return Ameisen.Where(a => a.Kaste == kaste).ElementAt(nummer);
        }

        private static void Zeige(string schritt, Basisameise a)
        {
            // int.MaxValue is what GeheGeradeaus stores when given no distance.
            string strecke = a.RestStrecke == int.MaxValue ? "endless" : a.RestStrecke.ToString();
            // The Z, O, Berg and Apfel values are static, so each line also shows the colony's
            // shared memory, not just this ant.
            Console.WriteLine($"{schritt}: {a.Kaste} Richtung {a.Richtung}, to walk {strecke}, Ziel {Name(a.Ziel)}, "
                + $"ZielBesser {Name(((FirstOneKlasse)a).ZielBesser)}, "
                + $"Last {a.AktuelleLast}, Obst {Name(a.GetragenesObst)} | Z {Name(FirstOneKlasse.Z1)} {Name(FirstOneKlasse.Z2)} "
                + $"{Name(FirstOneKlasse.Z3)} Berg {FirstOneKlasse.NaechsterBerg} | O {Name(FirstOneKlasse.O1)} "
                + $"{Name(FirstOneKlasse.O2)} {Name(FirstOneKlasse.O3)} Apfel {FirstOneKlasse.NaechsterApfel}");
        }

        private static string Name(Spielobjekt objekt)
        {
            return objekt == null ? "-" : $"{objekt.GetType().Name}({objekt.X},{objekt.Y})";
        }
    }
}
