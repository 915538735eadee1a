/*
 * Interprets ClientAccessMode values: AllowsWriting sorts the four known modes into read-only and
 * writable ones, and CombineWith merges two modes with a bitwise OR.
 */
using jalsaRen.Core.Enums;
using System;

namespace jalsaRen.Core.Extensions
{
    public static class ClientAccessModeExtensions
    {
        public static bool AllowsWriting(this ClientAccessMode clientAccessMode)
        {
            // Any value other than the four listed, including a bitwise combination that matches
            // none of them, throws instead of being classified.
            switch (clientAccessMode)
            {
                case ClientAccessMode.Read:
                case ClientAccessMode.ReadDelete:
                    return false;

                case ClientAccessMode.ReadWrite:
                case ClientAccessMode.ReadWriteDelete:
                    return true;

                default:
                    throw new ArgumentOutOfRangeException("clientAccessMode",
                        string.Format("Unsupported access mode '{0}'.", clientAccessMode));
            }
        }

        public static ClientAccessMode CombineWith(this ClientAccessMode a, ClientAccessMode b)
        {
            return a | b;
        }
    }
}
