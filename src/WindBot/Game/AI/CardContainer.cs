/*
 * Static helpers over any sequence of cards that may hold empty slots; each skips null entries, so
 * the fixed-size zone arrays of ClientField can be passed as they are.
 */
using System.Collections.Generic;
using System.Linq;
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game.AI
{
    public static class CardContainer
    {
        public static List<ClientCard> GetMonsters(IEnumerable<ClientCard> cards)
        {
            return cards.Where(card => card != null && card.Type.HasFlag(CardType.Monster)).ToList();
        }

        public static bool ContainsCardWithId(IEnumerable<ClientCard> cards, int id)
        {
            return cards.Any(card => card != null && card.IsCode(id));
        }

        /// <summary>
        /// Orders by attack, ascending: 1000 against 1500 gives a negative number.
        /// </summary>
        public static int CompareCardAttack(ClientCard left, ClientCard right)
        {
            return left.Attack.CompareTo(right.Attack);
        }
    }
}
