using System;
using System.Collections.Generic;
using System.Linq;
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game.AI
{
    // A deck AI: its executors, asked in the order added, and the default decisions they can use.
    public class DefaultExecutor
    {
        public IList<CardExecutor> Executors { get; } = new List<CardExecutor>();
        protected GameAI AI { get; }
        protected AIUtil Util { get; }
        protected Duel Duel { get; }
        protected ClientField Bot { get; }
        protected ClientField Enemy { get; }
        // The card under decision.
        protected ClientCard Card { get; private set; }

        public DefaultExecutor(GameAI ai, Duel duel)
        {
            AI = ai;
            Duel = duel;
            Bot = duel.Fields[0];
            Enemy = duel.Fields[1];
            Util = new AIUtil(duel, ai);
        }

        public void AddExecutor(ExecutorType type, int cardId, Func<bool> func)
        {
            Executors.Add(new CardExecutor(type, cardId, func));
        }

        public void AddExecutor(ExecutorType type, int cardId)
        {
            AddExecutor(type, cardId, null);
        }

        public void AddExecutor(ExecutorType type, Func<bool> func)
        {
            AddExecutor(type, 0, func);
        }

        // Whether the executor takes the offered card, with Card set to it.
        public bool Takes(CardExecutor executor, ClientCard card)
        {
            // Card is set before Func runs so Func can read it, and it stays set when Func
            // declines.
            if (executor.CardId != 0 && !card.IsCode(executor.CardId))
                return false;
            Card = card;
            return executor.Func == null || executor.Func();
        }

        /// <summary>
        /// GameClient calls this on each turn message.
        /// </summary>
        public virtual void OnNewTurn()
        {
            // The defaults keep nothing from one turn to the next.
        }

        // The opponent acts: the last chain link is theirs, or no chain has started on their turn.
        protected bool DefaultTrap()
        {
            return Duel.LastChainPlayer == 1 || (Duel.LastChainPlayer == -1 && Duel.Player == 1);
        }

        protected bool DefaultMaxxC()
        {
            return Duel.Player == 1;
        }

        protected bool DefaultMysticalSpaceTyphoon()
        {
            // The first occupied enemy zone; the field zone, last in SpellZone, comes only when
            // the other five are empty.
            return SelectTarget(Enemy.SpellZone.FirstOrDefault(card => card != null));
        }

        // Revives the bot's strongest monster in the graveyard.
        protected bool DefaultCallOfTheHaunted()
        {
            // False with no monster in the graveyard, so the executor declines.
            return SelectTarget(CardContainer.GetMonsters(Bot.Graveyard).OrderByDescending(card => card.Attack).FirstOrDefault());
        }

        // GetBestEnemyCard is the problematic enemy card when there is one.
        protected bool DefaultDisableMonster()
        {
            return SelectTarget(Util.GetBestEnemyCard());
        }

        protected bool DefaultCastelTheSkyblasterMusketeerEffect()
        {
            return DefaultDisableMonster();
        }

        // Traps and quick-play spells, while one of the five spell and trap zones is free.
        protected bool DefaultSpellSet()
        {
            // Take(5) leaves the field zone out of the free-slot check.
            return (Card.Type & (CardType.Trap | CardType.QuickPlay)) != 0 && Bot.SpellZone.Take(5).Contains(null);
        }

        // To defense when an enemy monster beats its attack, back to attack when none does.
        protected bool DefaultMonsterRepos()
        {
            // Uses the card's attack even in defense position: attack 1800 against an enemy power
            // of 2000 goes to defense; against 1800 it stays in or returns to attack.
            bool enemyBetter = Util.IsOneEnemyBetterThanValue(Card.Attack);
            return Card.IsAttack() ? enemyBetter : !enemyBetter;
        }

        private bool SelectTarget(ClientCard target)
        {
            // Queues the target for the next select prompt; no target means the executor declines.
            if (target == null)
                return false;
            AI.SelectCard(target);
            return true;
        }
    }
}
