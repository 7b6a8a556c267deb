/*
 * Applies one Electromech message to a persistent Soccer snapshot and keeps the game clock in the
 * base class's Clock array. In that array, index 0 holds the mode, 1–2 and 3–4 hold two digit
 * pairs, and 5 holds a single digit. Every write to Clock is followed by Correlate. Period and
 * both scores are written to SportType directly.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Electromech.Main
{
    public class LxSoccerDecoder : ElectromechDecoderBase<Soccer>, IDecoder
    {
        public LxSoccerDecoder()
        {
        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Soccer;

            var addressByte = GetAddressByte(packet);
            var byteToDecode = GetValueToDecode(packet);
            switch (addressByte)
            {
                case 20:
                    // Address 20's meaning follows the mode last set by address 21; if Clock[0]
                    // holds neither ':' nor '.', nothing is written.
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
                case 21:
                    // A blank low digit selects '.', and any other digit selects ':'. In ':' mode
                    // the value fills positions 3–4 and position 5 becomes '0'; in '.' mode only
                    // its high digit goes to position 5.
                    if (Bcd(byteToDecode, 0) != ' ')
                    {
                        Clock[0] = ':';
                    }
                    else
                    {
                        Clock[0] = '.';
                    }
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
                case 31:
                    SportType.Period = Digit(byteToDecode);
                    break;
                case 25:
                    // Here the home score uses address 25 and the guest score 24, the reverse of
                    // the hockey and lacrosse decoder.
                    SportType.HomeScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.HomeScoreOnes = Bcd(byteToDecode, 0);
                    break;
                case 24:
                    SportType.GuestScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.GuestScoreOnes = Bcd(byteToDecode, 0);
                    break;
                // Addresses 22 and 23 are matched but change nothing.
                case 22:
                    break;
                case 23:
                    break;
            }
            return SportType;
        }
    }
}
