/*
 * Runs one ant colony in the AntMe simulation, where the engine picks each new ant's caste through
 * BestimmeKaste and then calls the event overrides on every ant. All ants share static state: up
 * to three sugar heaps (Z1–Z3), up to three fruit pieces (O1–O3) with helper counters, the nest
 * object, and a list of defenceless enemy ants (Opfer). In Tick the General keeps that state
 * current by dropping far fruit and picking the nearest heap and fruit, while the other ants
 * compact the slots as sources run out. Idle Sammler and Heavy ants read those picks in Wartet.
 * GeheZuZielBesser steers toward an object and remembers it, so that Tick can switch to GeheZuZiel
 * once the ant is close.
 */
using System.Collections.Generic;
using System.Linq;
using AntMe.Deutsch;
using AntMe.Simulation;

namespace AntMe.Player.FirstOne
{
    /// <summary>
    /// The seven modifiers of each caste add up to zero; for example, General gives 2−1+2−1−1−1+0.
    /// The Name strings must match the keys read in BestimmeKaste and the Kaste comparisons below.
    /// </summary>
    [KasteAttribute(Name = "General", AngriffModifikator = 2, DrehgeschwindigkeitModifikator = -1, EnergieModifikator = 2, GeschwindigkeitModifikator = -1, LastModifikator = -1, ReichweiteModifikator = -1, SichtweiteModifikator = 0)]
    [KasteAttribute(Name = "Sammler", AngriffModifikator = -1, DrehgeschwindigkeitModifikator = 0, EnergieModifikator = -1, GeschwindigkeitModifikator = 2, LastModifikator = 2, ReichweiteModifikator = -1, SichtweiteModifikator = -1)]
    [KasteAttribute(Name = "Kaempfer", AngriffModifikator = 2, DrehgeschwindigkeitModifikator = 0, EnergieModifikator = -1, GeschwindigkeitModifikator = 1, LastModifikator = -1, ReichweiteModifikator = -1, SichtweiteModifikator = 0)]
    [KasteAttribute(Name = "Heavy", AngriffModifikator = 2, DrehgeschwindigkeitModifikator = -1, EnergieModifikator = 2, GeschwindigkeitModifikator = 0, LastModifikator = -1, ReichweiteModifikator = -1, SichtweiteModifikator = -1)]
    [KasteAttribute(Name = "Scout", AngriffModifikator = -1, DrehgeschwindigkeitModifikator = -1, EnergieModifikator = -1, GeschwindigkeitModifikator = 2, LastModifikator = -1, ReichweiteModifikator = 0, SichtweiteModifikator = 2)]
    [Spieler(Volkname = "AquaTeamHunterForce", Vorname = "Anna, Ben, Carl", Nachname = "Muster, Beispiel, Probe")]
       public class FirstOneKlasse : Basisameise
    {
        //Zucker
        public static Zucker Z1 = null;
        public static Zucker Z2 = null;
        public static Zucker Z3 = null;
        //Obst
        public static Obst O1 = null;
        public static Obst O2 = null;
        public static Obst O3 = null;
        /// <summary>
        /// O11, O21 and O31 count the Sammler sent to O1, O2 and O3. Wartet caps each at 5, the
        /// counters move along with their fruit when slots shift, and the General clears them every
        /// 500 ticks.
        /// </summary>
        public static int O11 = 0;
        public static int O21 = 0;
        public static int O31 = 0;
        //stuff
        public static int NaechsterBerg = 1;
        public static int NaechsterApfel = 1;
        /// <summary>
        /// The General sets this nest object through GeheZuBau. It stays null until the General has
        /// run, and until then GeheZuZielBesser(bau) does nothing.
        /// </summary>
        public static Spielobjekt bau = null;
        public static Ameise OverWatch = null;
        public static Spielobjekt OverWatchApfel = null;
        public static int OverWatchLast = 1000;
        public static bool HatteApfel = false;
        public static int Lebe;
        public static int Besiege;
        public static int GegnerBauAG;
        public static int GegnerBauDS = 0;
        /// <summary>
        /// Unlike the static fields, this belongs to each ant. It holds the last object steered to
        /// by GeheZuZielBesser and is cleared in Tick once the ant hands over to GeheZuZiel.
        /// </summary>
        public Spielobjekt ZielBesser = null;
        public static int GeneralAG;
        public static int InGegnerBase = 30;
        public static Ameise General = null;
        /// <summary>
        /// Enemy ants seen with Angriff 0 are added in SiehtFeind, dead or null entries are removed
        /// in Tick, and Kaempfer ants hunt the entries.
        /// </summary>
        public static List<Ameise> Opfer = new List<Ameise>();
        public int Laenge = Opfer.Count;
        /// <summary>
        /// The General counts its ticks here, and the count is reset together with the helper
        /// counters when it reaches 500.
        /// </summary>
        public static int Zaeler = 0;
        

