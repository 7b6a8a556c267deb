/*
 * Reads a MajorDisplay baseball packet, framed from one '!' to the next, into a BaseballSoftball
 * instance the decoder keeps and returns. Each scoreboard digit comes from a fixed byte position
 * through DigitMayorDisplay. The tens byte of a two-digit value sits one position after its ones
 * byte. When the packet is longer than 51 bytes and holds team-name text, the home and guest names
 * are cleared and refilled from the positions after their markers.
 */
using System;
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.MajorDisplay.Main
{
    internal class BaseballDecoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball _sport;

        public BaseballDecoder() => _sport = new BaseballSoftball();

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;
            _sport.ClockMode = ':';
            _sport.AtBatTens = DigitMayorDisplay(packet[7]);
            _sport.AtBatOnes = DigitMayorDisplay(packet[6]);
            _sport.Balls = DigitMayorDisplay(packet[8]);
            _sport.Strikes = DigitMayorDisplay(packet[9]);
            _sport.Outs = DigitMayorDisplay(packet[38]);

            _sport.GuestRunTens = DigitMayorDisplay(packet[41]);
            _sport.GuestRunOnes = DigitMayorDisplay(packet[40]);

            _sport.HomeRunTens = DigitMayorDisplay(packet[46]);
            _sport.HomeRunOnes = DigitMayorDisplay(packet[45]);

            // Innings 1 to 4 sit in one block (guest 10 to 13, home 14 to 17) and innings 5 to 9
            // in another (guest 22 to 26, home 28 to 32).
            _sport.GuestInning1 = DigitMayorDisplay(packet[10]);
            _sport.GuestInning2 = DigitMayorDisplay(packet[11]);
            _sport.GuestInning3 = DigitMayorDisplay(packet[12]);
            _sport.GuestInning4 = DigitMayorDisplay(packet[13]);
            _sport.GuestInning5 = DigitMayorDisplay(packet[22]);
            _sport.GuestInning6 = DigitMayorDisplay(packet[23]);
            _sport.GuestInning7 = DigitMayorDisplay(packet[24]);
            _sport.GuestInning8 = DigitMayorDisplay(packet[25]);
            _sport.GuestInning9 = DigitMayorDisplay(packet[26]);

            _sport.HomeInning1 = DigitMayorDisplay(packet[14]);
            _sport.HomeInning2 = DigitMayorDisplay(packet[15]);
            _sport.HomeInning3 = DigitMayorDisplay(packet[16]);
            _sport.HomeInning4 = DigitMayorDisplay(packet[17]);
            _sport.HomeInning5 = DigitMayorDisplay(packet[28]);
            _sport.HomeInning6 = DigitMayorDisplay(packet[29]);
            _sport.HomeInning7 = DigitMayorDisplay(packet[30]);
            _sport.HomeInning8 = DigitMayorDisplay(packet[31]);
            _sport.HomeInning9 = DigitMayorDisplay(packet[32]);
            if (packet.Length > 51)
            {
                var packetStr = Encoding.ASCII.GetString(packet);

                var hasHomeText = packetStr.Contains("TNCHEAD");
                if (hasHomeText)
                {
                    // 12 and 18 are the lengths of the two markers, so each start points just past
                    // its marker. If the exact marker is absent, IndexOf gives -1 and the start
                    // becomes 11 or 17.
                    var homePosition = Encoding.ASCII.GetString(packet).IndexOf("TNCHEAD:1:1:", 0) + 12;
                    _sport.HomeTeamName = "";
                    SetHomeName(_sport, packet, p => Ascii(p), homePosition);

                    _sport.GuestTeamName = "";
                    homePosition = Encoding.ASCII.GetString(packet).IndexOf("TNCENDTNCHEAD:2:1:", 0) + 18;
                    SetVisitorName(_sport, packet, p => Ascii(p), homePosition);
                }


            }


            return _sport;
        }
    }
}
