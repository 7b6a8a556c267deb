/*
 * Applies one Electromech message to a persistent Soccer snapshot, using an address map different
 * from the Lx soccer decoder. Address 2 carries the period and, through the flag byte, the clock
 * mode stored in Clock[0]. Addresses 1 and 0 then fill the Clock array according to that mode,
 * with Correlate called after each change. Scores and shot counts go straight to SportType, with
 * their tens digits passed through BlankZero with a blank.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Electromech.Main
{
    public class SoccerDecoder : ElectromechDecoderBase<Soccer>, IDecoder
    {
        public SoccerDecoder()
        {
        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Soccer;

            var addressByte = GetAddressByte(packet);
            var flagByte = GetFlagByte(packet);
            var byteToDecode = GetValueToDecode(packet);
            switch (addressByte)
            {
                case 1:
                    // Read against the mode from the last address-2 message: ':' puts minutes into
                    // positions 1–2, and '.' puts seconds into 3–4 and sets the minutes to '00'.
                    if (Clock[0] == ':')
                    {
                        Clock[1] = Bcd(byteToDecode, 1);
                        Clock[2] = Bcd(byteToDecode, 0);
                        Correlate();
                    }
                    if (Clock[0] == '.')
                    {
                        Clock[1] = '0';
                        Clock[2] = '0';
                        Clock[3] = Bcd(byteToDecode, 1);
                        Clock[4] = Bcd(byteToDecode, 0);
                        Correlate();
                    }
                    break;
                case 0:
                    // In ':' mode the value is the seconds and position 5 becomes '0'; in '.' mode
                    // only its high digit goes to position 5.
                    if (Clock[0] == ':')
                    {
                        Clock[3] = Bcd(byteToDecode, 1);
                        Clock[4] = Bcd(byteToDecode, 0);
                        Clock[5] = '0';
                        Correlate();
                    }
                    if (Clock[0] == '.')
                    {
                        Clock[5] = Bcd(byteToDecode, 1);
                        Correlate();
                    }
                    break;
                case 2:
                    SportType.Period = Digit(byteToDecode);
                    Clock[0] = flagByte != 0 ? ':' : '.';
                    break;
                case 4:
                    // These seconds fields are written directly on SportType, not through the
                    // Clock array.
                    SportType.ClockSecondTens = Bcd(byteToDecode, 1);
                    SportType.ClockSecondOnes = Bcd(byteToDecode, 0);
                    break;
                case 8:
                    SportType.HomeScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.HomeScoreOnes = Bcd(byteToDecode, 0);
                    break;
                case 9:
                    SportType.GuestScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.GuestScoreOnes = Bcd(byteToDecode, 0);
                    break;
                case 12:
                    SportType.HomeShotTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.HomeShotOnes = Bcd(byteToDecode, 0);
                    break;
                case 13:
                    SportType.GuestShotTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.GuestShotOnes = Bcd(byteToDecode, 0);
                    break;
            }
            return SportType;
        }
    }
}
