using System;

namespace WindBot.Game.AI
{
    // Marks an executor as the AI of a deck; the program picks it by its name.
    // The deck file and the AI's level are not read by this program.
    [AttributeUsage(AttributeTargets.Class)]
    public class DeckAttribute : Attribute
    {
        /// <summary>
        /// Program compares it with the Deck argument exactly, case included.
        /// </summary>
        public string Name { get; }

        public DeckAttribute(string name, string file, string level)
        {
            Name = name;
        }
    }
}
