/*
 * Detects a change in the bot's sport data by comparing its integer hash with the last one stored.
 * On a change, it pushes the scoreboard text to the monitoring websocket and wakes the waiting
 * local and network client threads. The stored hash is updated last.
 */
using System.Threading;
using static Util;
using Utils;

public static class ProcessSBDATA
{
    public static void Process(ConfigData.Bot bot, ConfigData.Parms parms)
    {
        Zalvimex.Core.Decoders.Contracts.Sport sport = bot.Sport;
        // A null sport gives a null hash, so nothing is pushed or released.
        int? newHashCode = sport == null ? null : Util.GetIntHashCode(sport);
        if (newHashCode != null && newHashCode.GetValueOrDefault() != bot.OldIntSportHashCode)
        {
            // Push Outgoing data to Monitoring Utility
            Utils.WebSocketService.PushDataToWebSocketServer(WebSocketTagType.SBData, new string(bot.sbdata));

            // Notify Local Client waiting threads
            for (int i = 0; i < bot.SBData_Lock_Local.Count; i++)
            {
                SemaphoreSlim waiter = (SemaphoreSlim)bot.SBData_Lock_Local[i];
                // Releasing only when the count is zero means this loop raises each local waiter
                // to at most one, so repeated changes do not stack wakeups.
                try { if (waiter.CurrentCount == 0) waiter.Release(); } catch { };
            }

            // Notify NET Client waiting threads
            try
            {
                bot.SBData_Lock_Net.Release();
            }
            catch { };

            bot.OldIntSportHashCode = (int)newHashCode;
        }
    }
}
