using System;

namespace WindBot.Game.AI
{
    // One entry of an executor's list: CardId 0 takes any card, a null Func always says yes.
    public record CardExecutor(ExecutorType Type, int CardId, Func<bool> Func);
}
