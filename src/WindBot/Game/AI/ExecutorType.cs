/*
 * Kinds of action an executor entry answers; GameClient maps each to protocol words.
 */
namespace WindBot.Game.AI
{
    public enum ExecutorType
    {
        Activate,
        SpSummon,
        Summon,
        SummonOrSet,
        SpellSet,
        Repos
    }
}
