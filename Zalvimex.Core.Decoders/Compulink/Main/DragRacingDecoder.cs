/*
 * Decodes one Compulink drag racing text line, already cut at its carriage return by Protocol,
 * into a DragRacing object that lives as long as the decoder. Decode reads a type code and passes
 * the line to MapData. MapData stores one field per line, trimmed by GetValue to that field's
 * width. Fields from earlier lines persist until a category line clears them all. A line with an
 * unknown code changes only EventId and ChannelNumber.
 */
using System;
using System.Linq;
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static System.Threading.Thread;

namespace Zalvimex.Core.Decoders.Compulink.Main
{
    class DragRacingDecoder : DecoderCommon, IDecoder
    {
        private readonly DragRacing _sport;

        public DragRacingDecoder(bool isDetailed)
        {
            _sport = new DragRacing
            {
                IsDetailed = isDetailed
            };
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.DragRacing;
            // Both registrations share this class; the constructor flag alone decides the channel
            // reported.
            _sport.ChannelNumber = _sport.IsDetailed ? '1' : '0';

            var packetText = Encoding.UTF8.GetString(packet);
            // A line shorter than two characters throws here, and the exception reaches
            // FramePackage's catch block.
            var ptyp = packetText.Substring(0, 2);
            // A line starting with 'C' that splits into exactly three comma fields is a category
            // line, for example "C,Pro Stock,03".
            if (packetText.Substring(0, 1) == "C" && packetText.Split(',').Length == 3)
                ptyp = "C";
            // pstr is the value after the two-character code, so "c1123" gives type "c1" and value
            // "123".
            var pstr = packetText.Substring(2);
            MapData(ptyp, packetText, pstr);
            return _sport;
        }

        private void MapData(string ptyp, string ps, string pstr)
        {
            switch (ptyp)
            {
                case "c1":
                    _sport.LeftCarNumber = GetValue(pstr,4);
                    break;
                case "b1":
                    _sport.LeftClass = GetValue(pstr, 6);
                    break;
                case "n1":
                    _sport.LeftDriver = GetValue(pstr, 20);
                    break;
                case "m1":
                    _sport.LeftMember = GetValue(pstr, 6);
                    break;
                case "q1":
                    // Only the first two characters of the value are kept; a value shorter than
                    // two characters makes Substring throw.
                    _sport.LeftQualPos = GetValue(pstr.Substring(0, 2), 2);
                    break;
                case "c2":
                    _sport.RightCarNumber = GetValue(pstr, 4);
                    break;
                case "b2":
                    _sport.RightClass = GetValue(pstr, 6);
                    break;
                case "n2":
                    _sport.RightDriver = GetValue(pstr, 20);
                    break;
                case "m2":
                    _sport.RightMember = GetValue(pstr, 6);
                    break;
                case "q2":
                    _sport.RightQualPos = GetValue(pstr.Substring(0, 2), 2);
                    break;
                case "S5":
                    // Dial-in values skip two characters after the type code and then take five,
                    // so the value "ab12345" yields "12345".
                    _sport.LeftDialIn = GetValue(pstr.Substring(2), 5);
                    break;
                case "S6":
                    _sport.RightDialIn = GetValue(pstr.Substring(2), 5);
                    break;
                case "L0":
                    _sport.LeftReactionTime = GetValue(pstr, 6);
                    break;
                case "R0":
                    _sport.RightReactionTime = GetValue(pstr, 6);
                    break;
                case "L1":
                    _sport.Left60Feet = GetValue(pstr, 6);
                    break;
                case "R1":
                    _sport.Right60Feet = GetValue(pstr, 6);
                    break;
                case "L2":
                    _sport.Left330Feet = GetValue(pstr, 6);
                    break;
                case "R2":
                    _sport.Right330Feet = GetValue(pstr, 6);
                    break;
                case "L3":
                    _sport.Left660Feet = GetValue(pstr, 6);
                    break;
                case "R3":
                    _sport.Right660Feet = GetValue(pstr, 6);
                    break;
                case "L4":
                    _sport.Left660FeetMPH = GetValue(pstr, 6);
                    break;
                case "R4":
                    _sport.Right660FeetMPH = GetValue(pstr, 6);
                    break;
                case "L5":
                    _sport.Left1000Feet = GetValue(pstr, 6);
                    break;
                case "R5":
                    _sport.Right1000Feet = GetValue(pstr, 6);
                    break;
                case "L6":
                    _sport.LeftQuarterMile = GetValue(pstr, 6);
                    break;
                case "R6":
                    _sport.RightQuarterMile = GetValue(pstr, 6);
                    break;
                case "L7":
                    _sport.LeftQuarterMileMPH = GetValue(pstr, 6);
                    break;
                case "R7":
                    _sport.RightQuarterMileMPH = GetValue(pstr, 6);
                    break;
                case "fl":
                    _sport.LeftFirst = GetValue(pstr, 6);
                    break;
                case "fr":
                    _sport.RightFirst = GetValue(pstr, 6);
                    break;
                // A category line reads the full line ps, not pstr. It resets all fields, then
                // stores the category (up to 25 characters) and the round (up to 2).
                case "C":
                    _sport.CleanAllProperties();
                    var arr = ps.Split(',');
                    if (arr.Length >= 2)
                        _sport.CategoryName = GetValue(arr[1], 25);
                    if (arr.Length >= 3)
                        _sport.Round = GetValue(arr[2], 2);
                    // Blocks the calling thread for two seconds, so FramePackage reaches later
                    // lines in the same buffer only after this pause.
                    Sleep(2000);
                    break;
                case "w-":
                    // Win is the first character of the value.
                    _sport.Win = GetValue(pstr.Substring(0, 1), 1).FirstOrDefault();
                    break;
                case "m-":
                    _sport.Mov = GetValue(pstr, 6);
                    break;
            }
        }

        /// <summary>
        /// Retrieves the start of a string, cut to at most a given length
        /// </summary>
        /// <returns>Returns a substring from string with length of 'length' starting from 0</returns>
        private string GetValue(string pstr, int length)
        {
            // A string no longer than the limit comes back unchanged, so "Smith" with a limit of
            // 20 stays "Smith". A longer string is cut, so a 24-character driver name keeps its
            // first 20 characters.
            if (pstr.Length == length || pstr.Length < length)
                return pstr;
            return pstr.Substring(0, length);
        }
    }
}
