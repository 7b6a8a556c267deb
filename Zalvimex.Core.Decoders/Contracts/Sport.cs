/*
 * Sport is the base for decoded scoreboard records: each one holds clock digits, statuses and
 * header values, and its ParseToSbData override lays them into a 150-character buffer at fixed
 * positions. The constructor fills the buffer and every writable char property with spaces, which
 * the status fallbacks and clock builders treat as blank. Subclasses call SetSbData for the shared
 * header, may call SetClock, then write their own fields through the three insert helpers, and
 * return the buffer itself rather than a copy. EmulateClockStatuses runs the internal statuses
 * through StartStopSignalEmulator to fill the emulated ones, which are used when the internal
 * value is blank.
 */
using Newtonsoft.Json;
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Linq;
using System.Reflection;
using Zalvimex.Core.Decoders.Contracts.ClockStatusEmulator;


namespace Zalvimex.Core.Decoders.Contracts
{
    public abstract class Sport
    {
        /// <summary>
        /// Caches the event id text. It is filled from EventId on the first SetSbData call and is
        /// not refreshed afterwards.
        /// </summary>
        private string _eventIdString;
        /// <summary>
        /// Output record of 150 chars (indexes 0-149). It is reused across ParseToSbData calls, so
        /// a position a subclass does not write keeps its earlier content.
        /// </summary>
        protected char[] _sbdata;

        protected Sport()
        {
            _sbdata = new char[150];
            for (var index = 0; index < _sbdata.Length; index++)
            {
                _sbdata[index] = ' ';
            }
            
            //Init all char props to spaces
            var charProperties = GetType().GetProperties().Where(x => x.PropertyType == typeof(char) && x.CanWrite).ToList();
            // GetType() is the runtime subclass, so subclass char properties are blanked too. An
            // unset char is '\0', and ClockStatus and PlayClockStatus only fall back to the
            // emulated value when the internal one is ' '.
            foreach (var charProperty in charProperties)
            {
                charProperty.SetValue(this, ' ');
            }

            DecodedLocationTypeId = DecodeLocationType.Unknown;
            _clockStatusEmulator = new StartStopSignalEmulator();
        }

        public abstract char[] ParseToSbData();
        public DecodeLocationType DecodedLocationTypeId { get; set; }
        
        public string DecodedLocationType => 
            DecodeLocationTypes.ToDecodeLocationString(DecodedLocationTypeId);

        public char ClockMinutesTens { get; set; }
        public char ClockMinutesOnes { get; set; }
        public char ClockSecondTens { get; set; }
        public char ClockSecondOnes { get; set; }
        public char ClockTenthsSecond { get; set; }
        public int VendorSportId { get; set; }
        public char ClockMode { get; set; }
        protected StartStopSignalEmulator _clockStatusEmulator;

        /// <summary>
        /// ClockMode ':' or ' ' gives minutes and seconds; any other mode gives seconds and tenths,
        /// matching the layout SetClock writes.
        /// </summary>
        public virtual string Clock
        {
            get
            {
                if (ClockMode == ':' || ClockMode == ' ')
                {
                    return BuildNormalClock(ClockMinutesTens, ClockMinutesOnes, ClockSecondTens, ClockSecondOnes);
                }

                return BuildTenthOfSecondClock(ClockSecondTens, ClockSecondOnes, ClockTenthsSecond);
            }
        }

        /// <summary>
        /// Always shows minutes, seconds and tenths: '1','2','3','4','5' gives "12:34.5".
        /// </summary>
        public virtual string FullClock => BuildFullClock(ClockMinutesTens, ClockMinutesOnes, 
            ClockSecondTens, ClockSecondOnes, ClockTenthsSecond);


        public abstract Sport SwapTeamInformation();

        public EventType EventId { get; set; }
        public char InboundChannelNumber { get; set; }

        /// <summary>
        /// Only ClockStatus, which merges the internal and emulated values, is serialized; the raw
        /// pair stays out of JSON.
        /// </summary>
        [JsonIgnore]
        public char InternalClockStatus { get; set; }
        [JsonIgnore]
        public char EmulatedClockStatus { get; set; }
        public char ClockStatus => InternalClockStatus != ' ' ? InternalClockStatus : EmulatedClockStatus;

        [JsonIgnore]
        public char PlayClockStatusInternal { get; set; }
        [JsonIgnore]
        public char EmulatedPlayClockStatus { get; set; }
        public char PlayClockStatus => PlayClockStatusInternal != ' ' ? 
            PlayClockStatusInternal : EmulatedPlayClockStatus;

        public string BotNumberHex { get; set; }
        public string TimeStamp { get; set; }
        
        public string GuestTeamName { get; set; }
        public string HomeTeamName { get; set; }
        public virtual double WeightedCoverage => 0.0;

        protected virtual int GetPlayClock() => 0;

        /// <summary>
        /// Each call passes the previous emulated value back in, so results depend on earlier
        /// calls. Run it after the current internal statuses are set so that SetClock reads current
        /// values.
        /// </summary>
        public void EmulateClockStatuses()
        {
            EmulatedClockStatus = _clockStatusEmulator.EmulateMainClock(
                InternalClockStatus,EmulatedClockStatus, this);

            EmulatedPlayClockStatus = _clockStatusEmulator.EmulatePlayClock(
                PlayClockStatusInternal, EmulatedPlayClockStatus, GetPlayClock());
        }

