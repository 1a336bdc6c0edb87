/*
 * Unit tests for the default decisions reached through AIUtil.Df, on one Duel whose fields each
 * test fills by hand. Each test sets zones, turn and phase and then checks the answers; the
 * SYNC_ScrapDragon test also checks the card choices queued in GameAI.
 */
using System.Collections.Generic;
using WindBot.Game;
using WindBot.Game.AI;
using WindBot.Game.AI.Lemon;
using Xunit;
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Tests
{
    public class DefaultCardTests
    {
        private readonly Duel duel = new Duel();
        private readonly GameAI ai = new GameAI();
        private readonly AIUtil util;
        private readonly ClientField bot;
        private readonly ClientField enemy;

        public DefaultCardTests()
        {
            util = new AIUtil(duel, ai);
            bot = duel.Fields[0];
            enemy = duel.Fields[1];
        }

        /// <summary>
        /// A face-up attack monster unless a test passes defense and a position for the defense
        /// cases.
        /// </summary>
        private static ClientCard Monster(int attack, int defense = 0, CardPosition position = CardPosition.FaceUpAttack)
        {
            return new ClientCard { Type = CardType.Monster, Attack = attack, Defense = defense, Position = position };
        }

        [Fact]
        public void DefaultExtraSummonsInMain1OnlyWithoutTheAdvantage()
        {
            // The bot's 1000 attack against an enemy with 2000 defense gives true. At 2500 attack
            // the answer is false, and DefaultExtraSuppress is false on turn 2 but true on turn 1.
            // Moving to Main2 gives true again.
            DefaultCard df = util.Df;
            duel.Turn = 2;
            duel.Phase = DuelPhase.Main1;
            bot.MonsterZone[0] = Monster(1000);
            enemy.MonsterZone[0] = Monster(0, 2000, CardPosition.FaceUpDefence);
            Assert.True(df.DefaultExtra());

            bot.MonsterZone[0] = Monster(2500);
            Assert.False(df.DefaultExtra());
            Assert.False(df.DefaultExtraSuppress());
            duel.Turn = 1;
            Assert.True(df.DefaultExtraSuppress());

            duel.Phase = DuelPhase.Main2;
            Assert.True(df.DefaultExtra());
        }

        [Fact]
        public void ExcitonKnightComparesTheCardCounts()
        {
            DefaultCard df = util.Df;
            // The first check has one bot card against a monster and a trap. Clearing the trap
            // leaves 1500 against the bot's 1000, which the effect accepts, and 500 is declined.
            // Two hand cards then give the bot three cards against one.
            bot.MonsterZone[0] = Monster(1000, 1000, CardPosition.FaceUpDefence);
            enemy.MonsterZone[0] = Monster(1500);
            enemy.SpellZone[0] = new ClientCard { Type = CardType.Trap };
            Assert.True(df.XYZ_EvilswarmExcitonKnight());

            enemy.SpellZone[0] = null;
            Assert.True(df.Effect_XYZ_EvilswarmExcitonKnight());
            enemy.MonsterZone[0] = Monster(500);
            Assert.False(df.Effect_XYZ_EvilswarmExcitonKnight());

            enemy.MonsterZone[0] = Monster(1500);
            bot.Hand.Add(new ClientCard());
            bot.Hand.Add(new ClientCard());
            Assert.False(df.XYZ_EvilswarmExcitonKnight());
        }

        [Fact]
        public void ScrapDragonSelectsItsOwnCardThenTheStrongestEnemy()
        {
            DefaultCard df = util.Df;
            duel.Phase = DuelPhase.Main2;
            // The own card has Id 2, one of the ids passed.
            ClientCard own = bot.MonsterZone[0] = new ClientCard { Id = 2, Type = CardType.Monster };
            ClientCard weak = enemy.MonsterZone[0] = Monster(1000);
            // With only a 1000-attack enemy the call declines.
            Assert.False(df.SYNC_ScrapDragon(new[] { 1, 2 }));

            ClientCard strong = enemy.MonsterZone[1] = Monster(3100);
            // Once a 3100 enemy is added, the first select gets the own card and the second the
            // strongest enemy. The third has nothing queued and falls back to the first card
            // offered, weak, to reach min 1.
            Assert.True(df.SYNC_ScrapDragon(new[] { 1, 2 }));
            List<ClientCard> offered = new List<ClientCard> { weak, strong, own };
            Assert.Equal(new[] { own }, ai.OnSelectCard(offered, 1, 1));
            Assert.Equal(new[] { strong }, ai.OnSelectCard(offered, 1, 2));
            Assert.Equal(new[] { weak }, ai.OnSelectCard(offered, 1, 2));
        }

        [Fact]
        public void SelectReplenishCardIdsPutsTheIdsNotOwnedFirst()
        {
            // Wanted ids 1 and 3 are not owned and come first in wanted's order; 2 and 4 follow in
            // wanted's order, not owned's order of 4, 2.
            Assert.Equal(new[] { 1, 3, 2, 4 }, util.SelectReplenishCardIds(new List<int> { 4, 2 }, new List<int> { 1, 2, 3, 4 }));
        }
    }
}
