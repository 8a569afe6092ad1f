// Stand-in for the simulation's player API (no registry serves it): the attributes a player
// class carries and Volk, the host's part of loading a player and making its ants.
// A caste's value is base x (2 + modifier) / 2 in whole numbers, with the bases
// Angriff 10, Energie 100, Last 5, Reichweite 3000 and Sichtweite 90.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AntMe.Deutsch;

namespace AntMe.Simulation
{
    /// <summary>
    /// Volk indexes the class's KasteAttribute entries by Name, so two entries with one name make
    /// ToDictionary throw. NeueAmeise creates the class without arguments, lets BestimmeKaste pick
    /// a caste from a copy of the counts, counts that caste and places the ant at Bau.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class KasteAttribute : Attribute
    {
        public string Name { get; set; }
        public int AngriffModifikator { get; set; }
        public int DrehgeschwindigkeitModifikator { get; set; }
        public int EnergieModifikator { get; set; }
        public int GeschwindigkeitModifikator { get; set; }
        public int LastModifikator { get; set; }
        public int ReichweiteModifikator { get; set; }
        public int SichtweiteModifikator { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SpielerAttribute : Attribute
    {
        public string Volkname { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
    }

    public class Volk
    {
        private readonly Type klasse;
        private readonly Dictionary<string, KasteAttribute> kasten;

        public Bau Bau { get; } = new Bau();
        public Dictionary<string, int> Anzahl { get; } = new Dictionary<string, int>();

        public Volk(Type klasse)
        {
            this.klasse = klasse;
            kasten = klasse.GetCustomAttributes<KasteAttribute>().ToDictionary(k => k.Name);
            foreach (string name in kasten.Keys) { Anzahl[name] = 0; }
        }

        public Basisameise NeueAmeise()
        {
            Basisameise ameise = (Basisameise)Activator.CreateInstance(klasse);
            string kaste = ameise.BestimmeKaste(new Dictionary<string, int>(Anzahl));
            KasteAttribute k = kasten[kaste];
            Anzahl[kaste]++;
            ameise.Kaste = kaste;
            ameise.Angriff = Wert(10, k.AngriffModifikator);
            ameise.AktuelleEnergie = Wert(100, k.EnergieModifikator);
            ameise.MaximaleLast = Wert(5, k.LastModifikator);
            ameise.Reichweite = Wert(3000, k.ReichweiteModifikator);
            ameise.Sichtweite = Wert(90, k.SichtweiteModifikator);
            ameise.X = Bau.X;
            ameise.Y = Bau.Y;
            ameise.Bau = Bau;
            return ameise;
        }

        private static int Wert(int basis, int modifikator)
        {
            return basis * (2 + modifikator) / 2;
        }
    }
}
