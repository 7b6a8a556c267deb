using System.Collections;
using System.Reflection;
using System.Text;
using Zalvimex.Core.Decoders;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Entities;
using Xunit;

namespace ScoreConnectIII.Tests
{
    /// <summary>
    /// One row per protocol class, plus rows for single fields that need a check of their own: a
    /// hand-made frame of that vendor goes through ProtocolFactory and FramePackage; the decoded
    /// fields must match, and only Left (the start of a next frame, or nothing) may stay in the
    /// buffer.
    /// </summary>
    public class VendorProtocolTests
    {
        record Row(VendorSport Sport, byte[] Buffer, byte[] Left, Func<dynamic, string> Read, string Expected, int Code);

        static Row R(VendorSport sport, byte[] frame, byte[] left, Func<dynamic, string> read, string expected, int code = 0) =>
            new(sport, frame.Concat(left).ToArray(), left, read, expected, code);

        /// <summary>Bytes of strings (Latin-1), ints and byte arrays, in order.</summary>
        static byte[] B(params object[] parts) => parts.SelectMany(p => p switch
        {
            string s => Encoding.Latin1.GetBytes(s),
            int i => new[] { (byte)i },
            _ => (byte[])p,
        }).ToArray();

        /// <summary>A frame of n fill bytes with parts written at their positions.</summary>
        static byte[] At(int n, int fill, params (int at, object part)[] parts)
        {
            var a = Enumerable.Repeat((byte)fill, n).ToArray();
            foreach (var (at, part) in parts) B(part).CopyTo(a, at);
            return a;
        }

        /// <summary>Writes f(a) at index at (negative counts from the end) and returns a.</summary>
        static byte[] Set(byte[] a, int at, Func<byte[], int> f)
        {
            a[at < 0 ? a.Length + at : at] = (byte)f(a);
            return a;
        }

        static int Sum(byte[] a, int from, int to) => a.Skip(from).Take(to - from).Sum(x => x);
        static int Xor(byte[] a, int from, int to) => a.Skip(from).Take(to - from).Aggregate(0, (x, y) => x ^ y);

        /// <summary>Daktronics and PIC 55 AA frames: the whole frame sums to zero.</summary>
        static byte[] Zero(byte[] a) => Set(a, -1, x => -Sum(x, 0, x.Length - 1));

        /// <summary>A PIC 55 AA frame: code, length, three header bytes, 01, payload, checksum.</summary>
        static byte[] Pic(int code, params object[] payload)
        {
            var p = B(payload);
            return Zero(B(0x55, 0xAA, code, p.Length, 0, 0, 0, 1, p, 0));
        }

        static readonly Func<dynamic, string> Cs = s => $"{s.Clock} {s.HomeScoreTens}{s.HomeScoreOnes}";