        /// <summary>
        /// Writes the header every record shares: event id in 0-1, channel at 131, BotNumberHex in
        /// 132-137 and TimeStamp in 138-149, all left-aligned.
        /// </summary>
        protected virtual void SetSbData()
        {
            if (string.IsNullOrEmpty(_eventIdString))
            {
                _eventIdString = Util.GetEnumDescription(EventId);
            }

            InsertData(_eventIdString, 0, 1);
            InsertCharData(InboundChannelNumber, 131);
            InsertData(BotNumberHex, 132, 137);
            InsertData(TimeStamp, 138, 149);
        }

        /// <summary>
        /// Minutes mode writes MMSS into 2-5; otherwise SSt goes into 2-4 and 5 is blanked. Status,
        /// mode and play status go to 116, 117 and 118.
        /// </summary>
        protected void SetClock()
        {
            if (ClockMode == ':' || ClockMode == ' ')
            {
                InsertCharData(ClockMinutesTens, 2);
                InsertCharData(ClockMinutesOnes, 3);
                InsertCharData(ClockSecondTens, 4);
                InsertCharData(ClockSecondOnes, 5);
            }
            else
            {
                InsertCharData(ClockSecondTens, 2);
                InsertCharData(ClockSecondOnes, 3);
                InsertCharData(ClockTenthsSecond, 4);
                InsertCharData(' ', 5);
            }

            InsertCharData(ClockStatus, 116);
            InsertCharData(ClockMode, 117);
            InsertCharData(PlayClockStatus, 118);
        }

        protected void InsertCharData(char prop, int charIndex)
        {
            // Control characters, including the '\0' of an unset char, become spaces.
            _sbdata[charIndex] = char.IsControl(prop) ? ' ' : prop;
        }
        
        /// <summary>
        /// Right-aligns prop in [startChar, endChar], both inclusive, keeping its last characters:
        /// "7" into 8-9 gives " 7", and "12345" gives "45". Null or empty fills spaces.
        /// </summary>
        protected void InsertDataFromEndToStart(string prop, int startChar, int endChar)
        {
            var index = string.IsNullOrEmpty(prop) ? -1 : prop.Length - 1;

            for (var characterIndex = endChar; characterIndex >= startChar; characterIndex--)
            {
                if (index < 0)
                {
                    _sbdata[characterIndex] = ' ';
                }
                else
                {
                    _sbdata[characterIndex] = prop[index];
                }

                index--;
            }
        }
        
        /// <summary>
        /// Left-aligns prop in [startChar, endChar], both inclusive, padding on the right and
        /// cutting off the overflow; null or empty fills spaces.
        /// </summary>
        protected void InsertData(string prop, int startChar, int endChar)
        {
            var index = 0;
            for (var characterIndex = startChar; characterIndex <= endChar; characterIndex++)
            {
                if (string.IsNullOrEmpty(prop) || index >= prop.Length)
                {
                    _sbdata[characterIndex] = ' ';
                }
                else
                {
                    _sbdata[characterIndex] = prop[index];
                }
                index++;
            }
        }

        /// <summary>
        /// A leading zero or space in tens of minutes is blanked, other blanks become '0', and Trim
        /// drops the leading space: '0','5','3',' ' gives "5:30".
        /// </summary>
        protected string BuildNormalClock(char tensMinutes, char onesMinutes, char tensSeconds, char onesSeconds) =>
            string.Format("{0}{1}:{2}{3}",
                    tensMinutes == ' ' || tensMinutes == '0' ? ' ' : tensMinutes,
                    onesMinutes == ' ' ? '0' : onesMinutes,
                    tensSeconds == ' ' ? '0' : tensSeconds,
                    onesSeconds == ' ' ? '0' : onesSeconds)
                .Trim();

        /// <summary>
        /// Drops a blank tens digit and zero-fills the rest: ' ','7','3' gives "7.3".
        /// </summary>
        protected string BuildTenthOfSecondClock(char tensSeconds, char onesSeconds, char tenthsOfSecond) => $"{(string.IsNullOrWhiteSpace(tensSeconds.ToString()) ? "" : tensSeconds.ToString())}" +
                                                                                                             $"{(string.IsNullOrWhiteSpace(onesSeconds.ToString()) ? "0" : onesSeconds.ToString())}" +
                                                                                                             $".{(string.IsNullOrWhiteSpace(tenthsOfSecond.ToString()) ? "0" : tenthsOfSecond.ToString())}";

        protected string BuildFullClock(char tensMinutes, char onesMinutes, char tensSeconds, char onesSeconds, char tenthsOfSecond) => 
            $"{(string.IsNullOrWhiteSpace(tensMinutes.ToString()) ? "" : tensMinutes.ToString())}" +
            $"{(string.IsNullOrWhiteSpace(onesMinutes.ToString()) ? "0" : onesMinutes.ToString())}" +
            $":{(string.IsNullOrWhiteSpace(tensSeconds.ToString()) ? "0" : tensSeconds.ToString())}" +
            $"{(string.IsNullOrWhiteSpace(onesSeconds.ToString()) ? "0" : onesSeconds.ToString())}" +
            $".{(string.IsNullOrWhiteSpace(tenthsOfSecond.ToString()) ? "0" : tenthsOfSecond.ToString())}";

        /// <summary>
        /// Scales a parsed whole number by ten: "12" gives 120. Null or non-numeric text gives 0.
        /// </summary>
        protected int GetRunningPlayClock(string data)
        {
            var parsed = int.TryParse(data, out var number);
            return parsed ? number * 10 : 0;
        }
    }
}
