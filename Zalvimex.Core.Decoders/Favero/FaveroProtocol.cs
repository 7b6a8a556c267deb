/*
 * Registers the Favero basketball decoder and frames its stream into fixed-length packets.
 * FramePackage finds a start byte with Util.FindGT against 0x80 and takes 14 bytes if that byte is
 * in _specialBytes, 12 otherwise. Each packet goes through Decode, InsertSportTeamNames and
 * BotDecodedSubject. Everything up to the packet's end is then dropped and the search repeats,
 * with leftover bytes kept for the next call.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Favero.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Favero
{
    internal static class FaveroMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                { VendorSport.Favero_Basketball ,() => new FaveroProtocol(new BasketballDecoder()) }
            };
    }
}

namespace Zalvimex.Core.Decoders.Favero.Main
{
    public class FaveroProtocol : ProtocolCommonDecoder
    {
        private const int PacketSize = 12;
        private const int SpecialPacketSize = 14;

        /// <summary>
        /// Start bytes that mark a 14-byte packet; any other start byte means 12 bytes. Contains
        /// scans the list linearly.
        /// </summary>
        private readonly List<byte> _specialBytes = new List<byte>
        {
            0x92,
            0x93, 
            0x96,
            0xa0,
            0xa1,
            0xa2,
            0xa3,
            0xa4,
            0xa5,
            0xa6,
            0xa7,
            0xa8,
            0xa9,
            0xaa,
            0xab,
            0xac,
            0xad,
            0xae,
            0xb0,
            0xb1,
            0xb2,
            0xb3,
            0xb4,
            0xb5,
            0xb6,
            0xb7,
            0xb8,
            0xb9,
            0xba,
            0xbb,
            0xbc,
            0xbd,
            0xbe
        };

        public FaveroProtocol(IDecoder decoder) : base(decoder)
        {
        }

        /// <summary>
        /// Scan array and create packages
        /// </summary>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // Find the begin of a packet - scan for 0x80
                int iFirst = Util.FindGT(bot.Buffer, 0x80);

                // The size depends on the start byte, so it is worked out here and again after
                // every cut, because the next packet may start with a different byte.
                int packetSize = iFirst >= 0 && _specialBytes.Contains(bot.Buffer[iFirst]) ? SpecialPacketSize : PacketSize;

                // No check is made on packet contents, so every packet taken is marked valid. The
                // loop ends when no start byte is found or the buffer holds fewer bytes than the
                // size, and those bytes stay buffered.
                while (iFirst >= 0 && bot.Buffer.Length >= packetSize)
                {
                    // Found start of a packet
                    int iLast = iFirst + (packetSize - 1);
                    var rbPacket = new byte[packetSize];
                    Array.Copy(bot.Buffer, iFirst, rbPacket, 0, packetSize);

                    bot.ValidPacket = true;
                    bot = Decode(bot, rbPacket);
                    bot = InsertSportTeamNames(bot, parms);
                    BotDecodedSubject.OnNext(bot);

                    // Bytes before iFirst are discarded along with the packet. With 20 buffered
                    // bytes and a 12-byte packet starting at index 3, iLast is 14 and len is 20 -
                    // 15 = 5.
                    int len = bot.Buffer.Length - (iLast + 1);
                    var buffer = new byte[len];
                    Array.Copy(bot.Buffer, iLast + 1, buffer, 0, len);
                    Array.Resize(ref bot.Buffer, len);
                    Array.Copy(buffer, 0, bot.Buffer, 0, len);

                    iFirst = Util.FindGT(bot.Buffer, 0x80);

                    packetSize = iFirst >= 0 && _specialBytes.Contains(bot.Buffer[iFirst]) ? SpecialPacketSize : PacketSize;
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.favero_protocol" + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, ex));
            }

            return bot;
        }
    }
}
