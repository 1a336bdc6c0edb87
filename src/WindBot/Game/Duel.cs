/*
 * Shared duel state: GameClient updates it from server messages, and the executors and AIUtil read
 * it.
 */
using YGOSharp.OCGWrapper.Enums;

namespace WindBot.Game
{
    public class Duel
    {
        // Fields[0] is the bot's, Fields[1] the opponent's.
        public ClientField[] Fields { get; } = { new ClientField(), new ClientField() };
        public int Turn { get; set; }
        public int Player { get; set; }
        public DuelPhase Phase { get; set; }
        public int LastChainPlayer { get; set; } = -1;
    }
}
