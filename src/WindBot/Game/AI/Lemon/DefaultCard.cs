/*
 * Shared decision helpers for deck executors, reached as Util.Df from their AddExecutor calls.
 * Each method answers whether to summon or activate a given card, and some also queue selections
 * through AI. Many Xyz checks follow the same phase pattern: in Main Phase 1 they act only when
 * the bot is not already ahead on its best monster's power, in Main Phase 2 they test a
 * card-specific board condition, and in other phases they return true.
 */
using System;
using System.Collections.Generic;
using WindBot.Game.AI;
using YGOSharp.OCGWrapper.Enums;
using System.Linq;

namespace WindBot.Game.AI.Lemon
{
    public class DefaultCard
    {
        public Duel Duel { get; private set; }
        /// <summary>
        /// Field 0 is the bot's side and field 1 the opponent's, fixed when the object is built.
        /// </summary>
        public ClientField Bot { get; private set; }
        public ClientField Enemy { get; private set; }
        public AIUtil Util { get; }
        public GameAI AI { get; }

        public DefaultCard(Duel duel, AIUtil util, GameAI ai)
        {
            Duel = duel;
            Bot = Duel.Fields[0];
            Enemy = Duel.Fields[1];
            Util = util;
            AI = ai;
        }

        private void list()
        {
        }

