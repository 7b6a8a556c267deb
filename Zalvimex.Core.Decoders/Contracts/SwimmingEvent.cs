/*
 * SwimmingEvent writes the shared header and an eight-character clock in 2-9, then its event name
 * and record text, right-aligned, into the 36-character fields 10-45 and 46-81.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class SwimmingEvent : Sport
    {
        public string EventName { get; set; }
        public string EventRecord { get; set; }
        public char ClockHundreths { get; set; }

        /// <summary>
        /// '1','2','3','4','5','6' gives "12:34.56"; a blank ones-of-minutes digit also blanks the
        /// colon.
        /// </summary>
        public override string Clock => $"{ClockMinutesTens}" +
                                               $"{ClockMinutesOnes}" +
                                               $"{(ClockMinutesOnes != ' ' ? ':' : ' ')}" +
                                               $"{ClockSecondTens}" +
                                               $"{ClockSecondOnes}" +
                                               $"{'.'}" +
                                               $"{ClockTenthsSecond}"+
                                               $"{ClockHundreths}";

        public override char[] ParseToSbData()
        {
            SetSbData();
            InsertDataFromEndToStart(Clock, 2, 9);
            InsertDataFromEndToStart(EventName, 10, 45);
            InsertDataFromEndToStart(EventRecord, 46, 81);
            return _sbdata;
        }

        public override Sport SwapTeamInformation()
        {
            return (SwimmingEvent)MemberwiseClone();
        }
    }
}
