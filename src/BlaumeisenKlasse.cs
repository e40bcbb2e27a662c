using System;
using System.Collections.Generic;
using System.Linq;
using AntMe.Deutsch;

namespace AntMe.Player.Blaumeisen
{
    /// <summary>
    /// Command-Ant-Quellcode für ein AntMe-Volk.
    /// Den Namen der Klasse können Sie frei wählen, müssen Sie aber im Attribute für die Ameise eintragen.
    /// </summary>
    [Spieler(Vorname = "", Nachname = "", Volkname = "Blaumeisen")]
    [Kaste(
        Name = "Destroy",
        GeschwindigkeitModifikator = -1,
        DrehgeschwindigkeitModifikator = 0,
        SichtweiteModifikator = -1,
        LastModifikator = -1,
        AngriffModifikator = 2,
        ReichweiteModifikator = 0,
        EnergieModifikator = 1)]
    [Kaste(
        Name = "Search",
        GeschwindigkeitModifikator = 2,
        DrehgeschwindigkeitModifikator = 0,
        SichtweiteModifikator = 1,
        LastModifikator = -1,
        AngriffModifikator = -1,
        ReichweiteModifikator = 0,
        EnergieModifikator = -1)]
    public class BlaumeisenKlasse : Basisameise
    {
        /// <summary>
        /// Shared by every ant of the colony: maps each sighted enemy ant to how many comrades are
        /// counted as attacking it. Fighters skip entries that have reached 3.
        /// </summary>
        private static Dictionary<Ameise, int> ameisen = new Dictionary<Ameise, int>();

        private Ameise ziel;

        /// <summary>
        /// Wird nach der Geburt zur Bestimmung der Kaste gerufen.
        /// </summary>
        /// <param name="anzahl">die aktuelle Anzahl von Ameisen pro Kaste.</param>
        /// <returns>Name der Kaste</returns>
        public override string BestimmeKaste(Dictionary<string, int> anzahl)
        {
            // The first 15 ants become fast scouts. Every later ant is a slow, heavy fighter.
            if (anzahl["Search"] < 15) return "Search";
            return "Destroy";
        }

