/*
 * Runs the bot's side of a line-based protocol. Each server line is split into words, and
 * OnMessage either updates the shared Duel and fields (turn, phase, card, remove, chaining) or
 * answers a prompt (idle, chain, select). For idle and chain prompts, Choose asks the executors in
 * order; a taking executor may queue card choices in GameAI, and the following select prompts
 * consume them. Places are written P:LOCATION:SEQ and are resolved against the fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using WindBot.Game.AI;
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game
{
    // The connection to the game server: one line a message, each prompt answered with one line.
    public class GameClient
    {
        private readonly Duel duel;
        private readonly GameAI ai;
        private readonly DefaultExecutor executor;

        public GameClient(Duel duel, GameAI ai, DefaultExecutor executor)
        {
            this.duel = duel;
            this.ai = ai;
            this.executor = executor;
        }

        // Plays until the server closes the connection.
        public void Run(string host, int port)
        {
            using (TcpClient client = new TcpClient(host, port))
            {
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Empty entries are dropped, so repeated spaces do not shift the word
                    // positions.
                    string answer = OnMessage(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                    if (answer != null)
                        writer.WriteLine(answer);
                }
            }
        }

        private string OnMessage(string[] words)
        {
            switch (words[0])
            {
                case "turn":
                    duel.Turn++;
                    duel.Player = int.Parse(words[1]);
                    // A new turn, like a new phase, forgets the last chain player, so DefaultTrap
                    // then goes by whose turn it is.
                    duel.LastChainPlayer = -1;
                    executor.OnNewTurn();
                    break;
                case "phase":
                    duel.Phase = Enum.Parse<DuelPhase>(words[1]);
                    duel.LastChainPlayer = -1;
                    break;
                case "card":
                {
                    // words[1..] starts at P, so GetPlace reads P, LOCATION and SEQ and ignores
                    // the code and key=value words after them.
                    var (field, location, sequence) = GetPlace(words[1..]);
                    field.SetCard(location, sequence, ReadCard(location, words));
                    break;
                }
                case "remove":
                {
                    var (field, location, sequence) = GetPlace(words[1..]);
                    field.RemoveCard(location, sequence);
                    break;
                }
                case "chaining":
                    duel.LastChainPlayer = int.Parse(words[1]);
                    break;
                case "idle":
                    // Each word after idle is action=place; summon=0:Hand:0 becomes (summon,
                    // 0:Hand:0).
                    var (action, place) = Choose(words.Skip(1).Select(word => word.Split('=')).Select(pair => (pair[0], pair[1])));
                    if (place != null)
                        return action + " " + place;
                    // When no executor takes an offer, the bot moves to battle from Main1 and ends
                    // the turn from any other phase.
                    return duel.Phase == DuelPhase.Main1 ? "battle" : "end";
                case "chain":
                    // Every place in a chain prompt counts as an activate offer; the answer is the
                    // bare place, or pass when nothing is taken.
                    return Choose(words.Skip(1).Select(offer => ("activate", offer))).Place ?? "pass";
                case "select":
                    // select MIN MAX PLACE...; the answer lists the chosen places in the order
                    // GameAI selected them.
                    List<string> places = words.Skip(3).ToList();
                    List<ClientCard> cards = places.Select(GetCard).ToList();
                    IList<ClientCard> selected = ai.OnSelectCard(cards, int.Parse(words[1]), int.Parse(words[2]));
                    return string.Join(" ", selected.Select(card => places[cards.IndexOf(card)]));
            }
            return null;
        }

        // The first executor, in the order added, that takes one of the cards offered for its actions.
        private (string Action, string Place) Choose(IEnumerable<(string Action, string Place)> offers)
        {
            // Cleared first so that a choice queued at an earlier prompt, with no select after it,
            // cannot carry over into this one.
            ai.ClearSelections();
            List<(string Action, string Place)> offered = offers.ToList();
            // Executor order outranks offer order: the first entry that takes any of its offers
            // wins, even if a later entry would take an earlier offer.
            foreach (CardExecutor entry in executor.Executors)
            {
                foreach (string action in GetActions(entry.Type))
                {
                    foreach (var offer in offered.Where(offer => offer.Action == action))
                    {
                        // Takes sets the executor's current card and runs its test, which may
                        // queue selections for the next select prompts.
                        if (executor.Takes(entry, GetCard(offer.Place)))
                            return offer;
                    }
                }
            }
            // The default tuple has a null Place, which the idle and chain cases read as no
            // choice.
            return default;
        }

        private static string[] GetActions(ExecutorType type)
        {
            switch (type)
            {
                case ExecutorType.SummonOrSet: return new[] { "summon", "mset" };
                case ExecutorType.SpellSet: return new[] { "sset" };
                // Other types use their lowercased name: SpSummon becomes spsummon, Repos becomes
                // repos.
                default: return new[] { type.ToString().ToLowerInvariant() };
            }
        }

        // card P LOCATION SEQ CODE [type=Monster,Xyz] [level=N] [attack=N] [defense=N] [position=NAME]
        // [setcode=0x9c[,..]] [materials=N] [special=1]
        private static ClientCard ReadCard(CardLocation location, string[] words)
        {
            ClientCard card = new ClientCard { Id = int.Parse(words[4]), Location = location };
            // Keys that are not listed are ignored.
            foreach (string[] pair in words.Skip(5).Select(word => word.Split('=')))
            {
                string value = pair[1];
                switch (pair[0])
                {
                    // A comma list such as Monster,Xyz parses to the combined flags.
                    case "type": card.Type = Enum.Parse<CardType>(value); break;
                    case "level": card.Level = int.Parse(value); break;
                    case "attack": card.Attack = int.Parse(value); break;
                    case "defense": card.Defense = int.Parse(value); break;
                    case "position": card.Position = Enum.Parse<CardPosition>(value); break;
                    // Set codes are hexadecimal: 0x9c is read as 156.
                    case "setcode": card.SetCodes.AddRange(value.Split(',').Select(code => Convert.ToInt32(code, 16))); break;
                    case "materials": card.MaterialCount = int.Parse(value); break;
                    case "special": card.IsSpecialSummoned = value == "1"; break;
                }
            }
            return card;
        }

        // A place is P:LOCATION:SEQ.
        private ClientCard GetCard(string place)
        {
            var (field, location, sequence) = GetPlace(place.Split(':'));
            return field.GetCard(location, sequence);
        }

        // P, LOCATION and SEQ, then anything.
        private (ClientField Field, CardLocation Location, int Sequence) GetPlace(string[] place)
        {
            return (duel.Fields[int.Parse(place[0])], Enum.Parse<CardLocation>(place[1]), int.Parse(place[2]));
        }
    }
}
