/*
 * Decodes a sixteen-byte soccer payload into one Soccer object that every Decode call refills and
 * returns. Clock and score digits go through Digit4000, while the period is chosen from the raw
 * byte at index 8. Corner kicks become two-character strings, and shots, saves and timeouts are
 * filled with blank placeholders.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    internal class SoccerDecoder : DecoderCommon, IDecoder
    {

        #region Constructors

        public SoccerDecoder()
        {
            _sport = new Soccer();
        }

        #endregion

        #region Members

        private readonly Soccer _sport;

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Soccer;

            // Decode the numeric game clock for API
            var secTens = Digit4000(packet[3]); // We need this twice, so load it now
            // A blank at index 3 selects the seconds-and-tenths layout from indices 0 to 2, with
            // minutes '0'. Otherwise indices 0 to 3 are MM:SS with tenths '0', so '1','2','3','4'
            // gives 12:34.
            if (secTens == ' ')
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Digit4000(packet[0]);
                _sport.ClockSecondOnes = Digit4000(packet[1]);
                _sport.ClockTenthsSecond = Digit4000(packet[2]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Digit4000(packet[0]);
                _sport.ClockMinutesOnes = Digit4000(packet[1]);
                _sport.ClockSecondTens = Digit4000(packet[2]);
                _sport.ClockSecondOnes = secTens;
                _sport.ClockTenthsSecond = '0';

            }


            //Score, has to be in base 10..
            _sport.HomeScoreTens = Digit4000(packet[4]);
            _sport.HomeScoreOnes = Digit4000(packet[5]);
            _sport.GuestScoreTens = Digit4000(packet[6]);
            _sport.GuestScoreOnes = Digit4000(packet[7]);

            // Decode Spectrum's Period representation to the older BCI one 
            switch (packet[8])
            {
                // Only these two exact byte values map to a period, and any other byte leaves
                // Period blank.
                case 0xE7:
                    _sport.Period = '2';
                    break;
                case 0xFC:
                    _sport.Period = '1';
                    break;
                default:
                    _sport.Period = _Blank;
                    break;
            }

            _sport.HomeShotTens = _Blank;
            _sport.HomeShotOnes = _Blank;
            _sport.GuestShotTens = _Blank;
            _sport.GuestShotOnes = _Blank;

            // Saves are strings, so they get String.Empty rather than the _Blank character.
            _sport.HomeSaves = String.Empty;
            _sport.GuestSaves = String.Empty;


            // No support for Timeouts
            _sport.HomeTimeouts = _Blank;
            _sport.GuestTimeouts = _Blank;

            // Corner Kick information
            _sport.HomeCornerKicks = String.Format(" {0}", Digit4000(packet[11]));
            // Like the home value read from index 11, the guest count from index 13 is one digit
            // with a leading space, so a digit '3' becomes " 3".
            _sport.GuestCornerKicks = String.Format(" {0}", Digit4000(packet[13]));



            return _sport;
        }
        #endregion
    }

}
