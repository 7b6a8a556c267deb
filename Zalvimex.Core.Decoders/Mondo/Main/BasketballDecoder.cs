/*
 * Decodes Mondo basketball packets by scanning for single marker bytes and reading the ASCII
 * characters at fixed offsets after each marker into one Basketball object, which every call
 * updates and returns. The constructor registers one setter per marker. Decode finds each marker's
 * position and runs its setter. A field changes only when its marker is found, so values from
 * earlier packets persist. The score setters also check the marker table to tell how many digits a
 * score has.
 */
namespace Zalvimex.Core.Decoders.Mondo.Main
{
    using System;
    using System.Collections.Generic;
    using Contracts;
    using Entities;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    /// The Mondo basketball decoder class.
    /// </summary>
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Data point in the basketball sport object
        /// </summary>
        private readonly Basketball _sport;

        /// <summary>
        /// Maps a marker byte to its setter; each setter gets the marker's index and the whole
        /// packet. No key lies in the ASCII digit range 0x30–0x39, so a digit byte never matches a
        /// marker.
        /// </summary>
        private readonly Dictionary<byte, Action<int, byte[]>> _SetUpFunctions = new Dictionary<byte, Action<int, byte[]>>();

        public BasketballDecoder()
        {
            // This one instance is kept for the decoder's lifetime, so fields missing from a
            // packet keep their previous values.
            _sport = new Basketball();
            _SetUpFunctions.Add(0x11, SetClock);
            _SetUpFunctions.Add(0x12, SetClockLastMinute);
            _SetUpFunctions.Add(0x13, SetShotClock);
            _SetUpFunctions.Add(0x15, SetPeriod);
            _SetUpFunctions.Add(0x17, SetHomeScore);
            _SetUpFunctions.Add(0x1F, SetGuestScore);
            _SetUpFunctions.Add(0x0E, SetHomeFaults);
            _SetUpFunctions.Add(0x0F, SetGuestFaults);
        }

        /// <inheritdoc />
        /// <summary>
        /// Main method to break up and decode the sub packets in the entire packet.
        /// </summary>
        /// <param name="packet">Packet to be decoded.</param>
        /// <returns>Decoded packet</returns>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // SetClock and SetClockLastMinute write the same clock fields, so if both markers
            // occur, the one enumerated later decides the clock.
            foreach (var iByte in _SetUpFunctions.Keys)
            {
                int iIndex = Util.Find(packet, iByte);

                // Only positive indexes are decoded, so a marker in the very first byte is
                // skipped.
                if (iIndex > 0)
                {
                    Action<int, byte[]> action;

                    // The key comes from the table itself, so this lookup succeeds.
                    if (_SetUpFunctions.TryGetValue(iByte, out action))
                    {
                        action(iIndex, packet);
                    }
                }
            }

