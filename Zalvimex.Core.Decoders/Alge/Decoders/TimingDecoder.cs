/*
 * Decodes one lane-timing packet into the matching lane of a single Timer object kept for the
 * decoder's life. The first byte picks the lane, with 65 to 72 selecting lanes 1 to 8. Byte 4
 * gives the clock status, bytes 1 to 3 the lane id and bytes 12 to 20 the nine-character clock.
 * The id and clock characters are converted with Ascii. Other lanes keep their last values, and an
 * unknown first byte changes nothing except EventId.
 */
using StandardPropertyTypes=Zalvimex.Core.Decoders.Contracts.Timer;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Alge.Decoders
{
    internal class TimingDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once with SbdataParseType.Lanes and returned on every call, so it accumulates
        /// all eight lanes over successive packets.
        /// </summary>
        private readonly StandardPropertyTypes _sport;
        /// <summary>
        /// Stamped onto the result on each call.
        /// </summary>
        private readonly EventType _eventType;

        public TimingDecoder(EventType eventType)
        {
            _sport = new StandardPropertyTypes(SbdataParseType.Lanes);
            _eventType = eventType;

        }

        // packets enter here for individual sport decoders.
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = _eventType;

            // Determine packet lane.
            int pType = packet[0];
            // A value outside 65 to 72 matches no case, and nothing in the lane fields is written.
            switch (pType)
            {
                case 65:
                    #region case:AgileLane1
                    _sport.Lane1ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane1Id = GetId(packet);
                    _sport.Lane1Clock = GetClock(packet);
                    break;
                #endregion  

                case 66:
                    #region case:AgileLane2
                    _sport.Lane2ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane2Id = GetId(packet);
                    _sport.Lane2Clock = GetClock(packet);
                    break;
                #endregion  

                case 67:
                    #region case:AgileLane3
                    _sport.Lane3ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane3Id = GetId(packet);
                    _sport.Lane3Clock = GetClock(packet);
                    break;
                #endregion  

                case 68:
                    #region case:AgileLane4
                    _sport.Lane4ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane4Id = GetId(packet);
                    _sport.Lane4Clock = GetClock(packet);
                    break;
                #endregion  

                case 69:
                    #region case:AgileLane5
                    _sport.Lane5ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane5Id = GetId(packet);
                    _sport.Lane5Clock = GetClock(packet);
                    break;
                #endregion  

                case 70:
                    #region case:AgileLane6
                    _sport.Lane6ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane6Id = GetId(packet);
                    _sport.Lane6Clock = GetClock(packet);
                    break;
                #endregion  

                case 71:
                    #region case:AgileLane7
                    _sport.Lane7ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane7Id = GetId(packet);
                    _sport.Lane7Clock = GetClock(packet);
                    break;
                #endregion  

                case 72:
                    #region case:AgileLane8
                    _sport.Lane8ClockStatus = GetClockStatus(packet[4]);
                    _sport.Lane8Id = GetId(packet);
                    _sport.Lane8Clock = GetClock(packet);
                    break;
                    #endregion  
            }

            return _sport;
        }

        #region AgileLane
        /// <summary>
        /// Reads fixed indices 12 to 20 in order, so the packet needs at least 21 bytes or
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        private string GetClock(byte[] packet)
        {
            var d1 = Ascii(packet[12]);
            var d2 = Ascii(packet[13]);
            var d3 = Ascii(packet[14]);
            var d4 = Ascii(packet[15]);
            var d5 = Ascii(packet[16]);
            var d6 = Ascii(packet[17]);
            var d7 = Ascii(packet[18]);
            var d8 = Ascii(packet[19]);
            var d9 = Ascii(packet[20]);
            var clock = $"{d1}{d2}{d3}{d4}{d5}{d6}{d7}{d8}{d9}";
            return clock;
        }
        /// <summary>
        /// Three bytes at indices 1 to 3, immediately after the lane byte.
        /// </summary>
        private string GetId(byte[] packet)
        {
            var d1 = Ascii(packet[1]);
            var d2 = Ascii(packet[2]);
            var d3 = Ascii(packet[3]);
            var id = $"{d1}{d2}{d3}";
            return id;
        }
        /// <summary>
        /// 32 (space) maps to 'S', 46 ('.') maps to 'R', 67 ('C') maps to 'F', and any other value
        /// also maps to 'S'.
        /// </summary>
        private char GetClockStatus(byte status)
        {
            var c = status == 32 ? 'S' : status == 46 ? 'R' : status == 67 ? 'F' : 'S';
            return c;
        }
        #endregion
    }
}
