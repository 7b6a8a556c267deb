/*
 * Turns one scoreboard text image into baseball or softball state by copying characters at fixed
 * offsets into a single BaseballSoftball object that the decoder owns and refills on every call.
 * The event type given at construction is stamped onto the result, so one class serves both
 * sports. Names go through the DecoderCommon helpers. The clock, count, runs, hits, errors, at-bat
 * number and per-inning line are copied as raw characters, and a few inputs are translated into
 * flag letters.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal class BaseballSoftballPublicDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and changed by each Decode, so every call returns the same instance and
        /// overwrites what an earlier caller received.
        /// </summary>
        private readonly BaseballSoftball _sport;
        private readonly EventType _eventType;

        public BaseballSoftballPublicDecoder(EventType eventType)
        {
            _sport = new BaseballSoftball();
            _eventType = eventType;
        }

        public Sport Decode(byte[] packet)
        {
            char[] data = Util.Bytes2Chars(packet);
            _sport.EventId = _eventType;
            SetHomeName(_sport, data, p => p, 47);
            SetVisitorName(_sport, data, p => p, 67);
            // A space at offset 27 gives 'R'; any other character, including a digit, gives 'S'.
            if (data[27] == ' ')
            {
                _sport.InternalClockStatus = 'R';
            }
            else
            {
                _sport.InternalClockStatus = 'S';
            }
            _sport.ClockMode = data[2];
            // Offset 2 holds the separator. With '.', the text reads as seconds and tenths, so
            // "45.7" yields minutes '0','0', seconds '4','5' and tenths '7'. Otherwise it is
            // minutes and seconds, so "12:34" yields '1','2','3','4' with tenths '0'.
            if (_sport.ClockMode == '.')
            {
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = data[0];
                _sport.ClockSecondOnes = data[1];
                _sport.ClockTenthsSecond = data[3];
            }
            else
            {
                _sport.ClockMinutesTens = data[0];
                _sport.ClockMinutesOnes = data[1];
                _sport.ClockSecondTens = data[3];
                _sport.ClockSecondOnes = data[4];
                _sport.ClockTenthsSecond = '0';
            }
            _sport.Balls = data[221];
            _sport.Strikes = data[222];
            _sport.Outs = data[223];
            _sport.InningTens = data[141];
            _sport.InningOnes = data[142];
            _sport.GuestRunTens = data[113];
            _sport.GuestRunOnes = data[114];
            _sport.HomeRunTens = data[109];
            _sport.HomeRunOnes = data[110];
            // Top versus bottom depends only on '>' at offset 201. BottomOfInning below is set
            // from offset 200 on its own, so both indicators can be blank or both dotted at once.
            if (data[201] == '>')
            {
                _sport.TopBottomInning = 'T';
            }
            else
            {
                _sport.TopBottomInning = 'B';
            }
            _sport.GuestHitsTens = data[208];
            _sport.GuestHitsOnes = data[209];
            _sport.HomeHitsTens = data[202];
            _sport.HomeHitsOnes = data[203];
            _sport.GuestErrors = data[211];
            _sport.HomeErrors = data[205];
            _sport.AtBatTens = data[214];
            _sport.AtBatOnes = data[215];
            _sport.ErrorFlag = data[226];
            if (data[201] == '>')
            {
                _sport.TopOfInning = '.';
            }
            else
            {
                _sport.TopOfInning = ' ';
            }
            if (data[200] == '<')
            {
                _sport.BottomOfInning = '.';
            }
            else
            {
                _sport.BottomOfInning = ' ';
            }
            // Each inning takes one character at every second offset. Guest inning n sits at 280 +
            // 2n (inning 1 at 282, inning 10 at 300), and home inning n sits at 256 + 2n (258 to
            // 276).
            _sport.GuestInning1 = data[282];
            _sport.GuestInning2 = data[284];
            _sport.GuestInning3 = data[286];
            _sport.GuestInning4 = data[288];
            _sport.GuestInning5 = data[290];
            _sport.GuestInning6 = data[292];
            _sport.GuestInning7 = data[294];
            _sport.GuestInning8 = data[296];
            _sport.GuestInning9 = data[298];
            _sport.GuestInning10 = data[300];
            _sport.HomeInning1 = data[258];
            _sport.HomeInning2 = data[260];
            _sport.HomeInning3 = data[262];
            _sport.HomeInning4 = data[264];
            _sport.HomeInning5 = data[266];
            _sport.HomeInning6 = data[268];
            _sport.HomeInning7 = data[270];
            _sport.HomeInning8 = data[272];
            _sport.HomeInning9 = data[274];
            _sport.HomeInning10 = data[276];

            return _sport;
        }
    }
}
