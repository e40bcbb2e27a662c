/*
 * Runs the colony without the host. It finds the class marked with SpielerAttribute, prints the
 * colony and each caste's modifiers, and creates 18 ants that choose their castes from running
 * counts. It then sends a fixed script of events to chosen scouts and fighters. Order matters,
 * because the colony keeps its enemies in a static field, so each fighter acts on what earlier
 * ants reported.
 */
using System;
using System.Linq;
using System.Reflection;
using AntMe.Deutsch;
using AntMe.Player.Blaumeisen;

namespace Blaumeisen.Example
{
    /// <summary>
    /// Plays the host's part: loads the colony, lets its ants be born and hands them events.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // First throws InvalidOperationException when no type in that assembly carries
            // SpielerAttribute.
            Type volk = typeof(BlaumeisenKlasse).Assembly.GetTypes()
                .First(t => t.GetCustomAttribute<SpielerAttribute>() != null);
            Console.WriteLine($"Colony: {volk.GetCustomAttribute<SpielerAttribute>().Volkname}");
            var kasten = volk.GetCustomAttributes<KasteAttribute>().ToList();
            foreach (var kaste in kasten)
            {
                // Picks up every KasteAttribute property whose name ends in Modifikator, so a new
                // modifier is printed without changing this loop.
                var modifikatoren = typeof(KasteAttribute).GetProperties().Where(p => p.Name.EndsWith("Modifikator"))
                    .Select(p => $"{p.Name} {p.GetValue(kaste)}");
                Console.WriteLine($"Caste {kaste.Name}: {string.Join(", ", modifikatoren)}");
            }

            // Starts every declared caste at zero; the increment throws KeyNotFoundException if
            // BestimmeKaste returns an undeclared name.
            var anzahl = kasten.ToDictionary(k => k.Name, k => 0);
            var ameisen = Enumerable.Range(0, 18).Select(i =>
            {
                var ameise = (Basisameise)Activator.CreateInstance(volk);
                ameise.Kaste = ameise.BestimmeKaste(anzahl);
                anzahl[ameise.Kaste]++;
                return ameise;
            }).ToList();
            Console.WriteLine($"Born: {string.Join(", ", anzahl.Select(a => $"{a.Key} {a.Value}"))}");

            // The script needs at least two scouts and three fighters; with fifteen scouts before
            // any fighter, 18 births give exactly three.
            var späher = ameisen.Where(a => a.Kaste == "Search").ToList();
            var kämpfer = ameisen.Where(a => a.Kaste == "Destroy").ToList();
            // Our ants stand at the origin, so these enemies lie sqrt(30²+40²) = 50 and 100 steps
            // away.
            Ameise nah = new Ameise { X = 30, Y = 40, AktuelleEnergie = 50 };
            Ameise fern = new Ameise { X = 100, Y = 0, AktuelleEnergie = 50 };

            späher[0].SiehtFeind(nah);
            Zeige("scout sights enemy", späher[0]);
            kämpfer[0].Wartet();
            Zeige("fighter 1 idles", kämpfer[0]);
            kämpfer[1].Wartet();
            Zeige("fighter 2 idles", kämpfer[1]);
            kämpfer[2].SiehtFeind(fern);
            Zeige("fighter 3 sights enemy", kämpfer[2]);
            späher[1].Wartet();
            Zeige("scout idles", späher[1]);
            nah.AktuelleEnergie = 0;
            kämpfer[0].Tick();
            Zeige("near enemy spent, tick", kämpfer[0]);
            kämpfer[0].Wartet();
            Zeige("fighter 1 idles", kämpfer[0]);
            kämpfer[1].WirdMüde();
            Zeige("fighter 2 tires", kämpfer[1]);
            // Todesart declares no members, so default is its only usable value.
            kämpfer[2].IstGestorben(default);
            Zeige("fighter 3 dies", kämpfer[2]);
        }

        /// <summary>
        /// Prints what the ant was last told.
        /// </summary>
        private static void Zeige(string ereignis, Basisameise ameise)
        {
            var ziel = ameise.Angriffsziel == null ? "nothing" : $"({ameise.Angriffsziel.X},{ameise.Angriffsziel.Y})";
            // The -26 width left-aligns event names so the columns line up.
            Console.WriteLine($"{ereignis,-26} attacks {ziel}, walks {ameise.Restdistanz}, " +
                $"heading {ameise.Richtung}, heads home: {ameise.GehtZuBau}");
        }
    }
}
