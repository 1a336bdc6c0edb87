/*
 * End-to-end tests that run Program.Main against an in-process listener playing the server's part.
 * Play sends script lines in order, reads one answer after each idle, chain or select line, and
 * returns the answers. Card lines come before the prompts that depend on them. The tests check the
 * SpTellarknight and Sp_Gogogo decks' answers, including how turn and phase lines change them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace WindBot.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The words after "card P LOCATION SEQ": code, then key=value stats as GameClient.ReadCard
        /// parses them. The last three share set code 0x9c.
        /// </summary>
        private const string Goblindbergh = "25259669 type=Monster level=4 attack=1400";
        private const string Vega = "38667773 type=Monster level=4 attack=1200 setcode=0x9c";
        private const string Altair = "2273734 type=Monster level=4 attack=1700 setcode=0x9c";
        private const string Deneb = "75878039 type=Monster level=4 attack=500 setcode=0x9c";

        // Plays the script to the bot as the game server does, and returns the bot's answers.
        private static List<string> Play(string deck, params string[] script)
        {
            // Port 0 lets the system pick a free port, which is then passed to the bot.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Main runs on another task because Run blocks until the connection closes; it
            // connects to the default host, 127.0.0.1.
            Task<int> bot = Task.Run(() => Program.Main(new[] { "Deck=" + deck, "Port=" + port }));
            List<string> answers = new List<string>();
            using (TcpClient client = listener.AcceptTcpClient())
            {
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                foreach (string line in script)
                {
                    writer.WriteLine(line);
                    // Only prompts get an answer, so reading after any other line would block.
                    if (line.Split(' ')[0] is "idle" or "chain" or "select")
                        answers.Add(reader.ReadLine());
                }
            }
            // The connection is closed by now, which ends the bot's read loop, so bot.Result gets
            // Main's exit code.
            listener.Stop();
            Assert.Equal(0, bot.Result);
            return answers;
        }

        [Fact]
        public void UnknownDeckPrintsTheKnownDecksAndExits1()
        {
            StringWriter output = new StringWriter();
            // Console output is captured to check the printed list of known decks.
            Console.SetOut(output);
            Assert.Equal(1, Program.Main(new[] { "Deck=Nothing" }));
            Assert.Contains("SpTellarknight", output.ToString());
            Assert.Contains("Sp_Gogogo", output.ToString());
        }

        [Fact]
        public void SpGogogoAnswersWithTheDefaults()
        {
            // The Main1 idle offer is not taken, so the answer is battle. The chain is passed, the
            // select answers 0:Hand:1, the first place offered, and the Main2 idle answers end.
            List<string> answers = Play("Sp_Gogogo", "turn 0", "phase Main1",
                "card 0 Hand 0 57996334 type=Monster", "card 0 Hand 1 39695323 type=Monster",
                "idle summon=0:Hand:0", "chain 0:Hand:1", "select 1 2 0:Hand:1 0:Hand:0",
                "phase Main2", "idle summon=0:Hand:0");
            Assert.Equal(new[] { "battle", "pass", "0:Hand:1", "end" }, answers);
        }

        [Fact]
        public void TellarknightActivatesReinforcementThenTakesDeneb()
        {
            // From two summons and an activate, the activate of 0:Hand:2 is chosen, and the select
            // then picks 0:Deck:1 over 0:Deck:0.
            List<string> answers = Play("SpTellarknight", "turn 0", "phase Main1",
                "card 0 Hand 0 " + Goblindbergh, "card 0 Hand 1 " + Vega, "card 0 Hand 2 32807846 type=Spell",
                "card 0 Deck 0 " + Altair, "card 0 Deck 1 " + Deneb,
                "idle summon=0:Hand:0 summon=0:Hand:1 activate=0:Hand:2", "select 1 1 0:Deck:0 0:Deck:1");
            Assert.Equal(new[] { "activate 0:Hand:2", "0:Deck:1" }, answers);
        }

        [Fact]
        public void TellarknightXyzSummonsNo16AgainstTwoEnemyMonstersAtMost()
        {
            // Against two face-down enemy monsters the Extra Deck card is special summoned. After
            // a third arrives, the same offer is declined and Main1 answers battle.
            List<string> answers = Play("SpTellarknight", "turn 0", "phase Main1",
                "card 0 Extra 0 54719828 type=Monster,Xyz",
                "card 1 MonsterZone 0 0 type=Monster position=FaceDownDefence",
                "card 1 MonsterZone 1 0 type=Monster position=FaceDownDefence",
                "idle spsummon=0:Extra:0",
                "card 1 MonsterZone 2 0 type=Monster position=FaceDownDefence",
                "idle spsummon=0:Extra:0");
            Assert.Equal(new[] { "spsummon 0:Extra:0", "battle" }, answers);
        }

        [Fact]
        public void TellarknightXyzSummonsDiamondOverATellarknightXyzWithMaterials()
        {
            // The Extra Deck card is declined while the bot's set-code 0x9c Xyz monster has no
            // materials. Resending that card line with materials=2 replaces the card in the same
            // slot, and the offer is then taken.
            List<string> answers = Play("SpTellarknight", "turn 0", "phase Main1",
                "card 0 Extra 0 9272381 type=Monster,Xyz",
                "card 0 MonsterZone 0 42589641 type=Monster,Xyz setcode=0x9c position=FaceUpAttack",
                "idle spsummon=0:Extra:0",
                "card 0 MonsterZone 0 42589641 type=Monster,Xyz setcode=0x9c materials=2 position=FaceUpAttack",
                "idle spsummon=0:Extra:0");
            Assert.Equal(new[] { "battle", "spsummon 0:Extra:0" }, answers);
        }

        [Fact]
        public void TellarknightTrapsAnswerOnlyTheOpponent()
        {
            // On turn 1, the trap is activated after chaining 1 and passed after chaining 0. It is
            // activated again once phase Battle clears the chain player, and passed after turn 0
            // makes the bot the turn player.
            List<string> answers = Play("SpTellarknight", "turn 1", "phase Main1",
                "card 0 SpellZone 0 84749824 type=Trap position=FaceDownDefence",
                "chaining 1", "chain 0:SpellZone:0",
                "chaining 0", "chain 0:SpellZone:0",
                "phase Battle", "chain 0:SpellZone:0",
                "turn 0", "chain 0:SpellZone:0");
            Assert.Equal(new[] { "0:SpellZone:0", "pass", "0:SpellZone:0", "pass" }, answers);
        }

        [Fact]
        public void TurnResetsTheOnceATurnFlags()
        {
            // The first monster's activation queues no select, and the second's picks 0:Deck:1.
            // After turn 1 and turn 0, which call OnNewTurn, the same activation picks 0:Deck:0
            // instead.
            List<string> answers = Play("SpTellarknight", "turn 0", "phase Main1",
                "card 0 MonsterZone 0 " + Vega + " position=FaceUpAttack",
                "card 0 MonsterZone 1 " + Altair + " position=FaceUpAttack",
                "card 0 Deck 0 " + Vega, "card 0 Deck 1 " + Deneb,
                "idle activate=0:MonsterZone:0",
                "idle activate=0:MonsterZone:1", "select 1 1 0:Deck:0 0:Deck:1",
                "turn 1", "turn 0", "phase Main1",
                "idle activate=0:MonsterZone:1", "select 1 1 0:Deck:0 0:Deck:1");
            Assert.Equal(new[] { "activate 0:MonsterZone:0", "activate 0:MonsterZone:1", "0:Deck:1",
                "activate 0:MonsterZone:1", "0:Deck:0" }, answers);
        }

        [Fact]
        public void MonsterReposFollowsTheEnemysBestMonster()
        {
            // The 1400-attack monster is not moved with no enemy, then goes to defense against a
            // 2000 attacker. It stays in defense while that attacker remains and is moved back
            // once the remove line empties the enemy slot.
            List<string> answers = Play("SpTellarknight", "turn 0", "phase Main1",
                "card 0 MonsterZone 0 " + Goblindbergh + " position=FaceUpAttack",
                "idle repos=0:MonsterZone:0",
                "card 1 MonsterZone 0 1 type=Monster attack=2000 position=FaceUpAttack",
                "idle repos=0:MonsterZone:0",
                "card 0 MonsterZone 0 " + Goblindbergh + " position=FaceUpDefence",
                "idle repos=0:MonsterZone:0",
                "remove 1 MonsterZone 0",
                "idle repos=0:MonsterZone:0");
            Assert.Equal(new[] { "battle", "repos 0:MonsterZone:0", "battle", "repos 0:MonsterZone:0" }, answers);
        }
    }
}
