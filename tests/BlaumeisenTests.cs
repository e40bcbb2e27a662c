/*
 * Drives the colony the way the host does and checks the commands each ant holds afterwards. The
 * constructor empties the colony's static enemy map before every test. Neu and Feind place our
 * ants at the origin and enemies on the x axis, so an enemy's x is its distance. Together the
 * tests fix caste choice, idle behaviour and a cap of two fighters per enemy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AntMe.Deutsch;
using AntMe.Player.Blaumeisen;
using Xunit;

namespace AntMe.Player.Blaumeisen.Tests
{
    /// <summary>
    /// Calls the colony as the host does. The enemy map is shared by all ants, so each test starts with a fresh one.
    /// </summary>
    public class BlaumeisenTests
    {
        public BlaumeisenTests()
        {
            // xUnit builds a new instance per test, so the map is emptied before each one; a
            // renamed field makes GetField return null and SetValue throw.
            typeof(BlaumeisenKlasse).GetField("ameisen", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new Dictionary<Ameise, int>());
        }

        private static BlaumeisenKlasse Neu(string kaste) => new BlaumeisenKlasse { Kaste = kaste };

        private static Ameise Feind(int x) => new Ameise { X = x, AktuelleEnergie = 100 };

        [Fact]
        public void FirstFifteenAreScoutsThenFighters()
        {
            var anzahl = typeof(BlaumeisenKlasse).GetCustomAttributes<KasteAttribute>().ToDictionary(k => k.Name, k => 0);
            // Fourteen scouts still yield a scout; at fifteen the next ant becomes a fighter.
            anzahl["Search"] = 14;
            Assert.Equal("Search", new BlaumeisenKlasse().BestimmeKaste(anzahl));
            anzahl["Search"] = 15;
            Assert.Equal("Destroy", new BlaumeisenKlasse().BestimmeKaste(anzahl));
        }

        [Fact]
        public void IdleFighterTakesNearestEnemyUnderThree()
        {
            var allein = Neu("Destroy");
            allein.Wartet();
            Assert.Null(allein.Angriffsziel);
            Assert.Equal(20, allein.Restdistanz);

            Ameise nah = Feind(10), fern = Feind(40);
            Neu("Search").SiehtFeind(fern);
            Neu("Search").SiehtFeind(nah);
            var kämpfer = Enumerable.Range(0, 3).Select(i => Neu("Destroy")).ToList();
            kämpfer.ForEach(k => k.Wartet());
            // The enemies were reported far then near, yet two fighters take the enemy at 10, and
            // the third, finding it full, takes the one at 40.
            Assert.Equal(new[] { nah, nah, fern }, kämpfer.Select(k => k.Angriffsziel));
            Assert.All(kämpfer, k => Assert.Equal(0, k.Restdistanz));

            // Idle again, the first fighter frees its slot on the near enemy before it picks.
            kämpfer[0].Wartet();
            Assert.Same(nah, kämpfer[0].Angriffsziel);
        }

        [Fact]
        public void IdleScoutSweepsAndOnlyReportsEnemies()
        {
            var späher = Neu("Search");
            späher.Wartet();
            späher.Wartet();
            // Two idle calls leave the heading at 4 degrees while the walk stays 20.
            Assert.Equal(4, späher.Richtung);
            Assert.Equal(20, späher.Restdistanz);

            var feind = Feind(10);
            späher.SiehtFeind(feind);
            // A scout only records the sighting; the idle fighter below then picks that enemy up.
            Assert.Null(späher.Angriffsziel);
            var kämpfer = Neu("Destroy");
            kämpfer.Wartet();
            Assert.Same(feind, kämpfer.Angriffsziel);
        }

        [Fact]
        public void TiredOrDeadFighterFreesItsSlot()
        {
            var feind = Feind(10);
            Neu("Search").SiehtFeind(feind);
            BlaumeisenKlasse müde = Neu("Destroy"), tot = Neu("Destroy"), dritter = Neu("Destroy"), vierter = Neu("Destroy");
            müde.Wartet();
            tot.Wartet();
            dritter.Wartet();
            // Two fighters fill the single enemy, so the third is left without a target.
            Assert.Null(dritter.Angriffsziel);

            müde.WirdMüde();
            Assert.True(müde.GehtZuBau);
            dritter.Wartet();
            // Tiring sends the fighter home and releases its slot, which the third then takes.
            Assert.Same(feind, dritter.Angriffsziel);

            tot.IstGestorben(default);
            vierter.Wartet();
            Assert.Same(feind, vierter.Angriffsziel);
        }

        [Fact]
        public void TickDropsEnemiesWithoutEnergy()
        {
            var feind = Feind(10);
            Neu("Search").SiehtFeind(feind);
            feind.AktuelleEnergie = 0;
            // A tick from a scout clears the enemy whose energy is zero.
            Neu("Search").Tick();
            var kämpfer = Neu("Destroy");
            kämpfer.Wartet();
            Assert.Null(kämpfer.Angriffsziel);
        }

        [Fact]
        public void SightingFighterCountsItselfOnceAndKeepsItsTarget()
        {
            var feind = Feind(10);
            Neu("Search").SiehtFeind(feind);
            var erster = Neu("Destroy");
            erster.Wartet();
            erster.SiehtFeind(feind);
            Assert.Same(feind, erster.Angriffsziel);
            var zweiter = Neu("Destroy");
            zweiter.Wartet();
            // Seeing its own target again does not count the first fighter twice, so the second
            // still fits.
            Assert.Same(feind, zweiter.Angriffsziel);

            Ameise voll = Feind(5), eigenes = Feind(30);
            Neu("Destroy").SiehtFeind(voll);
            Neu("Destroy").SiehtFeind(voll);
            var dritter = Neu("Destroy");
            dritter.SiehtFeind(eigenes);
            dritter.SiehtFeind(voll);
            // With voll already held by two fighters, the sighting leaves the third on eigenes.
            Assert.Same(eigenes, dritter.Angriffsziel);

            // Switching to a new enemy frees the slot on the old one.
            dritter.SiehtFeind(Feind(50));
            var folgende = new[] { Neu("Destroy"), Neu("Destroy") };
            foreach (var k in folgende) k.Wartet();
            // Now voll and the enemy at 10 hold two fighters each, while eigenes at 30 is free and
            // nearer than dritter's enemy at 50, so both take eigenes.
            Assert.All(folgende, k => Assert.Same(eigenes, k.Angriffsziel));
        }
    }
}
