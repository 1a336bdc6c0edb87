using System.Collections.Generic;
using System.Linq;
using WindBot.Game.AI.Lemon;

namespace WindBot.Game.AI
{
    public class AIUtil
    {
        public DefaultCard Df { get; }
        private ClientField Bot { get; }
        private ClientField Enemy { get; }

        /// <summary>
        /// Df is built after Bot and Enemy are set and receives this same AIUtil.
        /// </summary>
        public AIUtil(Duel duel, GameAI ai)
        {
            Bot = duel.Fields[0];
            Enemy = duel.Fields[1];
            Df = new DefaultCard(duel, this, ai);
        }

        // The highest attack among the field's monsters, -1 when it has none.
        public int GetBestAttack(ClientField field)
        {
            // Counts a defense-position monster's attack too, unlike GetBestPower.
            return field.GetMonsters().Select(card => card.Attack).DefaultIfEmpty(-1).Max();
        }

        // The highest battle power (attack in attack position, defense in defense position) among the
        // field's monsters, of those in attack position only when onlyATK; -1 when there is none.
        public int GetBestPower(ClientField field, bool onlyATK)
        {
            return field.GetMonsters().Where(card => !onlyATK || card.IsAttack())
                .Select(card => card.GetDefensePower()).DefaultIfEmpty(-1).Max();
        }

        public bool IsOneEnemyBetterThanValue(int value)
        {
            // Strictly greater; with no enemy monster the best power is -1, so this is false for
            // any value from -1 up.
            return GetBestPower(Enemy, false) > value;
        }

        // The strongest enemy monster when its attack is above attack (0: the bot's best attack), else null.
        public ClientCard GetProblematicEnemyCard(int attack = 0)
        {
            // With no bot monster the best attack is -1, so any enemy monster qualifies; bot 2000
            // against enemy 2500 returns the enemy card.
            if (attack == 0)
                attack = GetBestAttack(Bot);
            ClientCard strongest = GetEnemyMonstersByAttack().FirstOrDefault();
            return strongest != null && strongest.Attack > attack ? strongest : null;
        }

        // The strongest enemy monster (the problematic one, when there is one), else an enemy spell or trap.
        // A face-down card has no code. The protocol does not tell which cards can be targeted.
        public ClientCard GetBestEnemyCard(bool onlyFaceup = false, bool canBeTarget = false)
        {
            return GetEnemyMonstersByAttack().Concat(Enemy.SpellZone.Where(card => card != null))
                .FirstOrDefault(card => !onlyFaceup || card.Id != 0);
        }

        public IList<int> GetUniqueCardIdList(IEnumerable<ClientCard> cards)
        {
            return cards.Select(card => card.Id).Distinct().ToList();
        }

        // The wanted ids not owned yet first, then the rest of wanted.
        public IList<int> SelectReplenishCardIds(IList<int> owned, IList<int> wanted)
        {
            // Duplicates in wanted are kept; owned {4, 2} and wanted {1, 2, 3, 4} give {1, 3, 2,
            // 4}.
            return wanted.Where(id => !owned.Contains(id)).Concat(wanted.Where(owned.Contains)).ToList();
        }

        private IEnumerable<ClientCard> GetEnemyMonstersByAttack()
        {
            // Ranks by attack whatever the position; OrderByDescending is stable, so equal attacks
            // keep zone order.
            return Enemy.GetMonsters().OrderByDescending(card => card.Attack);
        }
    }
}
