/*
 * Checks FirstOneKlasse by making ants through a Volk, placing game objects by hand, calling the
 * handlers the simulation would call, and reading the stub's command results: Ziel, ZielBesser,
 * Richtung, RestStrecke and loads. The colony's memory is static, so the constructor, which xUnit
 * runs before each test, resets the food slots, Sammler counts, nearest indices, bau and Opfer,
 * and parallel runs are switched off. Objects left at default positions sit at the origin, so
 * expected distances and directions follow from the stub's Koordinate helpers.
 */
using System.Linq;
using AntMe.Deutsch;
using AntMe.Player.FirstOne;
using AntMe.Simulation;
using Xunit;
using static AntMe.Player.FirstOne.FirstOneKlasse;

// The player keeps its colony's memory in static fields: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FirstOne.Tests
{
    public class FirstOneKlasseTests
    {
        /// <summary>
        /// Both nearest indices go back to 1 and every slot, count and list is emptied, so no test
        /// sees another's colony.
        /// </summary>
        public FirstOneKlasseTests()
        {
            Z1 = Z2 = Z3 = null;
            O1 = O2 = O3 = null;
            O11 = O21 = O31 = Zaeler = 0;
            NaechsterBerg = NaechsterApfel = 1;
            bau = null;
            Opfer.Clear();
        }

        /// <summary>Makes ants the way the simulation does until one of the caste comes.</summary>
        private static FirstOneKlasse Neue(string kaste)
        {
            Volk volk = new Volk(typeof(FirstOneKlasse));
            Basisameise ameise;
            // Each call uses a fresh Volk, so the ant returned is the first of its caste; kaste
            // must be one the colony gives, or the loop never ends.
            do { ameise = volk.NeueAmeise(); } while (ameise.Kaste != kaste);
            return (FirstOneKlasse)ameise;
        }

        [Fact]
        public void FortyAntsGetTheCastesInOrder()
        {
            Volk volk = new Volk(typeof(FirstOneKlasse));
            for (int i = 0; i < 40; i++) { volk.NeueAmeise(); }
            // Ordering by key makes the expected string independent of the dictionary's order.
            Assert.Equal("General 1, Heavy 10, Kaempfer 20, Sammler 5, Scout 4",
                string.Join(", ", volk.Anzahl.OrderBy(k => k.Key).Select(k => $"{k.Key} {k.Value}")));
        }

        [Fact]
        public void GeneralMarksTheNestAndHeaviesFollowOnlyThatMark()
        {
            FirstOneKlasse general = Neue("General");
            general.X = 100;
            general.Wartet();
            // The General stores its Bau as the shared bau and stays put, with no Ziel and
            // RestStrecke 0.
            Assert.Same(general.Bau, bau);
            Assert.Equal(1, general.GesprühteMarkierung.Information);
            Assert.Equal((null, 0), (general.Ziel, general.RestStrecke));

            FirstOneKlasse heavy = Neue("Heavy");
            // A mark with another Information is ignored.
            heavy.RiechtFreund(new Markierung { Information = 2 });
            Assert.Null(heavy.Ziel);
            heavy.RiechtFreund(general.GesprühteMarkierung);
            Assert.Same(general.GesprühteMarkierung, heavy.Ziel);
        }

        [Fact]
        public void SeenFoodFillsTheSlotsAndMovesUpWhenUsedUp()
        {
            FirstOneKlasse scout = Neue("Scout");
            Zucker[] zucker = Enumerable.Range(0, 4).Select(i => new Zucker { Menge = 10 }).ToArray();
            scout.Sieht(zucker[0]);
            scout.Sieht(zucker[1]);
            // Seeing the same pile twice fills no second slot.
            scout.Sieht(zucker[0]);
            Assert.Equal(new[] { zucker[0], zucker[1], null }, new[] { Z1, Z2, Z3 });
            scout.Sieht(zucker[2]);
            // With all three slots full, a new pile lands in Z3, pushing out zucker[2].
            scout.Sieht(zucker[3]);
            Assert.Equal(new[] { zucker[0], zucker[1], zucker[3] }, new[] { Z1, Z2, Z3 });

            Obst[] obst = Enumerable.Range(0, 4).Select(i => new Obst { Menge = 10 }).ToArray();
            scout.Sieht(obst[0]);
            scout.Sieht(obst[1]);
            (O11, O21) = (5, 3);
            // obst[0] runs out after five Sammler were sent to it and three to obst[1]; the next
            // sighting takes its slot and its count drops to 0, while O2 keeps its 3.
            obst[0].Menge = 0;
            scout.Sieht(obst[2]);
            scout.Sieht(obst[3]);
            O31 = 1;
            Assert.Equal(new[] { obst[2], obst[1], obst[3] }, new[] { O1, O2, O3 });
            Assert.Equal((0, 3, 1), (O11, O21, O31));

            // The counts of Sammler sent move up with their fruits.
            zucker[0].Menge = 0;
            // A Tick drops used-up entries and shifts the rest up: zucker[0] leaves Z1, and
            // obst[1] leaves O2 with its 3, while obst[3] moves into O2 carrying its count 1.
            obst[1].Menge = 0;
            scout.Tick();
            Assert.Equal(new[] { zucker[1], zucker[3], null }, new[] { Z1, Z2, Z3 });
            Assert.Equal((obst[2], obst[3], (Obst)null, 0, 1, 0), (O1, O2, O3, O11, O21, O31));
            // obst[2] runs out next, so obst[3] with its 1 moves to O1.
            obst[2].Menge = 0;
            scout.Tick();
            Assert.Equal((obst[3], (Obst)null, 1, 0), (O1, O2, O11, O21));
        }

        [Fact]
        public void GeneralPicksTheNearestFoodForgetsFarFruitAndClearsCounts()
        {
            FirstOneKlasse general = Neue("General");
            // From the General at the origin, Z2 at 100 beats Z1 at 300, giving NaechsterBerg 2,
            // then 3 once Z3 at 50 appears.
            Z1 = new Zucker { X = 300 };
            Z2 = new Zucker { X = 100 };
            general.Tick();
            Assert.Equal(2, NaechsterBerg);
            Z3 = new Zucker { X = 50 };
            general.Tick();
            Assert.Equal(3, NaechsterBerg);

            O1 = new Obst { X = 300 };
            O2 = new Obst { X = 100 };
            general.Tick();
            Assert.Equal(2, NaechsterApfel);
            O3 = new Obst { X = 50 };
            general.Tick();
            Assert.Equal(3, NaechsterApfel);
            // One past half the General's Reichweite, the fruit in O3 is too far and is forgotten.
            O3.X = general.Reichweite / 2 + 1;
            general.Tick();
            Assert.Null(O3);

            // From Zaeler 499 the first Tick keeps O11 at 5 and the second clears it.
            Zaeler = 499;
            O11 = 5;
            general.Tick();
            Assert.Equal(5, O11);
            general.Tick();
            Assert.Equal(0, O11);
        }

        [Fact]
        public void SammlerFetchesSugarFromTheChosenPileOthersTakeNone()
        {
            // The General's Wartet sets the shared bau the Sammler later aims at.
            Neue("General").Wartet();
            Zucker zucker = new Zucker { X = 300, Y = 400, Menge = 100 };
            Z1 = new Zucker { X = 1000, Menge = 100 };
            Z2 = zucker;
            NaechsterBerg = 2;
            FirstOneKlasse sammler = Neue("Sammler");
            sammler.Wartet();
            // Z2 at (300, 400) is 500 away at Atan2(400, 300) = 53.13 degrees, rounded to 53.
            Assert.Equal((53, 500, zucker), (sammler.Richtung, sammler.RestStrecke, sammler.ZielBesser));

            // Sight 45: the pile becomes the Ziel closer than 30.
            sammler.Y = 370;
            // At (300, 370) the pile is exactly 30 away and not yet the Ziel; at Y 371 it is 29
            // away and becomes the Ziel.
            sammler.X = 300;
            sammler.Tick();
            Assert.Null(sammler.Ziel);
            sammler.Y = 371;
            sammler.Tick();
            Assert.Same(zucker, sammler.Ziel);

            sammler.ZielErreicht(zucker);
            // Taking 10 of the 100 leaves 90 and turns the Sammler toward the nest.
            Assert.Equal((10, 90, bau), (sammler.AktuelleLast, zucker.Menge, sammler.ZielBesser));
            foreach (string kaste in new[] { "Kaempfer", "Heavy" })
            {
                FirstOneKlasse andere = Neue(kaste);
                andere.X = 300;
                // Kaempfer and Heavy reaching the same pile take nothing but still set the nest as
                // ZielBesser.
                andere.ZielErreicht(zucker);
                Assert.Equal((0, 90, bau), (andere.AktuelleLast, zucker.Menge, andere.ZielBesser));
            }
        }

        [Fact]
        public void AtMostFiveSammlerAreSentToOneFruit()
        {
            O1 = new Obst { X = 100, Menge = 1000 };
            for (int i = 0; i < 5; i++)
            {
                FirstOneKlasse sammler = Neue("Sammler");
                // Each Sammler sent to O1 raises O11; five are allowed, so the sixth gets no
                // target until O11 is back at 0.
                sammler.Wartet();
                Assert.Same(O1, sammler.ZielBesser);
            }
            FirstOneKlasse sechster = Neue("Sammler");
            sechster.Wartet();
            Assert.Null(sechster.ZielBesser);
            O11 = 0;
            sechster.Wartet();
            Assert.Same(O1, sechster.ZielBesser);
        }

        [Fact]
        public void SammlerGoToTheSecondFruitAndTakeOnlyFruitThatNeedsCarriers()
        {
            O1 = new Obst { X = 100, Menge = 10 };
            O2 = new Obst { X = -100, Menge = 10 };
            FirstOneKlasse erster = Neue("Sammler");
            erster.Wartet();
            Assert.Same(O1, erster.ZielBesser);
            erster.X = 100;
            // 0 carriers times the load limit is below Menge 10, so the first Sammler takes the
            // fruit.
            erster.ZielErreicht(O1);
            Assert.Same(O1, erster.GetragenesObst);

            FirstOneKlasse zweiter = Neue("Sammler");
            zweiter.Wartet();
            Assert.Same(O2, zweiter.ZielBesser);
            // With one carrier already, the second Sammler takes nothing and AnzahlTräger stays 1.
            zweiter.ZielErreicht(O1);
            Assert.Null(zweiter.GetragenesObst);
            Assert.Equal(1, O1.AnzahlTräger);
        }

        [Fact]
        public void TickAfterHalfTheRangeHeadsForTheNestOnceItIsKnown()
        {
            FirstOneKlasse kaempfer = Neue("Kaempfer");
            kaempfer.Wartet();
            kaempfer.X = 600;
            kaempfer.ZurückgelegteStrecke = 800;
            // Without a known nest the Kaempfer keeps walking straight even past half its range.
            kaempfer.Tick();
            Assert.Equal(int.MaxValue, kaempfer.RestStrecke);

            bau = kaempfer.Bau;
            // With bau set, 749 walked still keeps it going and 800 turns it home: from X 600 the
            // nest at the origin is direction 180 and 600 away.
            kaempfer.ZurückgelegteStrecke = 749;
            kaempfer.Tick();
            Assert.Equal(int.MaxValue, kaempfer.RestStrecke);
            kaempfer.ZurückgelegteStrecke = 800;
            kaempfer.Tick();
            Assert.Equal((180, 600, bau), (kaempfer.Richtung, kaempfer.RestStrecke, kaempfer.ZielBesser));
        }

        [Fact]
        public void UnarmedEnemiesAreAttackedAndListedOnce()
        {
            Ameise beute = new Ameise { AktuelleEnergie = 10 };
            FirstOneKlasse sammler = Neue("Sammler");
            sammler.SiehtFeind(beute);
            // The same prey seen by a second ant is not listed again.
            Neue("Kaempfer").SiehtFeind(beute);
            Assert.Same(beute, sammler.Ziel);
            Assert.Equal(new[] { beute }, Opfer);
        }

        [Fact]
        public void ArmedEnemiesAreFledOrFoughtByTheOdds()
        {
            Ameise stark = new Ameise { X = 100, Angriff = 30, AktuelleEnergie = 300 };
            Ameise schwach = new Ameise { X = 100, Angriff = 5, AktuelleEnergie = 20 };
            foreach (string kaste in new[] { "Sammler", "Kaempfer" })
            {
                FirstOneKlasse ameise = Neue(kaste);
                ameise.SiehtFeind(stark);
                // Both flee from the strong enemy at (100, 0): direction 0 + 180 = 180, 100 to
                // walk, no Ziel.
                Assert.Equal((180, 100, null), (ameise.Richtung, ameise.RestStrecke, ameise.Ziel));
            }
            FirstOneKlasse sammler = Neue("Sammler");
            sammler.SiehtFeind(schwach);
            // Against the weak enemy a Sammler only stops and a Kaempfer attacks, while a Heavy
            // attacks even the strong one; armed enemies never enter Opfer.
            Assert.Equal((0, null), (sammler.RestStrecke, sammler.Ziel));
            FirstOneKlasse kaempfer = Neue("Kaempfer");
            kaempfer.SiehtFeind(schwach);
            Assert.Same(schwach, kaempfer.Ziel);
            FirstOneKlasse heavy = Neue("Heavy");
            heavy.SiehtFeind(stark);
            Assert.Same(stark, heavy.Ziel);
            Assert.Empty(Opfer);
        }

        [Fact]
        public void OnlyHeaviesAttackBugsAndAllButSammlerStrikeBack()
        {
            Wanze wanze = new Wanze { Angriff = 50 };
            FirstOneKlasse heavy = Neue("Heavy");
            // A Wanze is attacked by a Heavy but ignored by a Kaempfer.
            heavy.SiehtFeind(wanze);
            Assert.Same(wanze, heavy.Ziel);
            FirstOneKlasse kaempfer = Neue("Kaempfer");
            kaempfer.SiehtFeind(wanze);
            Assert.Null(kaempfer.Ziel);

            Ameise feind = new Ameise { Angriff = 10 };
            foreach (string kaste in new[] { "Kaempfer", "Heavy", "General", "Sammler" })
            {
                FirstOneKlasse ameise = Neue(kaste);
                ameise.WirdAngegriffen(feind);
                // Every caste but Sammler takes the attacker as Ziel.
                Assert.Equal(kaste != "Sammler", ameise.Ziel == feind);
            }
        }

        [Fact]
        public void IdleKaempferHuntTheFirstPreyThatCarriesFoodAndDeadPreyIsDropped()
        {
            Ameise leer = new Ameise { X = 50, AktuelleEnergie = 10 };
            Ameise mitObst = new Ameise { Y = 200, AktuelleEnergie = 10, GetragenesObst = new Obst() };
            // Only the second and third carry food, by fruit or by AktuelleLast; the first of them
            // in the list, mitObst at (0, 200), gives direction 90 and 200 to walk.
            Opfer.AddRange(new[] { leer, mitObst, new Ameise { X = 80, AktuelleEnergie = 10, AktuelleLast = 3 } });
            FirstOneKlasse kaempfer = Neue("Kaempfer");
            kaempfer.Wartet();
            Assert.Equal((90, 200), (kaempfer.Richtung, kaempfer.RestStrecke));

            FirstOneKlasse beschäftigt = Neue("Kaempfer");
            // A foreign ant in sight keeps an idle Kaempfer standing.
            beschäftigt.AnzahlFremderAmeisenInSichtweite = 1;
            beschäftigt.Wartet();
            Assert.Equal(0, beschäftigt.RestStrecke);

            // Prey with no energy left is removed from Opfer on the next Tick.
            mitObst.AktuelleEnergie = 0;
            kaempfer.Tick();
            Assert.DoesNotContain(mitObst, Opfer);
        }

        [Fact]
        public void IdleScoutWalksStraight()
        {
            FirstOneKlasse scout = Neue("Scout");
            scout.Wartet();
            // An idle Scout walks straight without end and with no Ziel.
            Assert.Equal((int.MaxValue, null), (scout.RestStrecke, scout.Ziel));
        }
    }
}
