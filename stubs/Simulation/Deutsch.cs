// Stand-in for the simulation's player API (no registry serves it): the game objects, the
// distance and direction helpers, and Basisameise with its handlers and commands. Nothing moves,
// sees or fights by itself here: the host's part places the objects and calls the handlers, and
// each command only sets the ant's state for the host to read.
using System;
using System.Collections.Generic;

namespace AntMe.Deutsch
{
    public class Spielobjekt
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class Bau : Spielobjekt { }

    public class Zucker : Spielobjekt
    {
        public int Menge { get; set; }
    }

    public class Obst : Spielobjekt
    {
        public int Menge { get; set; }
        public int AnzahlTräger { get; set; }
    }

    public class Markierung : Spielobjekt
    {
        public int Information { get; set; }
        public int Ausbreitung { get; set; }
    }

    public class Insekt : Spielobjekt
    {
        public int Angriff { get; set; }
        public int AktuelleEnergie { get; set; }
    }

    public class Wanze : Insekt { }

    public class Ameise : Insekt
    {
        public int AktuelleLast { get; set; }
        public Obst GetragenesObst { get; set; }
    }

    public enum Todesart { Verhungert, Gefressen, Besiegt }

    public static class Koordinate
    {
        public static int BestimmeEntfernung(Spielobjekt von, Spielobjekt nach)
        {
            return (int)Math.Round(Math.Sqrt(Math.Pow(nach.X - von.X, 2) + Math.Pow(nach.Y - von.Y, 2)));
        }

        public static int BestimmeRichtung(Spielobjekt von, Spielobjekt nach)
        {
            int richtung = (int)Math.Round(Math.Atan2(nach.Y - von.Y, nach.X - von.X) * 180 / Math.PI);
            return (richtung + 360) % 360;
        }
    }

    public abstract class Basisameise : Ameise
    {
        public string Kaste { get; set; }
        public Bau Bau { get; set; }
        public Spielobjekt Ziel { get; set; }
        public int Richtung { get; set; }
        /// <summary>The distance still to walk; int.MaxValue walks without end.</summary>
        public int RestStrecke { get; set; }
        public int MaximaleLast { get; set; }
        public int Reichweite { get; set; }
        public int Sichtweite { get; set; }
        public int ZurückgelegteStrecke { get; set; }
        public int AnzahlFremderAmeisenInSichtweite { get; set; }
        public Markierung GesprühteMarkierung { get; set; }
        public string Gedanke { get; set; }

        public abstract string BestimmeKaste(Dictionary<string, int> anzahl);
        public virtual void Wartet() { }
        public virtual void WirdMüde() { }
        public virtual void IstGestorben(Todesart todesart) { }
        public virtual void Tick() { }
        public virtual void Sieht(Obst obst) { }
        public virtual void Sieht(Zucker zucker) { }
        public virtual void ZielErreicht(Obst obst) { }
        public virtual void ZielErreicht(Zucker zucker) { }
        public virtual void RiechtFreund(Markierung markierung) { }
        public virtual void SiehtFreund(Ameise ameise) { }
        public virtual void SiehtVerbündeten(Ameise ameise) { }
        public virtual void SiehtFeind(Ameise ameise) { }
        public virtual void SiehtFeind(Wanze wanze) { }
        public virtual void WirdAngegriffen(Ameise ameise) { }
        public virtual void WirdAngegriffen(Wanze wanze) { }

        protected void DreheInRichtung(int richtung)
        {
            Richtung = (richtung % 360 + 360) % 360;
        }

        protected void GeheGeradeaus()
        {
            GeheGeradeaus(int.MaxValue);
        }

        protected void GeheGeradeaus(int entfernung)
        {
            RestStrecke = entfernung;
            Ziel = null;
        }

        protected void GeheZuZiel(Spielobjekt ziel)
        {
            DreheInRichtung(Koordinate.BestimmeRichtung(this, ziel));
            RestStrecke = Koordinate.BestimmeEntfernung(this, ziel);
            Ziel = ziel;
        }

        protected void GeheZuBau()
        {
            GeheZuZiel(Bau);
        }

        protected void BleibStehen()
        {
            Ziel = null;
            RestStrecke = 0;
        }

        protected void GeheWegVon(Spielobjekt objekt, int entfernung)
        {
            DreheInRichtung(Koordinate.BestimmeRichtung(this, objekt) + 180);
            GeheGeradeaus(entfernung);
        }

        protected void GreifeAn(Insekt insekt)
        {
            Ziel = insekt;
        }

        protected void Nimm(Zucker zucker)
        {
            int menge = Math.Min(MaximaleLast - AktuelleLast, zucker.Menge);
            zucker.Menge -= menge;
            AktuelleLast += menge;
        }

        protected void Nimm(Obst obst)
        {
            GetragenesObst = obst;
            obst.AnzahlTräger++;
        }

        protected bool BrauchtNochTräger(Obst obst)
        {
            return obst.AnzahlTräger * MaximaleLast < obst.Menge;
        }

        protected void SprüheMarkierung(int information, int ausbreitung)
        {
            GesprühteMarkierung = new Markierung { X = X, Y = Y, Information = information, Ausbreitung = ausbreitung };
        }

        protected void Denke(string gedanke)
        {
            Gedanke = gedanke;
        }
    }
}
