using System;
using System.Collections.Generic;
using System.Linq;

namespace WindBot.Game
{
    public class GameAI
    {
        // What the executor asked for at the next select prompt, and at the one after it:
        // each a list of tests, in the order of preference.
        private IList<Func<ClientCard, bool>> selection;
        private IList<Func<ClientCard, bool>> nextSelection;

        public void SelectCard(ClientCard card)
        {
            selection = Matching(card);
        }

        public void SelectCard(params int[] ids)
        {
            // The cast picks the list overload; without it the call would resolve to this method
            // again.
            SelectCard((IList<int>)ids);
        }

        public void SelectCard(IList<int> ids)
        {
            selection = ids.Select(id => (Func<ClientCard, bool>)(card => card.IsCode(id))).ToList();
        }

        public void SelectNextCard(ClientCard card)
        {
            nextSelection = Matching(card);
        }

        public void ClearSelections()
        {
            selection = null;
            nextSelection = null;
        }

        // The offered cards matching the queued selection in its order, up to max, then the first offered up to min.
        public IList<ClientCard> OnSelectCard(IList<ClientCard> cards, int min, int max)
        {
            List<ClientCard> selected = new List<ClientCard>();
            foreach (Func<ClientCard, bool> matches in selection ?? new List<Func<ClientCard, bool>>())
                selected.AddRange(cards.Where(card => matches(card) && !selected.Contains(card)).Take(max - selected.Count).ToList());
            // Then the first offered cards fill up to min; with nothing queued, min 1 takes the
            // first offered.
            selected.AddRange(cards.Except(selected).Take(min - selected.Count).ToList());
            // A queued next selection answers the following prompt only.
            selection = nextSelection;
            nextSelection = null;
            return selected;
        }

        private static IList<Func<ClientCard, bool>> Matching(ClientCard target)
        {
            return new List<Func<ClientCard, bool>> { card => card == target };
        }
    }
}
