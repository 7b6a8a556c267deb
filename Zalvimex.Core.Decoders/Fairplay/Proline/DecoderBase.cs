/*
 * Base for the Proline sport decoders. It owns the single SportType result object, created once
 * per decoder, and offers helpers that copy clock digits and 8-byte team names from a packet into
 * it. The two clock overloads read the same indices, 2 to 6, one from raw bytes and one from an
 * already converted char array.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	public class DecoderBase<T> : DecoderCommon where T : Sport, new()
	{
        /// <summary>
        /// Shared result object; every Decode call mutates and returns this same instance.
        /// </summary>
        protected T SportType;

        protected DecoderBase()
        {
	        SportType = new T();
        }

        internal void FairplayProSetBotClock(byte[] packet)
		{
			// Minutes from bytes 2 and 3 of at least 1, or a space in byte 6, select
			// minutes:seconds mode; otherwise seconds and tenths are shown. For example, digits
			// 0,0,4,5,7 give '.' mode showing 45.7, with the minutes forced to 0.
			if (Util.StringToInt(Ascii(packet[2]) + Ascii(packet[3]).ToString()) >= 1 || Ascii(packet[6]) == ' ')
			{
				SportType.ClockMode = ':';
				SportType.ClockMinutesTens = Ascii(packet[2]);
				SportType.ClockMinutesOnes = Ascii(packet[3]);
				SportType.ClockSecondTens = Ascii(packet[4]);
				SportType.ClockSecondOnes = Ascii(packet[5]);
				SportType.ClockTenthsSecond = '0';
			}
			else
			{
				SportType.ClockMode = '.';
				SportType.ClockMinutesTens = '0';
				SportType.ClockMinutesOnes = '0';
				SportType.ClockSecondTens = Ascii(packet[4]);
				SportType.ClockSecondOnes = Ascii(packet[5]);
				SportType.ClockTenthsSecond = Ascii(packet[6]);
			}
		}
		/// <summary>
		/// Uses the same test as the byte overload. However, ':' mode leaves ClockTenthsSecond
		/// untouched and '.' mode leaves the minute digits untouched, so those keep whatever an
		/// earlier packet set.
		/// </summary>
		internal void FairplayProSetBotClock(char[] packetAsChars)
		{
			if (Util.StringToInt(packetAsChars[2] + packetAsChars[3].ToString()) >= 1 || packetAsChars[6] == ' ')
			{
				SportType.ClockMode = ':';
				SportType.ClockMinutesTens = packetAsChars[2];
				SportType.ClockMinutesOnes = packetAsChars[3];
				SportType.ClockSecondTens = packetAsChars[4];
				SportType.ClockSecondOnes = packetAsChars[5];
                return;
			}

            SportType.ClockMode = '.';
            SportType.ClockSecondTens = packetAsChars[4];
            SportType.ClockSecondOnes = packetAsChars[5];
            SportType.ClockTenthsSecond = packetAsChars[6];
		}
		
		internal void SetName(byte[] packet, int offset, bool isHome)
        {
            var packetOfteam = new byte[8];
            // The packet needs at least offset + 8 bytes, otherwise Array.Copy throws.
            System.Array.Copy(packet, offset, packetOfteam, 0, 8);
            var packetAsChars = AsciiArray(packetOfteam);
            
            if (isHome)
	            SportType.HomeTeamName = GetStringValue(packetAsChars, 0, 8);
            else
	            SportType.GuestTeamName = GetStringValue(packetAsChars, 0, 8);
        }
	}
}
