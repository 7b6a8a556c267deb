/*
 * Shared base for PannoneScore sport decoders. It creates the sport object a decoder fills and
 * returns, maps the packet flag byte to the sections a packet carries, and turns single nibbles
 * into display characters.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;


namespace Zalvimex.Core.Decoders.PannoneScore.Main
{
    public class PannoneScoreDecoderBase<T> : DecoderCommon where T : Sport, new()
    {
        /// <summary>
        /// Decoders set this before each section read and index bytes relative to it.
        /// </summary>
        public int PackageOffset { get; set; }
        /// <summary>
        /// Created once per decoder, so its values persist across packets.
        /// </summary>
        protected readonly T SportType;

        #region public PannoneScoreDecoderBase()
        public PannoneScoreDecoderBase()
        {
           SportType = new T();
        }
        #endregion

        #region internal char[] PacketClassification(byte flag)

        /// <summary>
        /// Flags 1 to 10 always start with 'A', then 'B' for odd flags or 'C' for even ones. The
        /// third letter runs D, E, F, G, H, D, E, F, G, I. Any other flag returns three null
        /// characters, and a new array is built on each call.
        /// </summary>
        internal char[] PacketClassification(byte flag)
        {
            var tmp = new char[3];

            switch (flag)
            {
                case 0x01:
                    tmp[0] = 'A';
                    tmp[1] = 'B';
                    tmp[2] = 'D';
                    break;

                case 0x02:
                    tmp[0] = 'A';
                    tmp[1] = 'C';
                    tmp[2] = 'E';
                    break;

                case 0x03:
                    tmp[0] = 'A';
                    tmp[1] = 'B';
                    tmp[2] = 'F';
                    break;

                case 0x04:
                    tmp[0] = 'A';
                    tmp[1] = 'C';
                    tmp[2] = 'G';
                    break;

                case 0x05:
                    tmp[0] = 'A';
                    tmp[1] = 'B';
                    tmp[2] = 'H';
                    break;

                case 0x06:
                    tmp[0] = 'A';
                    tmp[1] = 'C';
                    tmp[2] = 'D';
                    break;

                case 0x07:
                    tmp[0] = 'A';
                    tmp[1] = 'B';
                    tmp[2] = 'E';
                    break;

                case 0x08:
                    tmp[0] = 'A';
                    tmp[1] = 'C';
                    tmp[2] = 'F';
                    break;

                case 0x09:
                    tmp[0] = 'A';
                    tmp[1] = 'B';
                    tmp[2] = 'G';
                    break;

                case 0x0a:
                    tmp[0] = 'A';
                    tmp[1] = 'C';
                    tmp[2] = 'I';
                    break;
            }

            return tmp;
        }
        #endregion

        #region internal char PannoneScoreBcd(byte d, int i)

        /// <summary>
        /// Formats the byte as two uppercase hex digits, taking the high digit for i = 1 or the low
        /// digit for i = 0. Digits 0 to 9 pass through and A to F map to display symbols, so 0x3A
        /// with i = 0 gives '-'. An i outside 0 to 2 indexes past the two digits, and the catch
        /// returns a space.
        /// </summary>
        internal char PannoneScoreBcd(byte d, int i)
        {
            char returnChar;
            try
            {
                var tmp = d.ToString("X2").ToCharArray();

             returnChar= tmp[Math.Abs(i-1)];

                switch (returnChar)
                {
                    case 'A':
                        returnChar = '-';
                        break;
                    case 'B':
                        returnChar = '_';
                        break;
                    case 'C':
                        returnChar = 'E';
                        break;
                    case 'D':
                        returnChar = 'C';
                        break;
                    case 'E':
                        returnChar = '°';
                        break;
                    case 'F':
                        returnChar = ' ';
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.Print("decoder.PannonScoreBcd"+e);
                returnChar = ' ';
            }
            return returnChar;
        }
        #endregion
    }
}