        #region Befehle

        

        /// <summary>
        /// Castes are filled in priority order from the current counts: one General, then up to 4
        /// Scouts, 10 Heavy and 20 Kaempfer, with every further ant a Sammler. For example, counts
        /// of General 1, Scout 4 and Heavy 3 give "Heavy".
        /// </summary>
        public override string BestimmeKaste(Dictionary<string, int> anzahl)
        {
            if(anzahl["General"] < 1){return "General";}
            else if(anzahl["Scout"] < 4){return "Scout";}
            else if(anzahl["Heavy"] < 10){return "Heavy";}
            else if(anzahl["Kaempfer"] < 20){return "Kaempfer";}
            else{return "Sammler";};
        }

        public override void Wartet()
        {
            // The General walks to the nest and reads Ziel right after GeheZuBau to capture the
            // nest as bau. It then sprays marker information 1 with radius 100, which Heavy ants
            // follow in RiechtFreund.
            if(Kaste == "General")
            {
                GeheZuBau();
                bau = Ziel;
                SprüheMarkierung(1, 100);
               
                BleibStehen();
            }

            if (Kaste == "Sammler")
            {
                // When no sugar or fruit is known, the ant wanders straight ahead until Sieht
                // fills a slot.
                if (Z1 == null && Z2 == null && Z3 == null && O1 == null && O2 == null && O3 == null)
                {
                    GeheGeradeaus();
                }
                else
                {
                    // Sugar is targeted first, but any fruit branch below that fires calls
                    // GeheZuZielBesser again and replaces the direction and ZielBesser, so fruit
                    // has the final say.
                    if (Z1 != null || Z2 != null || Z3 != null)
                    {
                        if (NaechsterBerg == 1) { GeheZuZielBesser(Z1); }
                        if (NaechsterBerg == 2) { GeheZuZielBesser(Z2); }
                        if (NaechsterBerg == 3) { GeheZuZielBesser(Z3); }
                    }
                    // With a single known fruit, up to 5 ants go to it while it still needs
                    // carriers.
                    if (O1 != null && O2 == null)
                    {
                        if (BrauchtNochTräger(O1) && O11 < 5){GeheZuZielBesser(O1); O11++; }
                    }
                    if (O1 != null && O2 != null)
                    {
                        // With O1 judged nearest, O1 is filled first, and once it needs no more
                        // carriers or has 5 helpers, ants overflow to O2, which is also capped at
                        // 5.
                        if (NaechsterApfel == 1)
                        {
							if (BrauchtNochTräger(O1) && O11 < 5) 
                            {
                                GeheZuZielBesser(O1);
                                O11++; 
                            }
                            else
                            {if (O21 < 5){GeheZuZielBesser(O2); O21++;}}
                        }
                    }
                    // This branch acts only when both O2 and O3 are known and O2 was judged
                    // nearest; ants overflow to O3 once O2 needs no carriers.
                    if (O2 != null && O3 != null)
                    {
                        if (NaechsterApfel == 2)
                        {
                            if (BrauchtNochTräger(O2))
                            {if (O21 < 5) { GeheZuZielBesser(O2); O21++; }}
                            else
                            {if (O31 < 5) { GeheZuZielBesser(O3); O31++; }}
                        }
                    }
                    // When O3 is judged nearest, up to 5 ants go to it while it still needs
                    // carriers.
                    if (O3 != null)
                    {
                        if (NaechsterApfel == 3)
                        {
							if (BrauchtNochTräger(O3)) 
							{ if (O31 < 5) { GeheZuZielBesser(O3); O31++; } } 
                        }
                    }
                }
            }


            if (Kaste == "Kaempfer")
            {
                 // When idle with no enemy in sight, the ant heads for the first listed victim
                 // that is still alive and carrying sugar or fruit, aimed at its position at this
                 // moment. The return keeps the fallback wander from overriding that course.
                 if (Ziel == null && AnzahlFremderAmeisenInSichtweite < 1)
                {
                    for (int a = 0; a < Opfer.Count; a++)
                    {
                        if (Opfer.ElementAt(a) != null && ((Opfer.ElementAt(a).AktuelleEnergie > 0 && Opfer.ElementAt(a).AktuelleLast > 0) || (Opfer.ElementAt(a).GetragenesObst != null)))
                        {
                            DreheInRichtung(Koordinate.BestimmeRichtung(this, Opfer.ElementAt(a)));
                            GeheGeradeaus(Koordinate.BestimmeEntfernung(this, Opfer.ElementAt(a)));
                            return;
                        }
                    }
                    GeheGeradeaus();
                }
            }

            if (Kaste == "Scout")
            {
                    // Scouts only wander, so their Sieht calls keep filling the shared sugar and
                    // fruit slots.
                    GeheGeradeaus();
            }

            if (Kaste == "Heavy")
            {
                // Heavy ants go to the sugar heap the General picked, and in ZielErreicht they
                // turn back to the nest.
                if (Z1 == null && Z2 == null && Z3 == null)
                {
                    GeheGeradeaus();
                }
                else
                {
                    if (NaechsterBerg == 1) { GeheZuZielBesser(Z1); }
                    if (NaechsterBerg == 2) { GeheZuZielBesser(Z2); }
                    if (NaechsterBerg == 3) { GeheZuZielBesser(Z3); }
                }
            }
        }

