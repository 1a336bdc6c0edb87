/*
 * Declares card id constants for a deck registered as "Sp_Gogogo" and an executor whose
 * constructor adds no executors of its own, so any play it makes comes from what DefaultExecutor
 * supplies.
 */
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game.AI.Decks
{
    /// <summary>
    /// The Deck attribute registers this class under the strings it lists, which is how the bot
    /// framework finds the executor for a named deck.
    /// </summary>
    [Deck("Sp_Gogogo", "SpGogogo", "Normal")]
    public class SpGogogoExecutor : DefaultExecutor
    {
        /// <summary>
        /// Card passcodes for this deck, grouped by kind, with the trailing Japanese comments
        /// naming the cards. Nothing inside this class reads them, so they serve as a reference
        /// table.
        /// </summary>
        public class CardId
        {
            public const int DododoBuster = 57996334;//ドドドド・バスター
            public const int GogogoGiant = 39695323;//ゴゴゴジャイアント
            public const int Gigantes = 47606319;
            public const int KoakiMeiruOverload = 14309486;
            public const int GogogoGolem = 62476815;//ゴゴゴゴーレム
            public const int HeroicChallengerAssaultHalberd = 65848811; //HERO・チャレンジャーアサルト・ハルバード
            public const int GagagaGardna = 12423762;//ガガガガードナー
            public const int TackleCrusader = 12467005;//タックルクルセイダー
            public const int RevivalGolem = 87347365;//リバイバルゴーレム
            public const int GogogoGigas = 19667590;//GOGOGO・GIGAS
            public const int GogogoGolemGoldenForm = 2948263;//ゴゴゴゴーレム [GOLDEN FORM]
            public const int MaxxC = 23434538;//MAXX “C”
            public const int GagagaSister = 387282;//ガガガ・シスター
            public const int EffectVeiler = 97268402;//エフェクト・ヴェーラー
            public const int ConstellarPtolemyM7 = 38495396;

            //ダーク・リベリオン・エクシーズ・ドラゴン
            public const int DarkRebellionXyzDragon = 16195942;

            public const int CairngorgonAntiluminescentKnight = 21501505;//ケアンゴーム・アンチルミネセント・ナイト

            public const int Number55GogogoGoliath = 46871387;//No.55 ゴゴゴゴリアス
            public const int Number103Ragnazero = 94380860;//No.103 神葬零嵐
            public const int Number101SilentHonorARK = 48739166;//No.101 SilentHonorARK

            public const int HeroicChampionExcalibur = 60645181;//HERO・チャンピオン・エクスカリバー
            public const int Number106GiantHand = 63746411;//No.106

            public const int CasteltheSkyblasterMusketeer = 82633039;//カステル・ザ・天穹

            public const int EvilswarmExcitonKnight = 46772449;

            public const int DaigustoEmeral = 581014;//大嵐帝ディガストのエメラル
            public const int GagagaCowboy = 12014404;//ガガガガンマン
            public const int ElderEntityNorden = 17412721;

            public const int InstantFusion = 1845204;//インスタント・フュージョン
            public const int Onomatopaira = 6595475;//オノマトペアイラ

            public const int Gagagabolt = 17494901;//ガガガボルト
            public const int HeavyStorm = 19613556;//ヘビー・ストーム
            public const int DarkHole = 53129443;//ダーク・ホール
            public const int FoolishBurial = 81439173;//愚かな埋葬

            public const int MonsterReborn = 83764718;//死者蘇生
            public const int CatapultZone = 14289852;//カタパルト・ゾーン
            public const int RockBombardment = 20781762;//ロック・ボンバード

            public const int CalloftheHaunted = 97077563;
        }

        /// <summary>
        /// Only forwards ai and duel to DefaultExecutor. Because there are no AddExecutor calls
        /// here, adding deck-specific behaviour means registering executors in this body.
        /// </summary>
        public SpGogogoExecutor(GameAI ai, Duel duel)
            : base(ai, duel)
        {

        }
    }
}