        static readonly Dictionary<string, Row> Rows = new()
        {
            // Alge Timing: a 21-byte line ending in CR; byte 0 picks the lane, bytes 12-20 its time.
            ["Alge Timing"] = R(VendorSport.Alge_Timing, B("A001 ", At(7, ' '), "  1:23.45\r"), B("B00"),
                s => s.Lane1Clock, "  1:23.45"),
            // Alge CKN V1: D1, length L, L bytes, additive checksum; type 0x16 is clock and score.
            ["Alge Ckn V1"] = R(VendorSport.AlgeTimingCKN_V1_Basketball,
                Set(B(0xD1, 13, 0x16, 12, 34, 0, 24, 0, 105, 98, 2, 0, 3, 4, 0), -1, a => Sum(a, 0, 14)), B(0xD1, 13),
                s => $"{s.Clock} {s.HomeScoreHundreds}{s.HomeScoreTens}{s.HomeScoreOnes}", "12:34 105"),
            // Alge CKN V2: every data byte doubled; a frame runs up to the next D1 start.
            ["Alge Ckn V2"] = R(VendorSport.AlgeTimingCKN_V2_Basketball,
                Set(B(new byte[] { 0xD1, 13, 0x16, 12, 34, 0, 24, 0, 105, 98, 2, 0, 3, 4 }.SelectMany(x => new[] { x, (byte)0 }).ToArray()),
                    -1, a => Enumerable.Range(0, 14).Sum(i => a[2 * i])), B(0xD1, 0),
                s => $"{s.Clock} {s.Period}", "12:34 2"),
            // AllAmerican Main: FC and 32 bytes, 16-bit sum of bytes 3-29 in bytes 30-31.
            ["AllAmerican Main"] = R(VendorSport.AllAmerican_Basketeball,
                Set(Set(At(32, 0, (0, 0xFC), (4, 0x12), (5, 0x34), (9, 17), (10, 0x87), (12, 0x65)), 30, a => Sum(a, 3, 30)), 31, a => Sum(a, 3, 30) >> 8),
                B(0xFC, 1), Cs, "12:34 87"),
            // AllAmerican 3000: FC and 20 bytes, one digit per byte.
            ["AllAmerican 3000"] = R(VendorSport.AllAmerican3000_Football,
                At(20, 0, (0, 0xFC), (18, 1), (17, 2), (16, 3), (15, 4), (3, 8), (2, 7)), B(0xFC, 0), Cs, "12:34 87"),
            // AllAmerican 9000: FC and 34 bytes, binary values.
            ["AllAmerican 9000"] = R(VendorSport.AllAmerican9000_Baskteball,
                At(34, 0, (0, 0xFC), (4, 12), (5, 34), (15, 87), (17, 2)), B(0xFC), Cs, "12:34 87"),
            // Anatec wired: 13 bytes from 0x0D to 0x0A.
            ["Anatec wired"] = R(VendorSport.Anatec_Baseball, B("\r12321070512\n"), B("\r1"),
                s => $"{s.Balls}{s.Strikes} {s.HomeRunTens}{s.HomeRunOnes}", "32 12"),
            // Anatec wireless: 23 bytes from 0x0D to 0x0A.
            ["Anatec wireless"] = R(VendorSport.Anatec_Wireless_Basketball, B("\r2403042T1256043 08712\n"), B("\r2"), Cs, "12:34 87"),
            // Anatec basketball: its layout reads bytes 1-21, so it takes the 23-byte frame.
            ["Anatec basketball"] = R(VendorSport.Anatec_Basketball, B("\r2403042T1256043 08712\n"), B("\r2"), Cs, "12:34 87"),
            // AtlasServisCZ: B5 65 and the frame up to a CR; the length picks the layout (159 here).
            ["AtlasServisCZ"] = R(VendorSport.AtlasServisCZ_Basketball,
                At(159, 0, (0, 0xB5), (1, 0x65), (3, B(127, 7)), (9, B(6, 91 | 0x80, 79, 102))).Append((byte)13).ToArray(), B(0xB5, 0x65), Cs, "12:34 87"),
            // Baybor: 12 bytes from a byte at or above 0x80; 130 carries the scores and period.
            ["Baybor"] = R(VendorSport.Baybor_Basketball, B(130, "105098 2   "), B(131, "0"),
                s => $"{s.HomeScoreHundreds}{s.HomeScoreTens}{s.HomeScoreOnes} {s.Period}", "105 2"),
            // Bertelle: colon to colon, XOR checksum in the last byte; clock digits come ones first.
            ["Bertelle"] = R(VendorSport.Bertelle_Basketball, Set(B(":", 80, 87, 16, "4401432198050000", 0), -1, a => Xor(a, 0, 20)), B(":P"),
                s => $"{s.Clock} {s.HomeScoreHundreds}{s.HomeScoreTens}{s.HomeScoreOnes}", "12:34 105"),
            // BlueVane: STX, 16 bytes, ETX; the start of the next frame must stay.
            ["BlueVane"] = R(VendorSport.BlueVane_Basketball, B(2, "123445876524332", 0, 3), B(2, "1"), Cs, "12:34 87"),
            // Bit 0x20 of byte 15 is the home hundreds digit, also before a 9.
            ["BlueVane hundreds"] = R(VendorSport.BlueVane_Basketball, B(2, "123445096524332", 0x20, 3), B(2, "1"),
                s => $"{s.HomeScoreHundreds}{s.HomeScoreTens}{s.HomeScoreOnes}", "109"),
            // Bodet: 01, address, 02, payload ending in 03; message 18 is the clock.
            ["Bodet"] = R(VendorSport.Bodet_Basketball, B(1, "0", 2, "x18", 0, " 123435  2", 3), B(1, "0"),
                s => $"{s.Clock} {s.Period}", "12:34 2"),
            // ColoradoTiming (old): 02 'C' 'T' ... 04.
            ["ColoradoTiming"] = R(VendorSport.ColoradoTiming_Waterpolo,
                At(65, ' ', (0, B(2, "CT")), (11, "12:34"), (21, "2"), (26, "65"), (61, "87"), (64, 4)), B(2, "C"), Cs, "12:34 87"),
            // ColoradoTiming V2: 01 ... 04, no header check.
            ["ColoradoTiming V2"] = R(VendorSport.ColoradoTimingV2_Waterpolo,
                At(65, ' ', (0, 1), (11, "12:34"), (26, "65"), (61, "87"), (64, 4)), B(1, "C"), Cs, "12:34 87"),
            // Colosseo: 03 01 pairs start the frames; length in byte 1, XOR|0x80 before the closing 03.
            ["Colosseo"] = R(VendorSport.Colosseo_basketball, Set(B(3, 1, 8, 1, "R2", 0x50, "12:34", 0), -1, a => Xor(a, 1, 12) | 0x80), B(3, 1, "x"),
                s => $"{s.Clock} {s.Period}", "12:34 2"),
            // Compulink: CR-terminated text records; "c1" is the left car number.
            ["Compulink"] = R(VendorSport.Compulink_DragRacing, B("c11234\r"), B("n1Jo"), s => s.LeftCarNumber, "1234"),
            // Daktronics AllSport CG: 01 ... 04, fixed ASCII positions; hockey shots on goal at 15-18.
            ["Daktronics AllSportCG"] = R(VendorSport.DaktronicsAllSportsCG_Hockey,
                B(1, "12:34", At(9, ' '), "0912", At(30, ' '), 4), B(1, "1"),
                s => $"{s.Clock} {s.HomeShotOnGoalTens}{s.HomeShotOnGoalOnes} {s.GuestShotOnGoalTens}{s.GuestShotOnGoalOnes}", "12:34 09 12"),
            // Daktronics V3: 55 AA, type, length L, L+3 bytes; the frame with 55 AA sums to zero.
            ["Daktronics V3"] = R(VendorSport.Daktronics_Basketball,
                Zero(B(0x55, 0xAA, 0x0C, 10, 0, 0, 0, 6, 91, 79, 102, 127, 7, 0, 0, 0, 0)), B(0x55), Cs, "12:34 87"),
            // Daktronics 4000: AA, 16 bytes, AB; seven-segment digits.
            ["Daktronics Model4000"] = R(VendorSport.Daktronics4000_Basketball_Code4,
                At(18, 0xFF, (0, 0xAA), (1, B(121, 36, 48, 25, 0, 120, 2, 18)), (17, 0xAB)), B(0xAA, 121), Cs, "12:34 87"),
            // Daktronics Public: 16 ... 17; bytes 17-19 give the offset in the screen image of the
            // payload between 02 and 04 (football quarter scores: home at 226, visitor at 246).
            ["Daktronics Public"] = R(VendorSport.DaktronicsPublic_Football,
                B(0x16, "        ", 1, "       226", 2, "01020304", At(12, ' '), "05060708", 4, 0x17), B(0x16, "0"),
                s => $"{s.HomeScoreQuarter1} {s.VisitorScoreQuarter4}", "01 08"),
            // ElakEmk: D3 and address '41' up to CR; "TP" is the game clock.
            ["ElakEmk"] = R(VendorSport.ElakEmk_Basketball, B(0xD3, "41TP 12:34\r"), B(0xD3, "4"), s => s.Clock, "12:34"),
            // Electromech: value and address pairs (the address has its high bit set); at most
            // three bytes wait for more.
            ["Electromech"] = R(VendorSport.Electromech_Soccer, B(0x12, 0x81, 0x34, 0x80), B(7, 5), s => s.Clock, "12:34"),
            // Eversan Main: 01 or 02, total length, then a sum of bytes 6 on in byte 2 (frames over 15 bytes).
            ["Eversan Main"] = R(VendorSport.Eversan_Basketball_Code25,
                Set(B(1, 25, 0, 0, 0, 0x0C, "12340 87065", At(8, '0')), 2, a => Sum(a, 6, 25)), B(1, 25), Cs, "12:34 87"),
            // Eversan V2: the vendor code picks the start byte (0x83); XOR of bytes 4 on in byte 2.
            ["Eversan V2"] = R(VendorSport.EversanV2_Hockey_Code131,
                Set(At(50, ' ', (0, 0x83), (1, 50), (6, "1234"), (13, "872 65")), 2, a => Xor(a, 4, 50)), B(0x83, 50), Cs, "12:34 87", 131),
            // Eversan 9364: a frame runs from one code byte 0x81 to the next.
            ["Eversan Model9364"] = R(VendorSport.EversanModel9364_Football, At(24, '0', (0, 0x81), (6, "1234"), (12, "87")), B(0x81, "0"), Cs, "12:34 87"),
            // Eversan 9775/9694: a frame runs from one code byte 0x83 to the next.
            ["Eversan Model9775"] = R(VendorSport.EversanModel9775_Hockey, At(44, '0', (0, 0x83), (7, "1234"), (12, "87")), B(0x83, "0"), Cs, "12:34 87"),
            // Fairplay Main: the vendor code (0x1E) starts a frame of length + 6 bytes with a
            // little-endian sum at its end. Balls/strikes/outs are FairplayABC nibbles A-C (BcdRaw).
            ["Fairplay Main"] = R(VendorSport.Fairplay_Baseball_Code30,
                Set(Set(B(0x1E, 0x81, 0, 10, 0, 0, 0x12, 0x34, 0x3A, 0xBA, 0x44, 0, 0, 0, 0, 0), 14, a => Sum(a, 0, 14)), 15, a => Sum(a, 0, 14) >> 8),
                B(0x1E, 0x81), s => $"{s.Balls}{s.Strikes}{s.Outs} {s.HomeRunTens}{s.HomeRunOnes}", "121 12", 0x1E),
            // Fairplay MP80: the whole buffer is command entries plus a big-endian 16-bit sum.
            ["Fairplay Mp80"] = R(VendorSport.FairplayMP80_Basketball,
                Set(Set(B(0, 0xA4, 0, 0x71, 0, 0x82, 0, 0x93, 0, 0x28, 0, 0x17, 0, 0), -1, a => Sum(a, 0, 12)), -2, a => Sum(a, 0, 12) >> 8),
                B(), Cs, "12:34 87"),
            // Fairplay Proline: STX, type letter, ETX. A guest volleyball packet sets the guest serve.
            ["Fairplay Proline"] = R(VendorSport.FairplayProline_Volleyball, B(2, "VVGUESTS    152131", 3), B(2, "V"),
                s => $"{s.GuestServe}{s.HomeServe} {s.GuestScoreTens}{s.GuestScoreOnes}", "*  15"),
            // FarmTek: seven characters and a CR.
            ["FarmTek"] = R(VendorSport.Farmtek_Timing, B("123.456\r"), B("12"),
                s => $"{s.ClockSecondHundreds}{s.ClockSecondTens}{s.ClockSecondOnes}{s.ClockMode}{s.ClockTenthsSecond}", "123.4"),
            // Favero: 12 bytes from a byte at or above 0x80; 128 is the clock.
            ["Favero"] = R(VendorSport.Favero_Basketball, B(128, " 12:34 @ @ "), B(129, "1"), s => s.Clock, "12:34"),
            // Funtronix: 16 bytes, only the first with its high bit set.
            ["Funtronix"] = R(VendorSport.Funtronix_Autodetect, B(0xC0, 7, 8, 0, 5, 6, 0, 2, 0x11, 2, 3, 4, 0, 0, 0, 0), B(0xC0, 1), Cs, "12:34 87"),
            // HamiltonDigital: a header code (0x54 ASCII) and the line up to LF.
            ["HamiltonDigital"] = R(VendorSport.HamiltonDigital_Hockey, B("T12:34", At(24, '0'), "\n"), B("T1"), s => s.Clock, "12:34"),
            // HarrisTime: ':' to LF, 74 bytes; the checksum digits are computed by the protocol.
            ["HarrisTime"] = R(VendorSport.HarrisTime_Basketball, At(74, ' ', (0, ":4321"), (9, "871234652"), (72, "\r\n")), B(":4"), Cs, "12:34 87"),
            // ICast: 14 ';' fields, ending with the "Game Time" marker.
            ["ICast"] = R(VendorSport.ICast_Basketball, B("12:34;87;65;2;3;3;4;5;0;24;0;0;;Game Time"), B(";;$"), Cs, "12:34 87"),
            // LGR: STX ... ETX; 'i' is the clock.
            ["LGR"] = R(VendorSport.LGR_Basketball, B(2, "i1234 24 S", 3), B(2, "i"),
                s => $"{s.Clock} {s.ShotClockSecondTens}{s.ShotClockSecondOnes}", "12:34 24"),
            // MacFinish: 'D' lines ending in CR.
            ["MacFinish"] = R(VendorSport.MacFinish_Basketball, B("D123424\r"), B("D1"),
                s => $"{s.Clock} {s.ShotClockSecondTens}{s.ShotClockSecondOnes}", "12:34 24"),
            // MajorDisplay: '!' to the next '!'; both frames are decoded, the second sets the runs.
            ["MajorDisplay"] = R(VendorSport.MajorDisplay_Baseball,
                B(At(51, 0, (0, "!"), (45, B(205, 6))), At(51, 0, (0, "!"), (8, B(143, 205)), (45, B(143, 6)))), B("!"),
                s => $"{s.Balls}{s.Strikes} {s.HomeRunTens}{s.HomeRunOnes}", "32 13"),
            // Mondo: STX, a byte up to 6, tagged fields, ETX.
            ["Mondo"] = R(VendorSport.Mondo_Basketball, B(2, 1, 0x11, "12:34", 0x17, "087", 3), B(2, 1), Cs, "12:34 87"),
            // Nautronic Main: FF 71 starts a frame, byte 2 is its length - 4, byte 4 is 0x80,
            // then length-prefixed data points (0x400C clock, 0x4000 home score).
            ["Nautronic Main"] = R(VendorSport.Nautronic_Basketball,
                B(0xFF, 0x71, 14, 0, 0x80, 0, 6, 0x40, 0x0C, 1, 2, 3, 4, 4, 0x40, 0, 8, 7), B(0xFF, 0x71, 0), Cs, "12:34 87"),
            // Nautronic NG08: a start byte (0A) up to a byte at or above 0x80.
            ["Nautronic Ng08"] = R(VendorSport.NautronicNg08_Basketball, B(0x0A, 0x0C, 1, 2, 3, 4, 0x80), B(0x0A, 0x0C), s => s.Clock, "12:34"),
            // NisaSport: FF, 18 bytes, FF; the closing FF opens the next frame.
            ["NisaSport Main"] = R(VendorSport.Nisasport_Basketball,
                B(0xFF, 0x20, 0x80, 1, 0, 5, 1, 0x12, 3, 0x14, 0, 0, 0, 2, 4, 0, 0, 0, 0), B(0xFF, 0x20),
                s => $"{s.Clock} {s.HomeScoreHundreds}{s.HomeScoreTens}{s.HomeScoreOnes}", "12:34 105"),
            // NisaSport TV: 37 bytes starting 01 13 54 and ending 04.
            ["NisaSport Tv"] = R(VendorSport.NisasportTv_Basketball, At(37, ' ', (0, B(1, 0x13, 0x54, "1051234098")), (36, 4)), B(1, 0x13),
                s => $"{s.Clock} {s.HomeScoreHundreds}{s.HomeScoreTens}{s.HomeScoreOnes}", "12:34 105"),
            // OES: STX ... check CR; the check is the 7-bit sum raised above 0x1F.
            ["OES"] = R(VendorSport.OES_Basketball,
                Set(B(2, "t12342876533", "45 ", 0, 0, "24", 0, "\r"), -2, a => Sum(a, 0, 20) % 128 < 32 ? Sum(a, 0, 20) % 128 + 32 : Sum(a, 0, 20) % 128),
                B(2, "t"), Cs, "12:34 87"),
            // OES 9000: 72 bytes; pitch count at 19-21 before the speed at 22-24, home innings 1-3 at 50-52.
            ["OES 9000 pitch count"] = R(VendorSport.OES_Baseball9000,
                Set(At(72, ' ', (0, 2), (1, "t"), (19, "087"), (22, "092"), (50, "123"), (71, "\r")), -2, a => Sum(a, 0, 70) % 128 < 32 ? Sum(a, 0, 70) % 128 + 32 : Sum(a, 0, 70) % 128),
                B(2, "t"), s => $"{s.PitchCount} {s.HomeInning1}{s.HomeInning2}{s.HomeInning3}", "087 123"),
            // PannoneScore: 82 ... 83, XOR of bytes 1 to L-3 before the 83; byte 61 picks basketball.
            ["PannoneScore"] = R(VendorSport.PannoneScore_Autodetect, Set(At(64, 0, (0, B(0x82, 1, 0x12, 0x34, 0x24)), (63, 0x83)), 62, a => Xor(a, 1, 62)),
                B(0x82, 1), s => s.Clock, "12:34"),
            // PIC 55 AA, code 189: Daktronics 4000 payload.
            ["PIC55AA Daktronics4000"] = R(VendorSport.PIC55AA_Daktronics4000_Basketball,
                Pic(189, 121, 36, 48, 25, 0, 120, 2, 18, At(8, 0xFF)), B(0x55), Cs, "12:34 87"),
            // PIC 55 AA, code 183: Nevco payload from the third header byte; hockey minute and second
            // tens are masked with 3 and 7.
            ["PIC55AA Nevco"] = R(VendorSport.PIC55AA_Nevco_Hockey,
                Pic(183, At(32, 0, (11, 7), (13, 8), (15, 1), (17, 2), (19, 3), (21, 4), (25, 2))), B(0x55), Cs, "12:34 87"),
            // Nevco 761 soccer and 827 football: the home score is nibble 0 of bytes 15 and 13.
            ["PIC55AA Nevco soccer 761"] = R(VendorSport.PIC55AA_Nevco_Soccer_Code761,
                Pic(183, At(32, 0, (11, 7), (13, 8), (15, 1), (17, 2), (19, 3), (21, 4))), B(0x55), Cs, "12:34 87"),
            ["PIC55AA Nevco football 827"] = R(VendorSport.PIC55AA_Nevco_Football_Code827,
                Pic(183, At(32, 0, (11, 7), (13, 8), (15, 1), (17, 2), (19, 3), (21, 4))), B(0x55), Cs, "12:34 87"),
            // PIC 55 AA, code 186: Fairplay MP-69 payload.
            ["PIC55AA FairplayMp69"] = R(VendorSport.PIC55AA_FairplayMP69_Basketball_Code0,
                Pic(186, 0, 0, 2, 0x65, 0x87, 0x34, 0x12), B(0x55), Cs, "12:34 87"),
            // PIC 55 AA, code 191: Fairplay MP-70, mode code 01 picks basketball.
            ["PIC55AA FairplayMp70"] = R(VendorSport.PIC55AA_FairplayMP70_AutoDetect,
                Pic(191, 1, 0x81, 0, 0, 0x12, 0x34, 0x87, 0x65, 2, At(8, 0)), B(0x55), Cs, "12:34 87"),
            // Scoretec: 27 bytes before '@'; seven-segment digits, minutes tens last.
            ["Scoretec"] = R(VendorSport.ScoreTec_Basketball, At(28, 0, (19, B(7, 127)), (22, B(102, 79, 91, 6)), (27, "@")), B("12"), Cs, "12:34 87"),
            // Skorled: 02, byte 2 is the length - 4, XOR checksum last; type 'B' is the scoreboard.
            ["Skorled"] = R(VendorSport.Skorled_Basketball, Set(At(40, ' ', (0, 2), (2, 36), (5, "B"), (10, "12:34"), (25, "087")), -1, a => Xor(a, 0, 39)),
                B(2, 0), Cs, "12:34 87"),
            // Spectrum V2: '>' lines ending in LF, comma-separated text.
            ["Spectrum Main"] = R(VendorSport.SpectrumV2_Basketball, B(">12:34,87,65,2\r\n"), B(">1"), Cs, "12:34 87"),
            // Spectrum V2W: 35, 41 or 44 bytes before LF.
            ["Spectrum V2W"] = R(VendorSport.SpectrumV2W_Basketball, At(36, ' ', (1, "123487"), (12, "8"), (35, "\n")), B(">1"), Cs, "12:34 87"),
            // Football: with bit 8 of byte 12 clear, bytes 1-3 are seconds and tenths.
            ["Spectrum V2W football"] = R(VendorSport.SpectrumV2W_Football, At(36, ' ', (1, "123487"), (12, "0"), (35, "\n")), B(">1"), s => s.Clock, "12.3"),
            // Spectrum V2E: 36 or 44 bytes ending in 0A, then 00.
            ["Spectrum V2E"] = R(VendorSport.SpectrumV2E_Basketball, At(37, ' ', (1, "123487"), (12, "8"), (35, B(0x0A, 0))), B(">"), Cs, "12:34 87"),
            // Spectrum MS250: 13 bytes from 00 0F.
            ["Spectrum MS250"] = R(VendorSport.SpectrumMS250_Baseball, B(0, 0x0F, 7, 1, 2, 3, 4, 0, 0, 0, 3, 1, 1), B(0, 0x0F, 7),
                s => $"{s.InningOnes} {s.HomeRunTens}{s.HomeRunOnes}", "7 12"),
            // Stramatel: a channel byte (F8) to CR, 54 bytes.
            ["Stramatel Main"] = R(VendorSport.Stramatel_Basketball, At(54, ' ', (0, B(0xF8, "3 11234087065")), (53, "\r")), B(0xF8, "3"), Cs, "12:34 87"),
            // Stramatel BE04030: F8 F8 to CR CR, 55 bytes from the second F8.
            ["Stramatel BE04030"] = R(VendorSport.Stramatel_BasketballBE04030, At(56, ' ', (0, B(0xF8, 0xF8, "3 11234087065")), (54, "\r\r")), B(0xF8, 0xF8, "3"),
                Cs, "12:34 87"),
            // SwissTiming: STX, type 'C' to 'T', ETX.
            ["SwissTiming"] = R(VendorSport.SwissTiming_WaterPolo, At(26, ' ', (0, B(2, "D12:34 87 65")), (17, "2"), (25, 3)), B(2, "D"), Cs, "12:34 87"),
            // Tissot: the whole buffer is one message; in 15 bytes the minutes (1), seconds (2) and
            // fouls (7, 13) are one digit each, with blank tens.
            ["Tissot"] = R(VendorSport.Tissot_Basketball, B("09587 27 65 14 "), B(),
                s => $"{s.Clock} {s.HomeFoulTens}{s.HomeFoulOnes} {s.GuestFoulTens}{s.GuestFoulOnes}", "9:05  7  4"),
            // Trackman: the whole buffer is one JSON message.
            ["Trackman"] = R(VendorSport.Trackman_BaseballPitchSpeed, B("{\"Pitch\":{\"Speed\":\"92.7\"}}"), B(), s => s.PitchSpeed, "92"),
            // UltraScore: FF FE, type, byte 4 is the length - 6; player slots of three bytes from
            // byte 7 (player 4 at 16-18), for home (2) and guest (3).
            ["UltraScore"] = R(VendorSport.UltraScore,
                B(At(25, 0, (0, B(0xFF, 0xFE, 2, 0, 19)), (16, B(44, 12, 3, 55, 10, 2))), At(25, 0, (0, B(0xFF, 0xFE, 3, 0, 19)), (16, B(45, 12, 3, 55, 10, 2)))),
                B(0xFF, 0xFE, 1), s => $"{s.HomePlayer4} {s.GuestPlayer4}", "44 45"),
            // Uno: F8 to CR; one-digit fouls at 15 (home) and 16 (guest).
            ["Uno"] = R(VendorSport.Uno_Basketball, At(26, ' ', (0, B(0xF8, "   1234087065 34")), (25, "\r")), B(0xF8, " "),
                s => $"{s.Clock} {s.HomeFoulTens}{s.HomeFoulOnes} {s.GuestFoulTens}{s.GuestFoulOnes}", "12:34  3  4"),
            // Varsity: the first byte is the length (3-19), the bytes sum to 0xAA; type 0 is the home score.
            ["Varsity Main"] = R(VendorSport.Varsity_Basketball, B(4, 0, 87, 0xAA - 91), B(10, 1),
                s => $"{s.HomeScoreHundreds}{s.HomeScoreTens}{s.HomeScoreOnes}", " 87"),
            // Varsity Gen2: F6, length - 1, the bytes sum to 0xA0; section 0 is the scorebug.
            ["Varsity Gen2"] = R(VendorSport.VarsityGen2_Basketball, Set(At(71, 0, (0, B(0xF6, 70)), (11, B(87, 65, 3, 4, 1, 0, 2))), 70, a => 0xA0 - Sum(a, 0, 70)),
                B(0xF6, 70), s => $"{s.HomeScoreTens}{s.HomeScoreOnes} {s.Period}", "87 2"),
            // ViewAll: STX, 12 ';' separators, ETX.
            ["ViewAll"] = R(VendorSport.ViewAll_Basketball, B(2, "A;B;C;HOME;GUEST;87;65;P2;R;12:34;24;3;4", 3), B(2, "A"), Cs, "12:34 87"),
            // Westerstrand: STX ... ETX and an XOR byte after it, 90 bytes.
            ["Westerstrand Main"] = R(VendorSport.Westerstrand_Basketball,
                Set(At(90, ' ', (0, 2), (5, "12B34"), (31, "87 "), (88, 3)), 89, a => Xor(a, 1, 89)), B(2, "1"), Cs, "12:34 87"),
            // Westerstrand 200: '?' ... ETX and an XOR byte after it; command '!' is the clock.
            ["Westerstrand Model200"] = R(VendorSport.Westerstrand200_basketball, Set(B("?   ! 1234", 3, 0), -1, a => Xor(a, 0, 11)), B("? "),
                s => s.Clock, "12:34"),
            // Command '&' with byte 8 a space: the guest score is bytes 6 and 7, as for home.
            ["Westerstrand Model200 guest score"] = R(VendorSport.Westerstrand200_basketball, Set(B("?   &)87 ", 3, 0), -1, a => Xor(a, 0, 10)), B("? "),
                s => $"{s.GuestScoreHundreds}{s.GuestScoreTens}{s.GuestScoreOnes}", " 87"),
            // ZalviMex Main: 150 sbdata characters and LF; the generic layout.
            ["ZalviMex Main"] = R(VendorSport.ZalvimexSBData_Generic, DecoderTests.ZalvimexFrame((0, "28"), (5, "1234"), (9, "087")), B("28"),
                s => $"{s.ClockDigit1}{s.ClockDigit2}{s.ClockDigit3}{s.ClockDigit4} {s.HomeTens}{s.HomeOnes}", "1234 87"),
            // ZalviMex VirtualBot: 150 sbdata characters and LF; the first two pick the sport.
            // Tennis: the hour tens come before the hour ones.
            ["ZalviMex tennis"] = R(VendorSport.ZalvimexSBData_Tennis, DecoderTests.ZalvimexFrame((0, "16"), (2, "1234")), B("16"), s => s.Clock, "12:34"),
            ["ZalviMex VirtualBot"] = R(VendorSport.Zalvimex_VirtualBot, DecoderTests.ZalvimexFrame((0, "03"), (2, "1234"), (10, "087")), B("03"), Cs, "12:34 87"),
        };