        public override void WirdMüde()
        {
        }

        public override void IstGestorben(Todesart todesart)
        {
        }

        public override void Tick()
        {
            // This is integer division; a result below 2 means more than about half the range is
            // used, and the ant heads home. With Reichweite 3000, 1600 walked gives 3000/1601 = 1
            // and the ant turns back, while 1400 walked gives 2 and it goes on. The +1 avoids
            // dividing by zero on the first tick.
            if ((Reichweite / (ZurückgelegteStrecke + 1)) < 2)
            { GeheZuZielBesser(bau); }
            for (int t = 0; t < Opfer.Count; t++)
            {
                if (Opfer.ElementAt(t) == null || Opfer.ElementAt(t).AktuelleEnergie < 1){Opfer.RemoveAt(t);}
            }
            if(Ziel == null)
            {
                if ((Reichweite / (ZurückgelegteStrecke + 1)) < 2)
                { GeheZuZielBesser(bau); }
            }
            if (Kaste == "General")
            {
                if (O1 != null)
                {
                    // The General stands at the nest, so this drops fruit that lies farther than
                    // half the range from the nest.
                    if (Koordinate.BestimmeEntfernung(this, O1) > Reichweite / 2)
                    {
                        O1 = null;
                    }
                }
                if (O2 != null)
                {
                    if (Koordinate.BestimmeEntfernung(this, O2) > Reichweite / 2)
                    {
                        O2 = null;
                    }
                }
                if (O3 != null)
                {
                    if (Koordinate.BestimmeEntfernung(this, O3) > Reichweite / 2)
                    {
                        O3 = null;
                    }
                }
                // Zaeler is tested before it is incremented, so the helper counters are cleared
                // every 500 General ticks, which lets fruit that is still unfinished draw new
                // helpers.
                if (Zaeler == 500) { O11 = 0; O21 = 0; O31 = 0; Zaeler = 0; }
                Zaeler++;

                GeneralAG = this.Richtung;
                // Each tick the General re-reads the nest into bau and stays standing there.
                GeheZuBau();
                bau = Ziel;
                BleibStehen();
                // The nearest heap is chosen with strict comparisons, and equal distances leave
                // NaechsterBerg unchanged. With three heaps, orders not covered by the three
                // tests, such as distances 20, 50 and 10, also keep the previous value.
                if ((Z1 != null && Z2 == null && Z3 == null)) { NaechsterBerg = 1; }
                if ((Z1 != null && Z2 != null && Z3 == null))
                {
                    if (Koordinate.BestimmeEntfernung(this, Z1) < Koordinate.BestimmeEntfernung(this, Z2)) { NaechsterBerg = 1; }
                    if (Koordinate.BestimmeEntfernung(this, Z1) > Koordinate.BestimmeEntfernung(this, Z2)) { NaechsterBerg = 2; }
                }
                if ((Z1 != null && Z2 != null && Z3 != null))
                {
                    if (Koordinate.BestimmeEntfernung(this, Z1) < Koordinate.BestimmeEntfernung(this, Z2) && Koordinate.BestimmeEntfernung(this, Z2) < Koordinate.BestimmeEntfernung(this, Z3)) { NaechsterBerg = 1; }
                    if (Koordinate.BestimmeEntfernung(this, Z1) > Koordinate.BestimmeEntfernung(this, Z2) && Koordinate.BestimmeEntfernung(this, Z2) < Koordinate.BestimmeEntfernung(this, Z3)) { NaechsterBerg = 2; }
                    if (Koordinate.BestimmeEntfernung(this, Z1) > Koordinate.BestimmeEntfernung(this, Z2) && Koordinate.BestimmeEntfernung(this, Z2) > Koordinate.BestimmeEntfernung(this, Z3)) { NaechsterBerg = 3; }
                }

                //Apfel
                if ((O1 != null && O2 == null && O3 == null)) { NaechsterApfel = 1; }
                // The same nearest-pick logic as for sugar applies to the fruit slots and sets
                // NaechsterApfel.
                if ((O1 != null && O2 != null && O3 == null))
                {
                    if (Koordinate.BestimmeEntfernung(this, O1) < Koordinate.BestimmeEntfernung(this, O2)) { NaechsterApfel = 1; }
                    if (Koordinate.BestimmeEntfernung(this, O1) > Koordinate.BestimmeEntfernung(this, O2)) { NaechsterApfel = 2; }
                }
                if ((O1 != null && O2 != null && O3 != null))
                {
                    if (Koordinate.BestimmeEntfernung(this, O1) < Koordinate.BestimmeEntfernung(this, O2) && Koordinate.BestimmeEntfernung(this, O2) < Koordinate.BestimmeEntfernung(this, O3)) { NaechsterApfel = 1; }
                    if (Koordinate.BestimmeEntfernung(this, O1) > Koordinate.BestimmeEntfernung(this, O2) && Koordinate.BestimmeEntfernung(this, O2) < Koordinate.BestimmeEntfernung(this, O3)) { NaechsterApfel = 2; }
                    if (Koordinate.BestimmeEntfernung(this, O1) > Koordinate.BestimmeEntfernung(this, O2) && Koordinate.BestimmeEntfernung(this, O2) > Koordinate.BestimmeEntfernung(this, O3)) { NaechsterApfel = 3; }
                }
            }
            else
            {
                //Zucker
                if (Z1 != null) { if (Z1.Menge == 0) { Z1 = Z2; Z2 = Z3; Z3 = null; } }
                // Non-General ants compact the sugar slots: an empty heap (Menge 0) is removed,
                // and null gaps are filled from the later slots. For example, Z1 empty, Z2 A and
                // Z3 B become Z1 A, Z2 B and Z3 null.
                if (Z2 != null) { if (Z2.Menge == 0) { Z2 = Z3; Z3 = null; } }
                if (Z3 != null) { if (Z3.Menge == 0) { Z3 = null; } }
                if(Z1 == null) { Z1 = Z2; Z2 = Z3; Z3 = null; }
                if(Z2 == null) { Z2 = Z3; Z3 = null; }
                //Obst
                  if (O1 != null) { if (O1.Menge == 0) { O1 = O2; O2 = O3; O3 = null; O11 = O21; O21 = O31; O31 = 0; } }
                  if (O2 != null) { if (O2.Menge == 0) { O2 = O3; O3 = null; O21 = O31; O31 = 0; } }
                  if (O3 != null) { if (O3.Menge == 0) { O3 = null; O31 = 0; } }
                  if (O1 == null) { O1 = O2; O2 = O3; O3 = null; O11 = O21; O21 = O31; O31 = 0; }
                  if (O2 == null) { O2 = O3; O3 = null; O21 = O31; O31 = 0; }

                  // Once the remembered object is within Sichtweite/1.5 (below 60 for a Sichtweite
                  // of 90), control passes to GeheZuZiel so the engine can raise ZielErreicht.
                  // Clearing ZielBesser makes this handover happen only once.
                  if (ZielBesser != null)
                  {
                      int entfernung = Koordinate.BestimmeEntfernung(this, ZielBesser);
                      if (entfernung < Sichtweite / 1.5)
                      {
                         
                          GeheZuZiel(ZielBesser);
                          ZielBesser = null;
                      }
                  }
            }

            // The caste name is shown above the ant in the simulation view.
            Denke(Kaste);
            Laenge = Opfer.Count;
        }

