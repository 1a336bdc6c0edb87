/*
 * One player's side of the duel. Hand, decks and graveyard are growable lists, while the monster
 * and spell zones are fixed arrays whose empty slots are null. GetCards picks the collection for a
 * location, and GetCard, SetCard and RemoveCard treat the two kinds differently: lists grow or
 * shrink, arrays only have slots filled or cleared.
 */
using System.Collections.Generic;
using System.Linq;
using WindBot.Game.AI;
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game
{
    public class ClientField
    {
        public List<ClientCard> Hand { get; } = new List<ClientCard>();
        public List<ClientCard> Deck { get; } = new List<ClientCard>();
        public List<ClientCard> ExtraDeck { get; } = new List<ClientCard>();
        public List<ClientCard> Graveyard { get; } = new List<ClientCard>();
        public ClientCard[] MonsterZone { get; } = new ClientCard[7];
        // Five spell and trap zones, then the field zone.
        public ClientCard[] SpellZone { get; } = new ClientCard[6];

        public int GetMonsterCount()
        {
            return GetMonsters().Count;
        }

        public int GetSpellCount()
        {
            return SpellZone.Count(card => card != null);
        }

        public int GetHandCount()
        {
            return Hand.Count;
        }

        public List<ClientCard> GetMonsters()
        {
            return MonsterZone.Where(card => card != null).ToList();
        }

        public bool HasInMonstersZone(int id)
        {
            return CardContainer.ContainsCardWithId(MonsterZone, id);
        }

        public bool HasInSpellZone(int id)
        {
            return CardContainer.ContainsCardWithId(SpellZone, id);
        }

        public bool HasInGraveyard(int id)
        {
            return CardContainer.ContainsCardWithId(Graveyard, id);
        }

        public ClientCard GetCard(CardLocation location, int sequence)
        {
            IList<ClientCard> cards = GetCards(location);
            // A sequence past the end gives null instead of throwing, so a place the bot has not
            // heard of reads as empty; for example, Hand 3 with two cards in hand.
            return sequence < cards.Count ? cards[sequence] : null;
        }

        public void SetCard(CardLocation location, int sequence, ClientCard card)
        {
            IList<ClientCard> cards = GetCards(location);
            // Lists are padded with null up to the sequence so a card can arrive at any index:
            // Deck 1 before Deck 0 leaves Deck 0 null. Arrays are never padded.
            while (cards is List<ClientCard> && cards.Count <= sequence)
                cards.Add(null);
            cards[sequence] = card;
        }

        public void RemoveCard(CardLocation location, int sequence)
        {
            IList<ClientCard> cards = GetCards(location);
            // In a list the later cards shift down one index, so their sequences change; in a zone
            // array only the slot empties.
            if (cards is List<ClientCard>)
                cards.RemoveAt(sequence);
            else
                cards[sequence] = null;
        }

        private IList<ClientCard> GetCards(CardLocation location)
        {
            switch (location)
            {
                case CardLocation.Hand: return Hand;
                case CardLocation.Deck: return Deck;
                case CardLocation.Extra: return ExtraDeck;
                case CardLocation.Grave: return Graveyard;
                case CardLocation.MonsterZone: return MonsterZone;
                // Any location not listed, SpellZone included, maps to the spell zone.
                default: return SpellZone;
            }
        }
    }
}