        /// <summary>
        /// In Main Phase 1 it summons only to catch up before battle. In Main Phase 2 and every
        /// other phase it returns true.
        /// </summary>
        public bool DefaultExtra()
        {
            var phase = Duel.Phase;
            if (phase == DuelPhase.Main1) // メインフェイズ1
            {
                return !IsAdvantageBeforeBattle();
            }
            else if (phase == DuelPhase.Main2) // メインフェイズ2
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// On turn 1 it always allows the summon, skipping the power comparison in DefaultExtra.
        /// </summary>
        public bool DefaultExtraSuppress()
        {
            if (Duel.Turn == 1) return true;
            return DefaultExtra();
        }

        // No.101 SilentHonorARK
        public bool XYZ_No101()
        {
            var phase = Duel.Phase;
            if (phase == DuelPhase.Main1) // メインフェイズ1
            {
                return !IsAdvantageBeforeBattle();
            }
            else if (phase == DuelPhase.Main2) // メインフェイズ2
            {
                // In Main Phase 2 it requires at least one opponent monster that was special
                // summoned and is in attack position.
                return CardContainer.GetMonsters(Enemy.MonsterZone).Where(s => s.IsSpecialSummoned && s.IsAttack()).ToList().Count > 0;
            }
            return true;
        }

        // EvilswarmExcitonKnight
        public bool XYZ_EvilswarmExcitonKnight()
        {
            // Hand size counts here but not in the effect check. Example: the bot has 5 cards and
            // the opponent 5, so 4 < 5 passes and the effect check decides.
            int botCount = Bot.GetMonsterCount() + Bot.GetSpellCount() + Bot.GetHandCount();
            int enemyCount = Enemy.GetMonsterCount() + Enemy.GetSpellCount() + Enemy.GetHandCount();
            if (botCount - 1 < enemyCount)
            {
                return Effect_XYZ_EvilswarmExcitonKnight();
            }
            return false;
        }
        /// <summary>
        /// The opponent having more field monsters and spells is enough. Otherwise the check
        /// compares total defense across both fields.
        /// </summary>
        public bool Effect_XYZ_EvilswarmExcitonKnight()
        {
            int botCount = Bot.GetMonsterCount() + Bot.GetSpellCount();
            int enemyCount = Enemy.GetMonsterCount() + Enemy.GetSpellCount();
            if (botCount < enemyCount) return true;
            // Example: the bot's field defense sums to 1500 and the opponent's to 3000, so the
            // method returns true.
            int botSumDef = Bot.GetMonsters().Sum(monster => monster.GetDefensePower());
            int enemySumDef = Enemy.GetMonsters().Sum(monster => monster.GetDefensePower());
            return botSumDef < enemySumDef;
        }

        public bool XYZ_No16()
        {
            // The summon is allowed only when the opponent's best attack is under 2300 and it has
            // at most two monsters.
            if (Util.GetBestAttack(Enemy) < 2300 && Enemy.GetMonsterCount() <= 2)
            {
                return true;
            }
            return false;
        }

        // CasteltheSkyblasterMusketeer【カステル・ザ・天穹
        public bool XYZ_BrideMusketeer()
        {
            var phase = Duel.Phase;
            if (phase == DuelPhase.Main1) // メインフェイズ1
            {
                return !IsAdvantageBeforeBattle();
            }
            else if (phase == DuelPhase.Main2) // メインフェイズ2
            {
                return Util.GetProblematicEnemyCard() != null;
            }
            return true;
        }

        // DarkRebellionXyzDragon【ダーク・リベリオン・エクシーズ・ドラゴン
        public bool XYZ_DarkDragon()
        {
            var phase = Duel.Phase;
            if (phase == DuelPhase.Main1) // メインフェイズ1
            {
                return !IsAdvantageBeforeBattle();
            }
            else if (phase == DuelPhase.Main2) // メインフェイズ2
            {
                return CardContainer.GetMonsters(Enemy.MonsterZone).Where(s => s.Attack > 2000).ToList().Count > 0;
            }
            return true;
        }

        // No.39 【希望皇ホープ
        public bool XYZ_No39()
        {
            var phase = Duel.Phase;
            if (phase == DuelPhase.Main1) // メインフェイズ1
            {
                return !IsAdvantageBeforeBattle();
            }
            else if (phase == DuelPhase.Main2) // メインフェイズ2
            {
                return Util.IsOneEnemyBetterThanValue(Util.GetBestAttack(Bot));
            }
            return true;
        }

        // ScrapDragon
        public bool SYNC_ScrapDragon(int[] ids)
        {
            var phase = Duel.Phase;
            if (phase == DuelPhase.Main1) // メインフェイズ1
            {
                return !IsAdvantageBeforeBattle();
            }
            else if (phase == DuelPhase.Main2) // メインフェイズ2
            {

                // In Main Phase 2 a target must exist: either a problematic card found with a 3000
                // threshold, or at least one enemy monster above 2799.
                ClientCard target = Util.GetProblematicEnemyCard(3000);
                if (target == null && !Util.IsOneEnemyBetterThanValue(2799))
                    return false;

                // Takes the first id from ids found in the bot's monster or spell zones. That id
                // is the first selection, before the target.
                int id = -1;
                for (int i = 0; i < ids.Length; i++)
                {
                    if ((Bot.HasInMonstersZone(ids[i])) || (Bot.HasInSpellZone(ids[i])))
                    {
                        id = ids[i];
                        break;
                    }
                }

                List<ClientCard> monsters = Enemy.GetMonsters();
                // After sorting by attack, the loop scans from the end and takes the first
                // attack-position monster it meets.
                monsters.Sort(CardContainer.CompareCardAttack);

                if (target == null)
                {
                    for (int i = monsters.Count - 1; i >= 0; --i)
                    {
                        if (monsters[i].IsAttack())
                        {
                            target = monsters[i];
                            break;
                        }
                    }
                }

                // Returns false when neither the problematic-card check nor the scan found a
                // target.
                if (target == null) return false;

                AI.SelectCard(id);
                AI.SelectNextCard(target);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Counts a tie as an advantage. When both best powers are 2000, for example, this returns
        /// true and the Main Phase 1 checks decline to summon.
        /// </summary>
        public bool IsAdvantageBeforeBattle() // 戦闘前に発動するのであれば
        {
            return Util.GetBestPower(Bot, false) >= Util.GetBestPower(Enemy, false);
        }
        /// <summary>
        /// Searches in the order of ids and returns the first one in the bot's graveyard, so
        /// earlier ids take priority. It returns -1 when none match.
        /// </summary>
        public int getFirstCardInGrave(int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                if (Bot.HasInGraveyard(ids[i]))
                {
                    return ids[i];
                }
            }
            return -1;
        }
        /// <summary>
        /// Always activates, aiming at the enemy card Util.GetBestEnemyCard picks with both flags
        /// false.
        /// </summary>
        public bool DefaultBreak()
        {
            AI.SelectCard(Util.GetBestEnemyCard(false, false));
            return true;
        }
    }
}
