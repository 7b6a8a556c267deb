/*
 * Decodes baseball frames for sport code 0x1E into one BaseballSoftball object that is reused and
 * returned on every call, so fields keep their last values between frames. Only frames whose byte
 * 1 is 0x81 update scores, count, inning, half-inning, pitch count and error flag. Other frames
 * only reset the event type and clock markers.
 */
using System;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class BaseballSoftball30Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly Contracts.BaseballSoftball _sport;
        public BaseballSoftball30Decoder()
        {
            _sport = new Contracts.BaseballSoftball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;

            _sport.InternalClockStatus = ' ';
            _sport.ClockMode = ':';

            if (packet[1] == 0x81)
            {
                _sport.Balls = FairplayABC(packet[8], 0);
                _sport.Strikes = FairplayABC(packet[9], 1);
                _sport.Outs = FairplayABC(packet[9], 0);

                // Byte 8 feeds both the ball count, through FairplayABC, and the two inning
                // digits.
                _sport.InningTens = Bcd(packet[8], true);
                _sport.InningOnes = Bcd(packet[8], false);

                _sport.HomeRunTens = Bcd(packet[6], true);
                _sport.HomeRunOnes = Bcd(packet[6], false);
                _sport.GuestRunTens = Bcd(packet[7], true);
                _sport.GuestRunOnes = Bcd(packet[7], false);

                // temp1 and temp2 are the two Bcd digits of byte 10: temp1 chooses the half-inning
                // and temp2 the error flag.
                var temp1 = Bcd(packet[10], false);
                var temp2 = Bcd(packet[10], true);
                _sport.TopBottomInning = ' ';
                _sport.TopOfInning = ' ';
                _sport.BottomOfInning = ' ';
                // Top of the inning reads the pitch count from byte 13 and bottom from byte 12,
                // prefixed with '0', so digits '4' and '7' give "047". Any other temp1 leaves the
                // three inning markers blank and PitchCount unchanged.
                if (temp1 == '4' || temp1 == '0')
                {
                    // Top of Inning
                    _sport.TopBottomInning = 'T';
                    _sport.TopOfInning = '.';
                    _sport.BottomOfInning = ' ';
                    _sport.PitchCount = $"0{Bcd(packet[13], true)}{Bcd(packet[13], false)}";
                }
                else if (temp1 == '8')
                {
                    // Bottom of Inning
                    _sport.TopBottomInning = 'B';
                    _sport.TopOfInning = ' ';
                    _sport.BottomOfInning = '.';
                    _sport.PitchCount = $"0{Bcd(packet[12], true)}{Bcd(packet[12], false)}";
                    
                }
                // Digits other than '4' to '7' leave ErrorFlag at its previous value.
                switch (temp2)
                {
                    case '4':
                        _sport.ErrorFlag = ' ';
                        break;

                    case '6':       // H-E Flag = 6 is an impossible condition, but was included for posterity.
                        _sport.ErrorFlag = 'H';
                        break;

                    case '5':       // E-H Flag = 5 is an impossible condition, but was included for posterity.
                    case '7':       // Posterity pure and simple... it's corner case.        
                        _sport.ErrorFlag = 'E';
                        break;

                    default:
                        break;
                }
            }

            return _sport;
        }
    }
}