        public static IEnumerable<object[]> Names => Rows.Keys.Select(k => new object[] { k });

        [Theory]
        [MemberData(nameof(Names))]
        public void ProtocolFramesItsVendorsPacket(string name)
        {
            var row = Rows[name];
            using var protocol = ProtocolFactory.Create(row.Sport);
            var published = new List<Bot>();
            protocol.BotDecodedSubject.Subscribe(published.Add);

            var bot = protocol.FramePackage(new Bot { Buffer = row.Buffer, VendorCode = row.Code }, new Parms());

            Assert.NotEmpty(published);
            Assert.Equal(row.Expected, row.Read(bot.Sport));
            Assert.Equal(row.Left, bot.Buffer);
        }

        /// <summary>Stray bytes that must not stop a protocol's framing, put before its row's frame.</summary>
        static readonly Dictionary<string, byte[]> Strays = new()
        {
            ["AtlasServisCZ"] = B(13),
            ["Daktronics Public"] = B(0x16, 0x17),
            ["Eversan Main"] = B(1, 0, 5),
            ["HarrisTime"] = B("21\r\n"),
            ["Nautronic Main"] = B(0xFF, 0x71),
            ["NisaSport Tv"] = B(4),
        };

        public static IEnumerable<object[]> StrayNames => Strays.Keys.Select(k => new object[] { k });

