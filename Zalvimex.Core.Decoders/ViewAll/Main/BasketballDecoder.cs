/*
 * Decodes a packet of delimited ASCII fields into one Basketball object that the decoder keeps and
 * returns on every call. Decode walks the bytes, closes a field at each byte valued 59 or 3, and
 * dispatches on the field's ordinal. The fields it reads are the team names, scores, period, clock
 * status, game clock, shot clock and fouls. Any field a packet leaves out or sizes oddly keeps the
 * value an earlier packet set, since the same instance is updated in place.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace Zalvimex.Core.Decoders.ViewAll.Main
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

            // count is the ordinal of the field just closed, and pos is the first byte of the next
            // field. Fields 0 to 2 and any past 12 are skipped, and bytes after the last separator
            // are never read.
            var count = 0;
            var pos = 0;

            for (int i = 0; i < packet.Length; i++)
            {
                if (packet[i] == 59 || packet[i] == 3)
                {
                    // The field excludes the separator itself, so two separators in a row give an
                    // empty list.
                    var list = packet.Skip(pos).Take(i - pos).ToList();
                    pos = i + 1;
                    switch (count)
                    {
                        case 3:
                            SetHomeName(_sport, list.ToArray(), p => Ascii(p), 0);
                            break;
                        case 4:
                            SetVisitorName(_sport, list.ToArray(), p => Ascii(p), 0);
                            break;
                        case 5:
                            SetHomeScore(list);
                            break;
                        case 6:
                            SetGuestScore(list);
                            break;
                        case 7:
                            // A two-byte period keeps only its second byte, so "04" gives '4'.
                            // This case and the clock-status and foul cases read list[0], so they
                            // expect a non-empty field.
                            _sport.Period = (list.Count > 1) ? Ascii(list[1]) : Ascii(list[0]);
                            break;
                        case 8:
                            _sport.InternalClockStatus = Ascii(list[0]);
                            break;
                        case 9:
                            // Byte 2 of the clock field picks the layout. ':' or ' ' means minutes
                            // and seconds, so "05:32" gives minutes 0,5, seconds 3,2 and tenths
                            // '0'. Anything else means seconds and tenths, so "45.7" gives minutes
                            // 0,0, seconds 4,5 and tenths 7. The minute layout needs at least five
                            // bytes and the other needs four.
                            _sport.ClockMode = Ascii(list[2]);
                            if (_sport.ClockMode == ':' || _sport.ClockMode == ' ')
                            {
                                _sport.ClockMinutesTens = Ascii(list[0]);
                                _sport.ClockMinutesOnes = Ascii(list[1]);
                                _sport.ClockSecondTens = Ascii(list[3]);
                                _sport.ClockSecondOnes = Ascii(list[4]);
                                _sport.ClockTenthsSecond = '0';
                            }
                            else
                            {
                                _sport.ClockMinutesTens = '0';
                                _sport.ClockMinutesOnes = '0';
                                _sport.ClockSecondTens = Ascii(list[0]);
                                _sport.ClockSecondOnes = Ascii(list[1]);
                                _sport.ClockTenthsSecond = Ascii(list[3]);
                            }
                            break;
                        case 10:
                            SetShotClock(list);
                            break;
                        case 11:
                            // A one-byte foul count is right-aligned with a blank tens digit, so
                            // "7" gives ' ' and '7'.
                            _sport.HomeFoulTens = (list.Count > 1) ? Ascii(list[0]) : ' ';
                            _sport.HomeFoulOnes = (list.Count > 1) ? Ascii(list[1]) : Ascii(list[0]);
                            break;
                        case 12:
                            _sport.GuestFoulTens = (list.Count > 1) ? Ascii(list[0]) : ' ';
                            _sport.GuestFoulOnes = (list.Count > 1) ? Ascii(list[1]) : Ascii(list[0]);
                            break;
                    }
                    count++;
                }
            }

            return _sport;
        }

        /// <summary>
        /// Right-aligns a score of one to three digits, padding with '0', so "12" gives 0,1,2. An
        /// empty field, or one longer than three bytes, changes nothing.
        /// </summary>
        private void SetHomeScore(List<byte> list)
        {
            if (list.Count == 1)
            {
                _sport.HomeScoreHundreds = '0';
                _sport.HomeScoreTens = '0';
                _sport.HomeScoreOnes = Ascii(list[0]);
            }
            else if (list.Count == 2)
            {
                _sport.HomeScoreHundreds = '0';
                _sport.HomeScoreTens = Ascii(list[0]);
                _sport.HomeScoreOnes = Ascii(list[1]);
            }
            else if (list.Count == 3)
            {
                _sport.HomeScoreHundreds = Ascii(list[0]);
                _sport.HomeScoreTens = Ascii(list[1]);
                _sport.HomeScoreOnes = Ascii(list[2]);
            }
        }

        private void SetGuestScore(List<byte> list)
        {
            if (list.Count == 1)
            {
                _sport.GuestScoreHundreds = '0';
                _sport.GuestScoreTens = '0';
                _sport.GuestScoreOnes = Ascii(list[0]);
            }
            else if (list.Count == 2)
            {
                _sport.GuestScoreHundreds = '0';
                _sport.GuestScoreTens = Ascii(list[0]);
                _sport.GuestScoreOnes = Ascii(list[1]);
            }
            else if (list.Count == 3)
            {
                _sport.GuestScoreHundreds = Ascii(list[0]);
                _sport.GuestScoreTens = Ascii(list[1]);
                _sport.GuestScoreOnes = Ascii(list[2]);
            }
        }

        /// <summary>
        /// An empty field shows '0' and a two-byte field fills both digits. Any other length, three
        /// bytes or more included, uses only its first byte as the ones digit and leaves the tens
        /// blank.
        /// </summary>
        private void SetShotClock(List<byte> list)
        {
            _sport.ShotClockSecondTens = ' ';
            _sport.ShotClockSecondOnes = ' ';
            switch (list.Count)
            {
                case 0:
                    _sport.ShotClockSecondTens = ' ';
                    _sport.ShotClockSecondOnes = '0';
                    break;
                case 2:
                    _sport.ShotClockSecondTens = Ascii(list[0]);
                    _sport.ShotClockSecondOnes = Ascii(list[1]);
                    break;
                default:
                    _sport.ShotClockSecondTens = ' ';
                    _sport.ShotClockSecondOnes = Ascii(list[0]);
                    break;
            }
        }
    }
}
