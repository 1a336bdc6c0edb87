/*
 * Entry point. It reads Key=Value arguments and finds the type whose DeckAttribute name equals the
 * Deck setting. It builds that type with the GameAI and Duel, then plays through GameClient until
 * the server closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WindBot.Game;
using WindBot.Game.AI;

namespace WindBot
{
    public class Program
    {
        // WindBot Deck=NAME [Host=H] [Port=P]
        public static int Main(string[] args)
        {
            // Only the first = splits, so a value may itself contain =.
            var settings = args.Select(arg => arg.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
            var decks = typeof(Program).Assembly.GetTypes()
                .Select(type => (Type: type, Deck: type.GetCustomAttribute<DeckAttribute>()))
                .Where(deck => deck.Deck != null).ToList();
            settings.TryGetValue("Deck", out string name);
            Type executorType = decks.FirstOrDefault(deck => deck.Deck.Name == name).Type;
            // A missing or unknown Deck matches nothing, so the default tuple's null Type lands
            // here and the exit code is 1.
            if (executorType == null)
            {
                Console.WriteLine("Unknown deck " + name + ". Known decks: " + string.Join(", ", decks.Select(deck => deck.Deck.Name)));
                return 1;
            }
            Duel duel = new Duel();
            GameAI ai = new GameAI();
            // The deck type needs a constructor taking a GameAI and a Duel in that order, as
            // DefaultExecutor has.
            DefaultExecutor executor = (DefaultExecutor)Activator.CreateInstance(executorType, ai, duel);
            new GameClient(duel, ai, executor).Run(settings.GetValueOrDefault("Host", "127.0.0.1"), int.Parse(settings.GetValueOrDefault("Port", "7911")));
            return 0;
        }
    }
}