        /// <summary>
        /// Bewegung, wenn die Ameise keine Aufgabe hat.
        /// </summary>
        public override void Wartet()
        {
            if (Kaste == "Destroy")
            {
                // An idle fighter attacks nothing, so it frees its old slot before picking.
                if (ziel != null && ameisen.ContainsKey(ziel)) ameisen[ziel]--;
                ziel = null;
                // Guard needed because First() throws on an empty sequence.
                if (ameisen.Any(i => i.Value < 3))
                {
                    // Nearest enemy with fewer than 3 attackers. For example, with counts {A:3 at
                    // 10, B:1 at 40, C:2 at 25}, C is chosen.
                    ziel = ameisen
                        .Where(i => i.Value < 3)
                        .OrderBy(i => i.Key.BestimmeEntfernung(this))
                        .First().Key;
                    // Counted before attacking, so the next fighter evaluating the map this tick
                    // already sees the slot as taken.
                    ameisen[ziel]++;
                    GreifeAn(ziel);
                    return;
                }
            }
            else
            {
                // Scouts turn 2 degrees before each 20-step stretch, so idle scouts sweep in a
                // wide curve instead of a straight line.
                DreheUmWinkel(2);
            }

            // Runs for scouts and for a fighter that found no enemy to attack.
            GeheGeradeaus(20);
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise müde wird.
        /// </summary>
        public override void WirdMüde()
        {
            // Releases this ant's attack slot so another fighter can take the enemy while this one
            // heads home.
            if (ziel != null && ameisen.ContainsKey(ziel))
            {
                ameisen[ziel]--;
                ziel = null;
            }
            GeheZuBau();
        }

        public override void IstGestorben(Todesart todesart)
        {
            // A dead ant frees its slot. ziel is left as is since the ant takes no further turns.
            if (ziel != null && ameisen.ContainsKey(ziel)) ameisen[ziel]--;
        }

        public override void Tick()
        {
            // Rebuilds the shared map each tick so enemies with no energy left drop out. The map
            // is replaced, so an ant's ziel may no longer be a key, which is why the release code
            // checks ContainsKey first.
            ameisen = ameisen.Where(i => i.Key.AktuelleEnergie > 0).ToDictionary(i => i.Key, i => i.Value);
        }

        // Die folgenden Methoden werden gerufen, wenn eine Ameise etwas erkennt und melden will. Soll der Ameise etwas befohlen werden,
        // dann müssen hier die entsprechenden Methoden gerufen werden.
        // Z.B. wenn die Ameise ein Objekt erkennt, soll es geholt werden: Hole(pObjekt);

        /// <summary>
        /// Wird gerufen, wenn die Ameise ein Obst sieht.
        /// </summary>
        /// <param name="obst">das Obst, das die Ameise entdeckt hat.</param>
        public override void Sieht(Obst obst)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise einen Zuckerhaufen sieht.
        /// </summary>
        /// <param name="zucker">der Zuckerhaufen, den die Ameise entdeckt hat.</param>
        public override void Sieht(Zucker zucker)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise ein Obst erreicht (also berühren/aufheben kann).
        /// </summary>
        /// <param name="obst">das Obst, was sie erreicht hat.</param>
        public override void ZielErreicht(Obst obst)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise einen Zuckerhaufen erreicht (also berühren/aufheben kann).
        /// </summary>
        /// <param name="zucker">der Zuckerhaufen, den sie erreicht hat.</param>
        public override void ZielErreicht(Zucker zucker)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise eine Freundliche-Duftmarke riecht.
        /// </summary>
        /// <param name="markierung">die Markierung, die die Ameise gefunden hat.</param>
        public override void RiechtFreund(Markierung markierung)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise eine eigene Ameise sieht.
        /// Verbündete Ameisen (aus Friendly-Ants-Dlls) oder feindliche Ameisen
        /// werden durch andere Methoden gemeldet.
        /// </summary>
        /// <param name="ameise">die Ameise, die die Ameise gefunden hat.</param>
        public override void SiehtFreund(Ameise ameise)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise eine verbündete-Ameisen-Dll-Ameise sieht.
        /// </summary>
        /// <param name="ameise">Die Ameise, die die Ameise gefunden hat.</param>
        public override void SiehtVerbündeten(Ameise ameise)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise eine fremde Ameise sieht.
        /// </summary>
        /// <param name="ameise">Die Ameise, die die Ameise gefunden hat.</param>
        public override void SiehtFeind(Ameise ameise)
        {
            // A new enemy starts at 1, counting the ant that sighted it even if it is a scout that
            // does not attack.
            if (!ameisen.ContainsKey(ameise))
                ameisen.Add(ameise, 1);

            // Only fighters react to enemies. Scouts just report them into the shared map.
            if (Kaste == "Destroy")
            {
                if (ziel == ameise)
                {
                    GreifeAn(ameise);
                }
                else if (ziel == null || ameisen[ameise] < 3)
                {
                    // Switching targets frees the slot on the old one.
                    if (ziel != null && ameisen.ContainsKey(ziel)) ameisen[ziel]--;
                    ziel = ameise;
                    ameisen[ameise]++;
                    GreifeAn(ameise);
                }
            }
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise eine WANZE sieht.
        /// </summary>
        /// <param name="wanze">Die Wanze, die die Ameise gefunden hat.</param>
        public override void SiehtFeind(Wanze wanze)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise von einer Ameise angegriffen wird.
        /// </summary>
        /// <param name="ameise">die Ameise, die die Ameise angreift.</param>
        public override void WirdAngegriffen(Ameise ameise)
        {
        }

        /// <summary>
        /// Wird gerufen, wenn die Ameise von einer Wanze angegriffen wird.
        /// </summary>
        /// <param name="wanze">die Wanze, die die Ameise angreift.</param>
        public override void WirdAngegriffen(Wanze wanze)
        {
        }
    }
}