        [Theory]
        [MemberData(nameof(StrayNames))]
        public void ProtocolDropsStrayBytesAndFramesThePacketAfterThem(string name)
        {
            var row = Rows[name];
            using var protocol = ProtocolFactory.Create(row.Sport);
            var published = new List<Bot>();
            protocol.BotDecodedSubject.Subscribe(published.Add);

            // The second call gets what the first one left, as with the next read of the port.
            var bot = protocol.FramePackage(new Bot { Buffer = B(Strays[name], row.Buffer) }, new Parms());
            bot = protocol.FramePackage(bot, new Parms());

            Assert.NotEmpty(published);
            Assert.Equal(row.Expected, row.Read(bot.Sport));
            Assert.Equal(row.Left, bot.Buffer);
        }

        static Type ProtocolClass(VendorSport sport)
        {
            using var protocol = ProtocolFactory.Create(sport);
            return protocol?.GetType();
        }

        [Fact]
        public void EveryRegisteredVendorSportGetsAProtocolAndAnUnregisteredOneNull()
        {
            var registered = typeof(ProtocolFactory).Assembly.GetTypes()
                .Select(t => t.GetField("VendorCodes", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                .Where(f => f != null)
                .SelectMany(f => ((IDictionary)f.GetValue(null)).Keys.Cast<VendorSport>())
                .Distinct().ToList();

            Assert.Contains(VendorSport.ZalvimexSBData_Generic, registered);
            var classes = registered.Select(ProtocolClass).ToHashSet();
            Assert.DoesNotContain(null, classes);
            // Every registered protocol class has a row above.
            Assert.Empty(classes.Except(Rows.Values.Select(r => ProtocolClass(r.Sport))));
            Assert.Null(ProtocolFactory.Create(VendorSport.ESK_Basketball));
            // The members README.md lists under "Decoders without a protocol".
            Assert.Equal(
                "Cuma_Basketball Electromech_Baseball Electromech_BaseballSoftball14x15x Electromech_Basketball " +
                "Electromech_Basketball_SwappedTeams Electromech_Football Electromech_Hockey Electromech_LineScoreBaseball " +
                "Electromech_LxBaseball Electromech_Softball ESK_Basketball SwissTimingTransmission_Swimming " +
                "SwissTiming_Basketball SwissTiming_Hockey",
                string.Join(" ", Enum.GetValues<VendorSport>().Except(registered).Select(v => v.ToString()).Order(StringComparer.OrdinalIgnoreCase)));
        }
    }
}
