/*
 * Turns one MS250 baseball frame into the shared BaseballSoftball result. Inning and run digits
 * come from the BCD helper. Balls, strikes and outs are read as bit patterns in which each further
 * count sets one more low bit. The highest index read is packet[12], so the frame needs at least
 * 13 bytes, which is the size the MS250 protocol cuts.
 */
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Spectrum.MS250
{
    public class BaseballDecoder : DecoderBase<Contracts.BaseballSoftball>, IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Baseball;

            Sport.InningOnes = DecoderCommon.Bcd(packet[2], 2);
            Sport.HomeRunTens = DecoderCommon.Bcd(packet[3], 2);
            Sport.HomeRunOnes = DecoderCommon.Bcd(packet[4], 2);
            Sport.GuestRunTens = DecoderCommon.Bcd(packet[5], 2);
            Sport.GuestRunOnes = DecoderCommon.Bcd(packet[6], 2);

            // Only the patterns 0, 1, 3 and 7 are matched (e.g. 0x03 means two balls); any other
            // value of the low three bits assigns nothing, so Balls keeps whatever Sport already
            // held.
            switch (packet[10] & 0x07)
            {
                case 0x00:
                    Sport.Balls = '0';
                    break;
                case 0x01:
                    Sport.Balls = '1';
                    break;
                case 0x03:
                    Sport.Balls = '2';
                    break;
                case 0x07:
                    Sport.Balls = '3';
                    break;
            }

            // Strikes use the same scheme on two bits, so 0x02 assigns nothing; bit 2 of this byte
            // is read separately below for top or bottom of the inning.
            switch (packet[11] & 0x03)
            {
                case 0x00:
                    Sport.Strikes = '0';
                    break;
                case 0x01:
                    Sport.Strikes = '1';
                    break;
                case 0x03:
                    Sport.Strikes = '2';
                    break;
            }

            Sport.TopBottomInning = (packet[11] & 0x04) == 0 ? 'T':'B';

            switch (packet[12] & 0x03)
            {
                case 0x00:
                    Sport.Outs = '0';
                    break;
                case 0x01:
                    Sport.Outs = '1';
                    break;
                case 0x03:
                    Sport.Outs = '2';
                    break;
            }

            return Sport;
        }
    }
}
