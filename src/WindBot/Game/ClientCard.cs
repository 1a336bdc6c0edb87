/*
 * One card as the bot last heard of it from the server: GameClient fills these properties from a
 * card message, and the helpers answer the simple questions the executors ask.
 */
using System.Collections.Generic;
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game
{
    public class ClientCard
    {
        public int Id { get; set; }
        public CardLocation Location { get; set; }
        public CardType Type { get; set; }
        public int Level { get; set; }
        public int Attack { get; set; }
        public int Defense { get; set; }
        public CardPosition Position { get; set; }
        public List<int> SetCodes { get; } = new List<int>();
        public int MaterialCount { get; set; }
        public bool IsSpecialSummoned { get; set; }

        public bool IsCode(int id)
        {
            return Id == id;
        }

        public bool IsAttack()
        {
            // Attack is the mask of both attack positions, so a face-down attack monster counts as
            // attacking too.
            return (Position & CardPosition.Attack) != 0;
        }

        public bool HasSetcode(int setcode)
        {
            return SetCodes.Contains(setcode);
        }

        public bool HasXyzMaterial()
        {
            return MaterialCount > 0;
        }

        public int GetDefensePower()
        {
            return IsAttack() ? Attack : Defense;
        }
    }
}
