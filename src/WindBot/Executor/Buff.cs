/*
 * Holds two static integers, starting at zero, shared across the whole process.
 */
using WindBot.Game;
using WindBot.Game.AI;

using YGOSharp.OCGWrapper.Enums;

namespace WindBot
{
    public class Global
    {
        public static int m_type = 0;
        public static int m_zone = 0;
    }
}