        /// <summary>
        /// Fruit already held in a slot is ignored. A new fruit goes into the first slot that is
        /// null or used up, and that slot's counter resets; when all three hold live fruit, the new
        /// one is dropped.
        /// </summary>
        public override void Sieht(Obst obst)
        {
            if (O1 == obst) { }
            else { if (O2 == obst) { } else { if (O3 == obst) { } else
                        {
                            if (O1 == null || O1.Menge == 0) { O1 = obst; O11 = 0; }
                            else { 
                                if (O2 == null || O2.Menge == 0) { O2 = obst; O21 = 0; } 
                                else if (O3 == null || O3.Menge == 0) { O3 = obst; O31 = 0; } 
                            }
                        } } }
        }

        /// <summary>
        /// New sugar takes the first null slot, and when all three slots are taken, Z3 is
        /// overwritten with it.
        /// </summary>
        public override void Sieht(Zucker zucker)
        {
            if (Z1 == zucker) { }
            else { if (Z2 == zucker) { } else { if (Z3 == zucker) { } else
                        {
                            if (Z1 == null) { Z1 = zucker; }
                            else
                            {
                                if (Z2 == null) { Z2 = zucker; }
                                else { Z3 = zucker; }
                            }
                        }}}
        }

        /// <summary>
        /// Only a Sammler picks up fruit, and only while the fruit still needs carriers, then heads
        /// home through GeheZuZielBesser(bau).
        /// </summary>
        public override void ZielErreicht(Obst obst)
        {
            if (Kaste == "Sammler")
            {
			if (BrauchtNochTräger(obst)) 
			{
                Nimm(obst);
					 GeheZuZielBesser(bau); 
			}
            }
        }

