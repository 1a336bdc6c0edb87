/*
 * Drives a Satellarknight-based deck. The constructor registers executors that pair each card id
 * and action type with a condition method, and the framework tries them in registration order.
 * Most condition methods both decide whether to act and queue preferred picks through
 * AI.SelectCard, in priority order. Four per-turn flags record which Satellarknight effects were
 * chosen and are cleared in OnNewTurn. Altair's search reads the Vega and Deneb flags to favour
 * cards whose effects are still unused. Extra Deck summon checks mostly come from the shared
 * helpers reached through Util.Df.
 */
using System;
using System.Collections.Generic;
using WindBot;
using WindBot.Game.AI.Lemon;
using WindBot.Game;
using System.Linq;
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game.AI.Decks
{
    [Deck("SpTellarknight", "Sp_Tellarknight", "Normal")]
    class SpTellarknightExecutor : DefaultExecutor
    {
        /// <summary>
        /// Card passcodes grouped as main deck monsters, Extra Deck, spells and traps. Several ids
        /// match the Gogogo deck's table, so a change to one card id may need making in both
        /// places.
        /// </summary>
        public class CardId
        {
            public const int SatellarknightUnukalhai = 1050186;
            public const int HeroicChallengerAssaultHalberd = 65848811; //HERO・チャレンジャーアサルト・ハルバード
            public const int SatellarknightAltair = 2273734;
            public const int SatellarknightDeneb = 75878039;
            public const int Goblindbergh = 25259669;
            public const int HeroicChallengerThousandBlades = 1833916;
            public const int SatellarknightVega = 38667773;
            public const int SatellarknightCapella = 86466163;
            // Extra Deck
            public const int CXyzBarianHope = 67926903;

            public const int NumberC101SilentHonorDARK = 12744567;
            public const int StellarknightConstellarDiamond = 9272381;
            public const int StellarknightDelteros = 56638325;
            public const int DarkRebellionXyzDragon = 16195942; //ダーク・リベリオン・エクシーズ・ドラゴン
            public const int Number16ShockMaster = 54719828; //No.16 色の支配者
            public const int StellarknightTriverr = 42589641;
            public const int Number101SilentHonorARK = 48739166;
            public const int CasteltheSkyblasterMusketeer = 82633039; //カステル・ザ・天穹
            public const int EvilswarmExcitonKnight = 46772449;
            public const int Number86HeroicChampionRhongomyniad = 63504681;
            public const int Number106GiantHand = 63746411;
            public const int FireFormationGyokkou = 19059929;//焱陣「玉構」
            // Spell
            public const int MysticalSpaceTyphoon = 5318639;

            public const int MonsterReborn = 83764718; //死者蘇生
            public const int FoolishBurial = 81439173; //愚かな埋葬
            public const int SoulCharge = 54447022;

            public const int ReinforcementoftheArmy = 32807846; //援軍

            // Trap
            public const int DarkBribe = 77538567;
            public const int StellarnovaAlpha = 41510920;
            public const int CalloftheHaunted = 97077563;
            public const int FiendishChain = 50078509;
            public const int OasisofDragonSouls = 39122311;
            public const int SolemnWarning = 84749824;
        }
        /// <summary>
        /// Set to true when the matching effect's executor runs and reset in OnNewTurn, so each one
        /// means "chosen this turn".
        /// </summary>
        private bool useSatellarknightVega = false;
        private bool useSatellarknightUnukalhai = false;
        private bool useSatellarknightAltair = false;
        private bool useSatellarknightDeneb = false;
        /// <summary>
        /// Archetype set code passed to HasSetcode in the Diamond summon check and in
        /// SatellarknightVegaFirst.
        /// </summary>
        public const int setcode = 0x9c;
        public SpTellarknightExecutor(GameAI ai, Duel duel)
        : base(ai, duel)
        {
            // Registration order is priority order, so these Extra Deck effect executors are
            // checked before the spells, summons and traps further down.
            AddExecutor(ExecutorType.Activate, CardId.Number86HeroicChampionRhongomyniad);
            AddExecutor(ExecutorType.Activate, CardId.Number16ShockMaster);
            AddExecutor(ExecutorType.Activate, CardId.Number106GiantHand);
            AddExecutor(ExecutorType.Activate, CardId.CXyzBarianHope, CXYZHope);
            AddExecutor(ExecutorType.Activate, CardId.NumberC101SilentHonorDARK);
            AddExecutor(ExecutorType.Activate, CardId.StellarknightConstellarDiamond);
            AddExecutor(ExecutorType.Activate, CardId.StellarknightDelteros, StellarknightDelterosEffect);
            AddExecutor(ExecutorType.Activate, CardId.DarkRebellionXyzDragon);
            AddExecutor(ExecutorType.Activate, CardId.StellarknightTriverr);
            AddExecutor(ExecutorType.Activate, CardId.Number101SilentHonorARK, StellarknightDelterosEffect);  // No.101 SilentHonorARK
            AddExecutor(ExecutorType.Activate, CardId.CasteltheSkyblasterMusketeer, DefaultCastelTheSkyblasterMusketeerEffect);  // CasteltheSkyblasterMusketeer
            AddExecutor(ExecutorType.Activate, CardId.EvilswarmExcitonKnight, Util.Df.Effect_XYZ_EvilswarmExcitonKnight);
            AddExecutor(ExecutorType.Activate, CardId.Number86HeroicChampionRhongomyniad);
            AddExecutor(ExecutorType.SpSummon, CardId.EvilswarmExcitonKnight, Util.Df.XYZ_EvilswarmExcitonKnight);

            AddExecutor(ExecutorType.Activate, CardId.MysticalSpaceTyphoon, DefaultMysticalSpaceTyphoon);
            AddExecutor(ExecutorType.Activate, CardId.ReinforcementoftheArmy, SpellReinforcementOfTheArmy);//援軍
            AddExecutor(ExecutorType.Activate, CardId.FireFormationGyokkou);
            AddExecutor(ExecutorType.Activate, CardId.MonsterReborn, DefaultCallOfTheHaunted);//死者蘇生
            AddExecutor(ExecutorType.Activate, CardId.FoolishBurial, SpellFoolishBurial);

            // Soul Charge shares the graveyard revival condition used by Call of the Haunted and
            // Oasis, so it picks Satellarknights from the graveyard in the same order.
            AddExecutor(ExecutorType.Activate, CardId.SoulCharge, rebornSatellarknightAltair);

            AddExecutor(ExecutorType.SpSummon, CardId.HeroicChallengerAssaultHalberd);


            // The conditional Summon entries come first. Goblindbergh and Vega are normal summoned
            // early only when their checks find a partner in hand. Otherwise the plain SummonOrSet
            // entries below catch them after the other choices.
            AddExecutor(ExecutorType.Summon, CardId.Goblindbergh, GoblindberghFirst);

            AddExecutor(ExecutorType.Summon, CardId.SatellarknightVega, SatellarknightVegaFirst);
            AddExecutor(ExecutorType.SummonOrSet, CardId.Goblindbergh);
            AddExecutor(ExecutorType.SummonOrSet, CardId.SatellarknightVega);
            AddExecutor(ExecutorType.Summon, CardId.SatellarknightUnukalhai);
            AddExecutor(ExecutorType.Summon, CardId.HeroicChallengerAssaultHalberd);
            AddExecutor(ExecutorType.Summon, CardId.SatellarknightAltair);
            AddExecutor(ExecutorType.Summon, CardId.SatellarknightDeneb);


            AddExecutor(ExecutorType.SummonOrSet, CardId.HeroicChallengerThousandBlades);
            AddExecutor(ExecutorType.Summon, CardId.SatellarknightCapella);
            AddExecutor(ExecutorType.Activate, CardId.Goblindbergh, GoblindberghEffect);
            AddExecutor(ExecutorType.Activate, CardId.SatellarknightVega, SatellarknightVegaEffect);
            AddExecutor(ExecutorType.Activate, CardId.SatellarknightAltair, SatellarknightAltairEffect);
            AddExecutor(ExecutorType.Activate, CardId.SatellarknightUnukalhai, SatellarknightUnukalhaiEffect);
            AddExecutor(ExecutorType.Activate, CardId.SatellarknightDeneb, SatellarknightDenebEffect);
            AddExecutor(ExecutorType.Activate, CardId.SatellarknightCapella);
            AddExecutor(ExecutorType.Activate, CardId.HeroicChallengerThousandBlades);


            AddExecutor(ExecutorType.Activate, CardId.HeroicChallengerAssaultHalberd);
            // DefaultSpellSet sits between the monster effects and the trap activations, so
            // setting spells is considered only after summons and monster effects.
            AddExecutor(ExecutorType.SpellSet, DefaultSpellSet);
            AddExecutor(ExecutorType.Activate, CardId.StellarnovaAlpha, DefaultTrap);
            AddExecutor(ExecutorType.Activate, CardId.CalloftheHaunted, rebornSatellarknightAltair);
            AddExecutor(ExecutorType.Activate, CardId.OasisofDragonSouls, rebornSatellarknightAltair);
            AddExecutor(ExecutorType.Activate, CardId.DarkBribe, DefaultTrap);
            AddExecutor(ExecutorType.Activate, CardId.SolemnWarning, DefaultTrap);
            AddExecutor(ExecutorType.Activate, CardId.FiendishChain, DefaultDisableMonster);

            // Xyz summons are listed after every main deck action, so material is spent on Extra
            // Deck monsters only once nothing earlier applied.
            AddExecutor(ExecutorType.SpSummon, CardId.Number16ShockMaster, Util.Df.XYZ_No16);   // No.16 色の支配者ショック・マスター
            AddExecutor(ExecutorType.SpSummon, CardId.NumberC101SilentHonorDARK, Util.Df.DefaultExtra);
            AddExecutor(ExecutorType.SpSummon, CardId.StellarknightTriverr, Util.Df.DefaultExtra);

            AddExecutor(ExecutorType.SpSummon, CardId.StellarknightDelteros, Util.Df.DefaultExtra);

            AddExecutor(ExecutorType.SpSummon, CardId.Number101SilentHonorARK, Util.Df.XYZ_No101);  // No.101 SilentHonorARK
            AddExecutor(ExecutorType.SpSummon, CardId.CasteltheSkyblasterMusketeer, Util.Df.XYZ_BrideMusketeer);  // CasteltheSkyblasterMusketeer
            AddExecutor(ExecutorType.SpSummon, CardId.DarkRebellionXyzDragon, Util.Df.XYZ_DarkDragon);  // ダーク・リベリオン・エクシーズ・ドラゴン

            AddExecutor(ExecutorType.SpSummon, CardId.Number106GiantHand, Util.Df.DefaultExtraSuppress);  // No.106 Giant Hand

            AddExecutor(ExecutorType.SpSummon, CardId.Number86HeroicChampionRhongomyniad, Util.Df.DefaultExtra);

            // Diamond is summoned only onto an existing archetype Xyz monster. The bare Barian
            // Hope entry after it has no condition, so it is tried whenever nothing above was
            // taken.
            AddExecutor(ExecutorType.SpSummon, CardId.StellarknightConstellarDiamond, StellarknightConstellarDiamondSummon);
            AddExecutor(ExecutorType.SpSummon, CardId.CXyzBarianHope);

            // Repositioning comes last, so monsters change position only when no other action was
            // chosen.
            AddExecutor(ExecutorType.Repos, DefaultMonsterRepos);
        }
        /// <summary>
        /// Counts this deck's set-code monsters on the bot's field that still hold Xyz material.
        /// For example, one Delteros with one material gives a count of 1, which returns true.
        /// </summary>
        private bool StellarknightConstellarDiamondSummon()
        {
            return (CardContainer.GetMonsters(Bot.MonsterZone).Where(s => s.HasSetcode(setcode) && s.HasXyzMaterial()).ToList().Count > 0);
        }
        /// <summary>
        /// Always activates and makes Rhongomyniad the preferred pick whenever the effect asks for
        /// a card.
        /// </summary>
        private bool CXYZHope()
        {
            AI.SelectCard(CardId.Number86HeroicChampionRhongomyniad);
            return true;
        }
        /// <summary>
        /// Gathers the bot's monsters from hand, graveyard and monster zone as the cards already
        /// held, for comparison with the candidate list.
        /// </summary>
        private bool SpellFoolishBurial()
        {
            List<ClientCard> monsters = CardContainer.GetMonsters(Bot.Hand);
            monsters.AddRange(CardContainer.GetMonsters(Bot.Graveyard));
            monsters.AddRange(CardContainer.GetMonsters(Bot.MonsterZone));

            // Candidate ids to send, in priority order from Deneb to Thousand Blades.
            List<int> banish = new List<int>();

            banish.Add(CardId.SatellarknightDeneb);
            banish.Add(CardId.SatellarknightVega);
            banish.Add(CardId.SatellarknightAltair);
            banish.Add(CardId.SatellarknightCapella);
            banish.Add(CardId.HeroicChallengerThousandBlades);
            // The unique ids already held and the candidate list go to
            // Util.SelectReplenishCardIds, and its result becomes the selection. The spell is then
            // always activated.
            AI.SelectCard(Util.SelectReplenishCardIds(Util.GetUniqueCardIdList(monsters), banish));
            return true;
        }

        /// <summary>
        /// Clears the per-turn effect flags before the base class does its own new-turn work, so
        /// Altair's search sees a fresh turn.
        /// </summary>
        public override void OnNewTurn()
        {
            useSatellarknightVega = false;
            useSatellarknightUnukalhai = false;
            useSatellarknightAltair = false;
            useSatellarknightDeneb = false;
            base.OnNewTurn();
        }
        /// <summary>
        /// Revives a Satellarknight from the graveyard, preferring Altair, then Vega, Unukalhai,
        /// Deneb and Capella.
        /// </summary>
        private bool rebornSatellarknightAltair()
        {
            // Player 0 is the bot, as Bot is Duel.Fields[0]. This stops the bot from chaining onto
            // its own last chain link.
            if (Duel.LastChainPlayer == 0) return false;
            // Activates only on the bot's own turn or during the opponent's End Phase.
            if (Duel.Player == 0 || (Duel.Player == 1 && Duel.Phase == DuelPhase.End))
            {
                int[] ids = { CardId.SatellarknightAltair, CardId.SatellarknightVega, CardId.SatellarknightUnukalhai, CardId.SatellarknightDeneb, CardId.SatellarknightCapella };
                // getFirstCardInGrave returns -1 when none of the ids is in the graveyard. If only
                // Deneb is there, it returns Deneb, and the whole priority list is still queued so
                // that Deneb is the one matched.
                if (Util.Df.getFirstCardInGrave(ids) != -1)
                {
                    AI.SelectCard(ids);
                    return true;
                }
                // With no Satellarknight in the graveyard, the decision falls back to the generic
                // Call of the Haunted logic.
                return DefaultCallOfTheHaunted();
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Shared by Delteros and No.101. The branch depends on where the activating card is.
        /// </summary>
        private bool StellarknightDelterosEffect()
        {
            // From the graveyard, the effect only needs a Satellarknight pick, so it always
            // activates.
            if (Card.Location == CardLocation.Grave)
            {
                AI.SelectCard(CardId.SatellarknightAltair, CardId.SatellarknightDeneb, CardId.SatellarknightVega, CardId.SatellarknightUnukalhai, CardId.SatellarknightCapella);
                return true;
            }
            // On the field, the effect needs an enemy card. With no best enemy card the method
            // returns false and the effect is not used.
            ClientCard target = Util.GetBestEnemyCard();
            if (target != null)
            {
                AI.SelectCard(CardId.SatellarknightAltair, CardId.SatellarknightDeneb, CardId.SatellarknightVega, CardId.SatellarknightUnukalhai, CardId.SatellarknightCapella);
                // The first selection prefers the Satellarknight ids and the following selection
                // is the enemy card found above.
                AI.SelectNextCard(target);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Marks Deneb as used, then queues the other Satellarknights, leaving Deneb out so it does
        /// not pick a copy of itself.
        /// </summary>
        private bool SatellarknightDenebEffect()
        {
            useSatellarknightDeneb = true;
            AI.SelectCard(CardId.SatellarknightAltair, CardId.SatellarknightVega, CardId.SatellarknightUnukalhai, CardId.SatellarknightCapella);

            return true;
        }
        /// <summary>
        /// Builds the pick list from what is still missing. Deneb and Vega are added only when
        /// neither is in the graveyard or monster zone, and Capella is always added last.
        /// </summary>
        private bool SatellarknightUnukalhaiEffect()
        {
            useSatellarknightUnukalhai = true;
            IList<int> list = new List<int>();
            // Example: if Deneb is already in the graveyard and Vega is nowhere on the field or in
            // the graveyard, the list is Vega then Capella.
            if (!CardContainer.ContainsCardWithId(Bot.Graveyard, CardId.SatellarknightDeneb) && !CardContainer.ContainsCardWithId(Bot.MonsterZone, CardId.SatellarknightDeneb))
            {
                list.Add(CardId.SatellarknightDeneb);
            }
            if (!CardContainer.ContainsCardWithId(Bot.Graveyard, CardId.SatellarknightVega) && !CardContainer.ContainsCardWithId(Bot.MonsterZone, CardId.SatellarknightVega))
            {
                list.Add(CardId.SatellarknightVega);
            }
            list.Add(CardId.SatellarknightCapella);
            AI.SelectCard(list);
            return true;
        }
        /// <summary>
        /// Orders Altair's pick by usefulness this turn. The list may hold duplicates, because
        /// unused Vega and Deneb are moved ahead and then appended again at the end as fallbacks.
        /// </summary>
        private bool SatellarknightAltairEffect()
        {
            useSatellarknightAltair = true;
            IList<int> list = new List<int>();
            // When DefaultMaxxC approves, Delteros is put ahead of every Satellarknight.
            if (DefaultMaxxC())
            {
                list.Add(CardId.StellarknightDelteros);
            }
            // Example: with Vega's effect used and Deneb's not, and DefaultMaxxC false, the list
            // is Deneb, Unukalhai, Capella, Vega, Deneb.
            if (!useSatellarknightVega)
            {
                list.Add(CardId.SatellarknightVega);
            }
            if (!useSatellarknightDeneb)
            {
                list.Add(CardId.SatellarknightDeneb);
            }
            list.Add(CardId.SatellarknightUnukalhai);
            list.Add(CardId.SatellarknightCapella);
            list.Add(CardId.SatellarknightVega);
            list.Add(CardId.SatellarknightDeneb);
            AI.SelectCard(list);
            return true;
        }
        /// <summary>
        /// Marks Vega as used, which moves Vega lower in Altair's later pick order. It then queues
        /// the other Satellarknights in priority order, leaving Vega out.
        /// </summary>
        private bool SatellarknightVegaEffect()
        {
            useSatellarknightVega = true;
            AI.SelectCard(CardId.SatellarknightAltair, CardId.SatellarknightDeneb, CardId.SatellarknightUnukalhai, CardId.SatellarknightCapella);
            return true;
        }
        /// <summary>
        /// Goblindbergh's pick list favours Vega first and the Heroic Challengers last.
        /// </summary>
        private bool GoblindberghEffect()
        {
            AI.SelectCard(CardId.SatellarknightVega, CardId.SatellarknightAltair, CardId.SatellarknightDeneb, CardId.SatellarknightCapella, CardId.HeroicChallengerThousandBlades, CardId.HeroicChallengerAssaultHalberd);
            return true;
        }
        /// <summary>
        /// Summons Goblindbergh early only if the hand holds another level 4 monster. Card is the
        /// Goblindbergh being considered, so it is skipped to avoid counting itself.
        /// </summary>
        private bool GoblindberghFirst()
        {
            foreach (ClientCard card in CardContainer.GetMonsters(Bot.Hand))
            {
                if (card.Equals(Card)) continue;
                if (card.Level == 4) return true;
            }
            return false;
        }

        /// <summary>
        /// Summons Vega early only if the hand holds another card with the archetype set code that
        /// is not Goblindbergh. Vega itself is skipped through the Card comparison.
        /// </summary>
        private bool SatellarknightVegaFirst()
        {
            foreach (ClientCard card in CardContainer.GetMonsters(Bot.Hand))
            {
                if (card.Equals(Card)) continue;
                if (card.HasSetcode(setcode) && !card.IsCode(CardId.Goblindbergh))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Chooses what to add from the deck based on the monsters in hand. The first missing card
        /// among Goblindbergh, Vega and Deneb, in that order, is put at the head of a fixed
        /// fallback list.
        /// </summary>
        private bool SpellReinforcementOfTheArmy()
        {
            bool hasGoblindbergh = false;
            bool hasSatellarknightVega = false;
            bool hasSatellarknightUnukalhai = false;
            bool hasSatellarknightAltair = false;
            bool hasSatellarknightDeneb = false;

            // With no monsters in hand, Deneb is taken directly and the hand scan is skipped.
            if (CardContainer.GetMonsters(Bot.Hand).Count == 0)
            {
                AI.SelectCard(CardId.SatellarknightDeneb);
                return true;
            }

            foreach (ClientCard card in CardContainer.GetMonsters(Bot.Hand))
            {
                if (card.IsCode(CardId.Goblindbergh))
                    hasGoblindbergh = true;
                if (card.IsCode(CardId.SatellarknightVega))
                    hasSatellarknightVega = true;
                if (card.IsCode(CardId.SatellarknightUnukalhai))
                    hasSatellarknightUnukalhai = true;
                if (card.IsCode(CardId.SatellarknightAltair))
                    hasSatellarknightAltair = true;
                if (card.IsCode(CardId.SatellarknightDeneb))
                    hasSatellarknightDeneb = true;
            }
            IList<int> list = new List<int>();

            // Because of the else-if chain, only one missing card is promoted. With Goblindbergh
            // and Vega in hand but no Deneb, the list becomes Deneb, Unukalhai, Altair, Halberd,
            // Thousand Blades.
            if (!hasGoblindbergh)
            {
                list.Add(CardId.Goblindbergh);

            }
            else if (!hasSatellarknightVega)
            {
                list.Add(CardId.SatellarknightVega);

            }
            else if (!hasSatellarknightDeneb)
            {
                list.Add(CardId.SatellarknightDeneb);
            }
            list.Add(CardId.SatellarknightUnukalhai);
            list.Add(CardId.SatellarknightAltair);
            list.Add(CardId.HeroicChallengerAssaultHalberd);
            list.Add(CardId.HeroicChallengerThousandBlades);
            AI.SelectCard(list);
            return true;
        }
    }
}
