/*
 * Selectors for which stored messages a delete targets, numbered 0 to 4.
 */
using System;

namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSDeleteParameter
    {
        Index,
        Read,
        ReadAndSent,
        ReadAndUnsent,
        All
    }
}
