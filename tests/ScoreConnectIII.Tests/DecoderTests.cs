/*
 * Unit tests build decoder protocols with ProtocolFactory, feed them hand-made byte frames, and
 * check both the returned Bot and what the protocol publishes. Each test subscribes lists to the
 * protocol's subjects before calling FramePackage, so anything emitted during decoding is
 * captured. ZalvimexFrame builds fixed-width frames by laying text over blanks. A last test runs
 * CreateJSON output back through a JSON parser.
 */
using System.Text;
using Zalvimex.Core.Decoders;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Entities;
using Xunit;

namespace ScoreConnectIII.Tests
{
    public class DecoderTests
    {
        /// <summary>A 150-character ZalviMex sbdata frame: the given characters at their positions, blanks elsewhere.</summary>
        internal static byte[] ZalvimexFrame(params (int at, string text)[] fields)
        {
            // The result is 151 bytes: 150 blanks and a trailing 0x0A. Each field overwrites
            // blanks from its offset, and a field running past position 150 makes CopyTo throw.
            var frame = Enumerable.Repeat((byte)' ', 150).ToArray();
            foreach (var (at, text) in fields)
                Encoding.ASCII.GetBytes(text).CopyTo(frame, at);
            return frame.Append((byte)0x0A).ToArray();
        }

        [Fact]
        public void ZalvimexBasketballFrameIsDecodedAndPublished()
        {
            var protocol = ProtocolFactory.Create(VendorSport.ZalvimexSBData_Basketball);
            var published = new List<Bot>();
            protocol.BotDecodedSubject.Subscribe(published.Add);
            var frame = ZalvimexFrame((0, "03"), (2, "1234"), (10, "105"), (13, " 98"), (29, "2"),
                (31, "LIONS   "), (39, "TIGERS  "), (117, ":"));
            // The two bytes after the frame stand for the start of the next one, and the final
            // assertions expect them left in Buffer.
            var bot = new Bot { Botnum = 255, Buffer = frame.Concat(new byte[] { (byte)'0', (byte)'3' }).ToArray() };

            bot = protocol.FramePackage(bot, new Parms());

            var sport = Assert.IsType<Basketball>(bot.Sport);
            Assert.Equal("12:34", sport.Clock);
            Assert.Equal("105", $"{sport.HomeScoreHundreds}{sport.HomeScoreTens}{sport.HomeScoreOnes}");
            Assert.Equal(" 98", $"{sport.GuestScoreHundreds}{sport.GuestScoreTens}{sport.GuestScoreOnes}");
            Assert.Equal('2', sport.Period);
            Assert.Equal("LIONS", sport.HomeTeamName.Trim());
            Assert.Equal("TIGERS", sport.GuestTeamName.Trim());
            // Botnum 255 is expected back as six hex digits, 0000FF.
            Assert.Equal("0000FF", sport.BotNumberHex);
            Assert.Equal(new[] { (byte)'0', (byte)'3' }, bot.Buffer);
            Assert.Same(bot, Assert.Single(published));
        }

        [Fact]
        public void Daktronics55AAFrameWithWrongChecksumIsDroppedAndCounted()
        {
            var protocol = ProtocolFactory.Create(VendorSport.PIC55AA_Daktronics4000_Basketball);
            var published = new List<Bot>();
            var errors = new List<Error>();
            protocol.BotDecodedSubject.Subscribe(published.Add);
            protocol.OnProtocolPacketError.Subscribe(errors.Add);
            // 55 AA, code 189, length 2, three header bytes, 01, two payload bytes, checksum byte.
            var frame = new byte[] { 0x55, 0xAA, 189, 2, 0, 0, 0, 0x01, 0x12, 0x34, 0x00 };
            // The checksum is one more than the value that would make all bytes sum to zero modulo
            // 256. Here the other bytes sum to 517, and 517 mod 256 is 5, so the byte is 252
            // instead of 251.
            frame[^1] = (byte)(0x100 - frame.Sum(b => b) % 0x100 + 1);
            var bot = new Bot { Buffer = frame };

            bot = protocol.FramePackage(bot, new Parms());

            // The bad frame is expected to count one packet error and empty the buffer. It
            // publishes nothing, not even on OnProtocolPacketError.
            Assert.Equal(1u, bot.PacketErrors);
            Assert.False(bot.ValidPacket);
            Assert.Null(bot.Sport);
            Assert.Empty(bot.Buffer);
            Assert.Empty(published);
            Assert.Empty(errors);
        }

        [Fact]
        public void CreateJsonEscapesQuotesAndBackslashes()
        {
            var json = Zalvimex.Core.Decoders.Utilities.Util.CreateJSON("Open", "team", "A\"B\\C");

            // Parsing the output back shows that the quote and backslash were escaped, since
            // unescaped they would break the JSON string.
            Assert.Equal("A\"B\\C", (string)Newtonsoft.Json.Linq.JObject.Parse(json)["Open"]["team"]);
        }
    }
}
