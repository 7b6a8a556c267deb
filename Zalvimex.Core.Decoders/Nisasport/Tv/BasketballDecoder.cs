/*
 * Decodes a Nisasport TV basketball frame in which every field is one ASCII character at a fixed
 * offset. The results go into a single Basketball object that is reused and returned on each call.
 * The home score is re-aligned according to how many of its three characters are filled. Byte 9
 * chooses between a seconds-and-tenths clock and an mm:ss clock.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Nisasport.Tv
{
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            // Bytes 3-5 hold the home score left-aligned and are shifted right into hundreds, tens
            // and ones. For example, '1', '2', ' ' gives ' ', '1', '2'. If all three are blank,
            // the home score keeps its previous value.
            char gs1 = Ascii(packet[3]);
            char gs2 = Ascii(packet[4]);
            char gs3 = Ascii(packet[5]);
            if (gs3 != ' ')
            {
                _sport.HomeScoreHundreds = gs1;
                _sport.HomeScoreTens = gs2;
                _sport.HomeScoreOnes = gs3;
            }
            else if (gs2 != ' ')
            {
                _sport.HomeScoreHundreds = ' ';
                _sport.HomeScoreTens = gs1;
                _sport.HomeScoreOnes = gs2;
            }
            else if (gs1 != ' ')
            {
                _sport.HomeScoreHundreds = ' ';
                _sport.HomeScoreTens = ' ';
                _sport.HomeScoreOnes = gs1;
            }

            // A raw 0x20 in byte 9 selects the short layout: bytes 6-8 are seconds and tenths, and
            // the minutes are forced to '0'. Otherwise bytes 6-9 are mm:ss and the tenths are '0'.
            if (packet[9] == 0x20)
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Ascii(packet[6]);
                _sport.ClockSecondOnes = Ascii(packet[7]);
                _sport.ClockTenthsSecond = Ascii(packet[8]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Ascii(packet[6]);
                _sport.ClockMinutesOnes = Ascii(packet[7]);
                _sport.ClockSecondTens = Ascii(packet[8]);
                _sport.ClockSecondOnes = Ascii(packet[9]);
                _sport.ClockTenthsSecond = '0';
            }
            // The guest score is copied as sent, with no re-alignment. NisasportTvProtocol hands
            // in 37-byte frames, so indexes up to 18 are in range.
            _sport.GuestScoreHundreds = Ascii(packet[10]);
            _sport.GuestScoreTens = Ascii(packet[11]);
            _sport.GuestScoreOnes = Ascii(packet[12]);
            _sport.ShotClockSecondTens = Ascii(packet[13]);
            _sport.ShotClockSecondOnes = Ascii(packet[14]);
            _sport.HomeFoulOnes = Ascii(packet[15]);
            _sport.GuestFoulOnes = Ascii(packet[18]);
            return _sport;
        }
    }
}