            return _sport;
        }

        /// <summary>
        /// Minutes come from offsets 1–2 and seconds from 4–5; offset 3 is not read. With the
        /// marker at 10, bytes 11, 12, 14 and 15 give mm and ss. Tenths are fixed at '0' and the
        /// mode is ':'.
        /// </summary>
        private void SetClock(int initialIndex, byte[] packet)
        {
            _sport.ClockMinutesTens = AsciiDigitOrBlank(packet[initialIndex + 1]);
            _sport.ClockMinutesOnes = AsciiDigitOrBlank(packet[initialIndex + 2]);
            _sport.ClockSecondTens = AsciiDigitOrBlank(packet[initialIndex + 4]);
            _sport.ClockSecondOnes = AsciiDigitOrBlank(packet[initialIndex + 5]);
            _sport.ClockTenthsSecond = '0';
            _sport.ClockMode = ':';
        }

        /// <summary>
        /// Minutes are forced to '0', seconds come from offsets 4–5 and tenths from offset 7, with
        /// '.' as the mode.
        /// </summary>
        private void SetClockLastMinute(int initialIndex, byte[] packet)
        {
            _sport.ClockMinutesTens = '0';
            _sport.ClockMinutesOnes = '0';
            _sport.ClockSecondTens = AsciiDigitOrBlank(packet[initialIndex + 4]);
            _sport.ClockSecondOnes = AsciiDigitOrBlank(packet[initialIndex + 5]);
            _sport.ClockTenthsSecond = AsciiDigitOrBlank(packet[initialIndex + 7]);
            _sport.ClockMode = '.';
        }

        private void SetShotClock(int initialIndex, byte[] packet)
        {
            _sport.ShotClockSecondTens = AsciiDigitOrBlank(packet[initialIndex + 1]);
            _sport.ShotClockSecondOnes = AsciiDigitOrBlank(packet[initialIndex + 2]);
        }

        private void SetPeriod(int initialIndex, byte[] packet)
        {
            _sport.Period = AsciiDigitOrBlank(packet[initialIndex + 1]);
        }

        /// <summary>
        /// The score is one to three digits wide, and the position of the next marker gives the
        /// width. A marker at offset 3 means two digits at 1–2. A marker at offset 2 means one
        /// digit at 1. Otherwise there are three digits at 1–3, with hundreds passed through
        /// BlankZero. With the marker at 5 and packet[8] = 0x1F, tens come from 6 and ones from 7.
        /// </summary>
        private void SetHomeScore(int initialIndex, byte[] packet)
        {
            if (_SetUpFunctions.ContainsKey(packet[initialIndex + 3]))
            {
                _sport.HomeScoreHundreds = ' ';
                _sport.HomeScoreTens = AsciiDigitOrBlank(packet[initialIndex + 1]);
                _sport.HomeScoreOnes = AsciiDigitOrBlank(packet[initialIndex + 2]);
            }
            else if (_SetUpFunctions.ContainsKey(packet[initialIndex + 2]))
            {
                _sport.HomeScoreHundreds = ' ';
                _sport.HomeScoreTens = ' ';
                _sport.HomeScoreOnes = AsciiDigitOrBlank(packet[initialIndex + 1]);
            }
            else
            {
                _sport.HomeScoreHundreds = BlankZero(AsciiDigitOrBlank(packet[initialIndex + 1]), ' ');
                _sport.HomeScoreTens = AsciiDigitOrBlank(packet[initialIndex + 2]);
                _sport.HomeScoreOnes = AsciiDigitOrBlank(packet[initialIndex + 3]);
            }
        }

        /// <summary>
        /// Uses the same layout and width rules as SetHomeScore, applied to the guest fields.
        /// </summary>
        internal void SetGuestScore(int initialIndex, byte[] packet)
        {

            if (_SetUpFunctions.ContainsKey(packet[initialIndex + 3]))
            {
                _sport.GuestScoreHundreds = ' ';
                _sport.GuestScoreTens = AsciiDigitOrBlank(packet[initialIndex + 1]);
                _sport.GuestScoreOnes = AsciiDigitOrBlank(packet[initialIndex + 2]);
            }
            else if (_SetUpFunctions.ContainsKey(packet[initialIndex + 2]))
            {
                _sport.GuestScoreHundreds = ' ';
                _sport.GuestScoreTens = ' ';
                _sport.GuestScoreOnes = AsciiDigitOrBlank(packet[initialIndex + 1]);
            }
            else
            {
                _sport.GuestScoreHundreds = BlankZero(AsciiDigitOrBlank(packet[initialIndex + 1]), ' ');
                _sport.GuestScoreTens = AsciiDigitOrBlank(packet[initialIndex + 2]);
                _sport.GuestScoreOnes = AsciiDigitOrBlank(packet[initialIndex + 3]);
            }
        }

        /// <summary>
        /// Tens come from offset 1 and are passed through BlankZero with ' '; ones come from offset
        /// 2.
        /// </summary>
        private void SetHomeFaults(int initialIndex, byte[] packet)
        {
            _sport.HomeFoulTens = BlankZero(AsciiDigitOrBlank(packet[initialIndex + 1]), ' ');
            _sport.HomeFoulOnes = AsciiDigitOrBlank(packet[initialIndex + 2]);
        }

        private void SetGuestFaults(int initialIndex, byte[] packet)
        {
            _sport.GuestFoulTens = BlankZero(AsciiDigitOrBlank(packet[initialIndex + 1]), ' ');
            _sport.GuestFoulOnes = AsciiDigitOrBlank(packet[initialIndex + 2]);
        }
    }



}