        /// <summary>
        /// A Sammler takes sugar and goes home. Kaempfer and Heavy ants that were steered to sugar
        /// simply return to the nest.
        /// </summary>
        public override void ZielErreicht(Zucker zucker)
        {
            if (Kaste == "Sammler")
            {
                Nimm(zucker);
                GeheZuZielBesser(bau);
            }
            if (Kaste == "Kaempfer")
            {
                GeheZuZielBesser(bau);
            }
            if (Kaste == "Heavy")
            {
                GeheZuZielBesser(bau);
            }
        }

        /// <summary>
        /// Heavy ants follow the General's nest marker (information 1) while GegnerBauDS is 0.
        /// </summary>
        public override void RiechtFreund(Markierung markierung)
        {
            if (Kaste == "Heavy")
            {
                if (markierung.Information == 1)
                {
                    if(GegnerBauDS == 0)
                    {GeheZuZiel(markierung);}
                }
            }
        }

        public override void SiehtFreund(Ameise ameise)
        {
        }

        public override void SiehtVerbündeten(Ameise ameise)
        {
        }

        public override void SiehtFeind(Ameise ameise)
        {
                // Defenceless enemies are attacked by any armed ant and added to Opfer once, which
                // the IstInListe check ensures.
                if (ameise.Angriff == 0) 
				{ 
					if (Angriff > 0) 
					{ 
						GreifeAn(ameise); 
					} 
				}
				 
							
                if (ameise.Angriff == 0) 
				{
					if ( !IstInListe(ameise, Opfer))
					{	
						Opfer.Add(ameise);
					}
                }
            
            // An unarmed ant stops here for defenceless enemies, and for armed ones nothing below
            // fires because the block requires Angriff > 0.
            if(Angriff == 0)
            {
                if (ameise.Angriff > 0)
                {
                }
                else { return; }
            }

            if (Angriff > 0 && ameise.Angriff > 0)
            {
                if (Kaste == "Heavy")
                {
                    GreifeAn(ameise);
                }
                else
                {
                    // This compares hits to die, using integer division: with own energy 100 and
                    // enemy attack 30 the result is 3, and with enemy energy 200 and own attack 50
                    // it is 4, so 3 < 4 and the ant flees 100 steps. Otherwise only Kaempfer
                    // engage, and Heavy ants attack without this test.
                    if ((AktuelleEnergie/ameise.Angriff) < (ameise.AktuelleEnergie/ Angriff))
                    {
                        GeheWegVon(ameise, 100);
                    }
                    else {
                        if (Kaste == "Kaempfer")
                        {
                            GreifeAn(ameise);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only Heavy ants attack bugs.
        /// </summary>
        public override void SiehtFeind(Wanze wanze)
        {
            if (Kaste == "Heavy")
            {
                GreifeAn(wanze);
            }
        }

        /// <summary>
        /// Kaempfer, Heavy and General ants strike back when attacked, while Scouts and Sammler do
        /// not react.
        /// </summary>
        public override void WirdAngegriffen(Ameise ameise)
        {
            if (Kaste == "Kaempfer")
            {
                GreifeAn(ameise);
            }
            if (Kaste == "Heavy")
            {
                GreifeAn(ameise);
            }
            if(Kaste == "General")
            {
                GreifeAn(ameise);
            }
        }

        public override void WirdAngegriffen(Wanze wanze)
        {
            
        }
        #endregion

        #region Methoden

        /// <summary>
        /// This is a linear search comparing ant references, and SiehtFeind uses it to keep Opfer
        /// free of duplicates.
        /// </summary>
        protected bool IstInListe(Ameise Ant, List<Ameise> Opf)
        {
            for (int i = 0; i < Opfer.Count; i++)
            {
                if (Opf.ElementAt(i) == Ant) { return true; }
            }
            return false;
        }

        /// <summary>
        /// The ant turns and walks the measured distance instead of setting Ziel, so ZielErreicht
        /// fires only after Tick hands over to GeheZuZiel. A null object leaves the ant's course
        /// and ZielBesser unchanged.
        /// </summary>
        protected void GeheZuZielBesser(Spielobjekt spielobjekt)
        {
            if (spielobjekt != null)
            {
                int richtung = Koordinate.BestimmeRichtung(this, spielobjekt);
                int entfernung = Koordinate.BestimmeEntfernung(this, spielobjekt);
                DreheInRichtung(richtung);
                GeheGeradeaus(entfernung);
                this.ZielBesser = spielobjekt;
            }
        }
        #endregion
    }
}
