// Stand-in for the host's player API, which no package registry serves. It holds only the members
// that the colony uses, and records each command where the host can read it: no movement, fights
// or sight.
using System;
using System.Collections.Generic;

namespace AntMe.Deutsch
{
    /// <summary>
    /// Names the player and the colony.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SpielerAttribute : Attribute
    {
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Volkname { get; set; }
    }

    /// <summary>
    /// A caste of the colony and its modifiers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class KasteAttribute : Attribute
    {
        public string Name { get; set; }
        public int GeschwindigkeitModifikator { get; set; }
        public int DrehgeschwindigkeitModifikator { get; set; }
        public int SichtweiteModifikator { get; set; }
        public int LastModifikator { get; set; }
        public int AngriffModifikator { get; set; }
        public int ReichweiteModifikator { get; set; }
        public int EnergieModifikator { get; set; }
    }

    public enum Todesart
    {
    }

    public class Obst
    {
    }

    public class Zucker
    {
    }

    public class Markierung
    {
    }

    public class Wanze
    {
    }

    /// <summary>
    /// Another ant as one of ours sees it.
    /// </summary>
    public class Ameise
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int AktuelleEnergie { get; set; }

        /// <summary>
        /// Distance between this ant and the given one of ours, rounded to whole steps.
        /// </summary>
        public int BestimmeEntfernung(Basisameise ameise)
        {
            return (int)Math.Round(Math.Sqrt(Math.Pow(X - ameise.X, 2) + Math.Pow(Y - ameise.Y, 2)));
        }
    }

    /// <summary>
    /// Base class of the colony's ants: the host calls the event methods and reads back the commands.
    /// </summary>
    public abstract class Basisameise
    {
        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// The caste name, set by the host after BestimmeKaste.
        /// </summary>
        public string Kaste { get; set; }

        /// <summary>
        /// The enemy ant that the ant was last told to attack.
        /// </summary>
        public Ameise Angriffsziel { get; private set; }

        /// <summary>
        /// The distance the ant was last told to walk.
        /// </summary>
        public int Restdistanz { get; private set; }

        /// <summary>
        /// The heading in degrees after all turns.
        /// </summary>
        public int Richtung { get; private set; }

        /// <summary>
        /// Whether the ant was last told to head home.
        /// </summary>
        public bool GehtZuBau { get; private set; }

        public abstract string BestimmeKaste(Dictionary<string, int> anzahl);
        public abstract void Wartet();
        public abstract void WirdMüde();
        public abstract void IstGestorben(Todesart todesart);
        public abstract void Tick();
        public abstract void Sieht(Obst obst);
        public abstract void Sieht(Zucker zucker);
        public abstract void ZielErreicht(Obst obst);
        public abstract void ZielErreicht(Zucker zucker);
        public abstract void RiechtFreund(Markierung markierung);
        public abstract void SiehtFreund(Ameise ameise);
        public abstract void SiehtVerbündeten(Ameise ameise);
        public abstract void SiehtFeind(Ameise ameise);
        public abstract void SiehtFeind(Wanze wanze);
        public abstract void WirdAngegriffen(Ameise ameise);
        public abstract void WirdAngegriffen(Wanze wanze);

        protected void GreifeAn(Ameise ameise)
        {
            Angriffsziel = ameise;
            GehtZuBau = false;
        }

        protected void GeheGeradeaus(int entfernung)
        {
            Restdistanz = entfernung;
        }

        protected void DreheUmWinkel(int winkel)
        {
            Richtung = (Richtung + winkel) % 360;
        }

        protected void GeheZuBau()
        {
            Angriffsziel = null;
            GehtZuBau = true;
        }
    }
}
