// Stand-in for YGOSharp.OCGWrapper, which no registry serves: the game's enums, with the game's
// values, holding only the members that WindBot and its protocol use.
using System;

namespace YGOSharp.OCGWrapper.Enums
{
    public enum CardLocation
    {
        Deck = 0x01,
        Hand = 0x02,
        MonsterZone = 0x04,
        SpellZone = 0x08,
        Grave = 0x10,
        Extra = 0x40
    }

    public enum DuelPhase
    {
        Draw = 0x01,
        Standby = 0x02,
        Main1 = 0x04,
        Battle = 0x80,
        Main2 = 0x100,
        End = 0x200
    }

    public enum CardPosition
    {
        FaceUpAttack = 0x1,
        FaceDownAttack = 0x2,
        FaceUpDefence = 0x4,
        FaceDownDefence = 0x8,
        Attack = 0x3
    }

    [Flags]
    public enum CardType
    {
        Monster = 0x1,
        Spell = 0x2,
        Trap = 0x4,
        QuickPlay = 0x10000,
        Xyz = 0x800000
    }
}
