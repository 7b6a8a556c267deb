/*
 * Collects the static helpers the decoders share. The converters return 0, a default or an empty
 * value instead of throwing, and the byte-buffer searches return -1 when nothing matches. The
 * fixed-width routines copy and pad char arrays of scoreboard data, and Flip builds on InsertSB
 * and Concat to swap home and visitor fields in a 150-char buffer. The JSON, MD5, hex and URL
 * helpers turn values into text. The stream routines talk to a modem and a radio: Send_Command
 * drains stale input, writes a text command and collects the reply, while every Radio_ method goes
 * through Radio_Comm, which drains, writes raw bytes and reads one reply of at most 16 bytes.
 */
namespace Zalvimex.Core.Decoders.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.Json;
    using System.Threading;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// The class is stateless, since the only field is a constant. Call order matters only where a
    /// device protocol needs it, such as Radio_Reset before the enter-command-mode exchange.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Typed as a byte so it can be passed straight to the byte searches such as Find and
        /// FindOffset.
        /// </summary>
        public const byte LINE_FEED = 0x0A;

        /// <summary>
        /// A '0' becomes a blank; any other character is returned unchanged.
        /// </summary>
        public static char BlankZero(this char c) => c == '0' ? ' ' : c;

        /// <summary>
        /// Finds the field that backs the enum value and returns the text of its
        /// DescriptionAttribute. It falls back to ToString when the value has no named member, such
        /// as an undefined number or a combined flags value, or when the field has no description.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {

            // Get the Description attribute value for the enum value
            Type type = value.GetType();
            // Enum.GetName returns null for a value that matches no declared member, which sends
            // it down the ToString path.
            string name = Enum.GetName(type, value);
            if (string.IsNullOrEmpty(name))
            {
                return value.ToString();
            }
            else
            {
                FieldInfo fieldInfo = type.GetField(name);
                if (fieldInfo != null)
                {
                    // The as-cast gives null when the field has no DescriptionAttribute, so an
                    // undecorated member falls through to ToString below.
                    DescriptionAttribute da = Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (da != null)
                    {
                        return da.Description;
                    }
                }
            }

            return value.ToString();
        }


        /// <summary>
        /// Neither input is changed despite the name. A new dictionary takes dict1's pairs and then
        /// dict2's, so on a duplicate key dict2's value wins: {a:1,b:2} with {b:9} gives {a:1,b:9}.
        /// The result uses the default key comparer, not the comparer of either input, and a null
        /// argument throws from its foreach.
        /// </summary>
        public  static Dictionary<X, Y> AddRange<X, Y>(this Dictionary<X, Y> dict1, Dictionary<X, Y> dict2)
        {
            Dictionary<X, Y> dict3 = new Dictionary<X, Y>();
            foreach (KeyValuePair<X, Y> kvp in dict1)
            {
                dict3[kvp.Key] = kvp.Value;
            }
            foreach (KeyValuePair<X, Y> kvp in dict2)
            {
                dict3[kvp.Key] = kvp.Value;
            }
            return dict3;
        }

        /// <summary>
        /// True for null, empty or whitespace-only text. The null-conditional gives null for a null
        /// input, and Trim reduces whitespace to an empty string.
        /// </summary>
        public static bool IsNullOrEmptyTrimmed(this string value) =>
            string.IsNullOrEmpty(value?.Trim());

        // Copy a string to a char array at the given offset
        // offset is the offset in the char array 'sbd'
        // s is the string to copy. If the string is longer than 'len' then the string is truncated. If the string is shorter than 'len', the char array is padded with spaces.
        // len is how many characters to copy
        public static void CopyToChar(ref char[] sbd, int offset, string s, int len)
        {

            // Any failure, such as a null sbd or offset plus len past the array end, is swallowed,
            // so the caller gets no signal that nothing was copied.
            try
            {
                // Appending len spaces means the source always holds at least len chars, which is
                // how short strings get padded: "AB" with len 4 copies "AB  ". A null s simply
                // becomes len spaces.
                s = s + Util.Spaces(len);
                char[] cs = s.ToCharArray();
                System.Array.Copy(cs, 0, sbd, offset, len);
            }
            catch
            {
            }

        }




        /// <summary>
        /// Resolves the machine's own host name through DNS and keeps only the IPv4 addresses, as
        /// dotted text, so IPv6 entries are skipped. If resolution throws, the list is returned
        /// empty instead of an error.
        /// </summary>
        public static List<string> GetLocalIPAddress()
        {
            List<string> ipAddrList = new List<string>();
            try
            {
                IPHostEntry host;
                host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress ip in host.AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ipAddrList.Add(ip.ToString());
                    }
                }
            }
            catch
            {
            } // try-catch
            return ipAddrList;
        } // GetLocalIPAddress


        /// <summary>
        /// Writes a console report. It shows the host and domain name and the interface count, then
        /// for each adapter its description underlined with '=' of the same length, its type and
        /// its hardware address.
        /// </summary>
        public static void ShowNetworkInterfaces()
        {
            IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

            Console.WriteLine("Interface information for {0}.{1}     ",
                    computerProperties.HostName, computerProperties.DomainName);
            if (nics == null || nics.Length < 1)
            {
                Console.WriteLine("  No network interfaces found.");
                return;
            }

            Console.WriteLine("  Number of interfaces .................... : {0}", nics.Length);
            foreach (NetworkInterface adapter in nics)
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                Console.WriteLine();
                Console.WriteLine(adapter.Description);
                Console.WriteLine(String.Empty.PadLeft(adapter.Description.Length, '='));
                Console.WriteLine("  Interface type .......................... : {0}", adapter.NetworkInterfaceType);
                Console.Write("  Physical address ........................ : ");
                PhysicalAddress address = adapter.GetPhysicalAddress();
                // The address is printed as uppercase hex pairs joined by hyphens, such as
                // 00-1A-2B-3C-4D-5E. An adapter without a hardware address gives an empty array,
                // so nothing follows the label.
                byte[] bytes = address.GetAddressBytes();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Display the physical address in hexadecimal.
                    Console.Write("{0}", bytes[i].ToString("X2"));
                    // Insert a hyphen after each byte, unless we are at the end of the 
                    // address.
                    if (i != bytes.Length - 1)
                    {
                        Console.Write("-");
                    }
                }
                Console.WriteLine();
            }
        }


        /// <summary>
        /// Create JSON string from specified parameters
        /// </summary>
        /// <param name="tag">The main key tag</param>
        /// <param name="key">The mandatory subkey paramater</param>
        /// <param name="value">The mandatory value aparameter</param>
        /// <returns></returns>
        public static string CreateJSON(string tag, string key, string value)
        {
            // A null tag or key becomes an empty name. A null value becomes an empty string,
            // because RemoveSpecialCharacters catches the failed loop and returns "".
            StringBuilder sb = new StringBuilder();
            sb.Append("{\"" + JsonEncodedText.Encode(tag ?? "").ToString() + "\":{");   //{"Open":{
            // RemoveSpecialCharacters drops chars outside printable ASCII; tag, key and value are
            // JSON-escaped.
            sb.Append("\"" + JsonEncodedText.Encode(key ?? "").ToString() + "\":\"" + JsonEncodedText.Encode(Util.RemoveSpecialCharacters(value)).ToString() + "\",");

            // remove last comma and cap it
            string s = sb.ToString();
            // Cutting the trailing comma and adding two braces closes both the inner and the outer
            // object. For example, tag Open, key A and value 1 give {"Open":{"A":"1"}}.
            s = s.Substring(0, s.Length - 1) + "}}";

            return s;

        } // CreateJSON


        /// <summary>
        /// Create JSON string from specified parameters for 1 key value pair
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <returns></returns>
        public static string CreateJSON(string key, string value)
        {
            StringBuilder sb = new StringBuilder();
            // Gives a one-pair object. For example, key Score and value 12 give {"Score":"12"}
            // once the trailing comma is replaced by one closing brace.
            sb.Append("{\"" + JsonEncodedText.Encode(key ?? "").ToString() + "\":\"" + JsonEncodedText.Encode(Util.RemoveSpecialCharacters(value)).ToString() + "\",");

            // remove last comma and cap it
            string s = sb.ToString();
            s = s.Substring(0, s.Length - 1) + "}";

            return s;

        } // CreateJSON

        /// <summary>
        /// Returns the 32-character uppercase hex MD5 digest of the input's ASCII bytes.
        /// Encoding.ASCII turns any non-ASCII character into '?', so strings that differ only in
        /// such characters hash alike. A null input throws from GetBytes.
        /// </summary>
        public static string CreateMD5(string input)
        {

            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }


        public static double StringToDouble(string s)
        {
            try
            {
                double i = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                return i;
            }
            catch
            {
                return 0;
            }
        } // StringToDouble

        /// <summary>
        /// Parses with the current culture. Values outside 0-255, such as "300" or "-1", overflow
        /// and return 0, as does text that isn't a number.
        /// </summary>
        public static byte StringToByte(string s)
        {
            try
            {

                byte i = Convert.ToByte(s);
                return i;
            }
            catch
            {
                return 0;
            }

        } // StringToByte

        /// <summary>
        /// Gives the digit's numeric value, so '7' becomes 7 and not the character code. A space, a
        /// letter or a sign can't be parsed and returns 0.
        /// </summary>
        public static int CharToInt(char c)
        {
            try
            {
                int i = Convert.ToInt32(c.ToString());
                return i;
            }
            catch
            {

                return 0;

            }

        } // CharToInt


        /// <summary>
        /// Surrounding whitespace is accepted, so " 12" gives 12. Null, non-numeric or out-of-range
        /// text returns 0, which means a parsed "0" can't be told apart from a failure.
        /// </summary>
        public static int StringToInt(string s)
        {
            try
            {

                int i = Convert.ToInt32(s);
                return i;
            }
            catch
            {

                return 0;

            }

        } // StringToInt

        /// <summary>
        /// Negative results count as invalid: "-5" returns def, as do null and unparsable text,
        /// while "0" returns 0. This lets a caller pick a default that no valid input can produce.
        /// </summary>
        public static int StringToInt(string s, int def)
        {
            try
            {
                if (s != null)
                {
                    int i = Convert.ToInt32(s);
                    if (i >= 0)
                        return i;
                    return def;
                }
                return def;
            }
            catch
            {
                return def;
            }


        } // StringToInt

        /// <summary>
        /// Returns s unless it is null or exactly empty. Whitespace-only text such as " " is
        /// returned unchanged, not replaced by def.
        /// </summary>
        public static string sval(string s, string def)
        {
            try
            {
                if ((s != null) && (s != ""))
                    return s;
                else
                    return def;
            }
            catch
            {
                return def;
            }
        }

        /// <summary>
        /// Copies the files first and then recurses into each subdirectory, overwriting destination
        /// files that already exist. The result covers only this level: false if the source is
        /// missing or a step here throws. Each recursive call catches its own errors, and its
        /// result is not combined into this one.
        /// </summary>
        public static bool CopyDirectory(string sourcepath, string destpath)
        {
            bool success = true;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(sourcepath);
                if (dir.Exists)
                {
                    // The subdirectory list is taken before the destination is created. If the
                    // destination lies inside the source, the new folder is then not among the
                    // entries being copied into itself.
                    DirectoryInfo[] dirs = dir.GetDirectories();
                    // If the destination directory doesn't exist, create it. 
                    if (!Directory.Exists(destpath))
                    {
                        Directory.CreateDirectory(destpath);
                    }

                    // Get the files in the directory and copy them to the new location.
                    FileInfo[] files = dir.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        string temppath = Path.Combine(destpath, file.Name);
                        file.CopyTo(temppath, true);
                    }

                    // Copying subdirectories to the new location.
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        string temppath = Path.Combine(destpath, subdir.Name);
                        CopyDirectory(subdir.FullName, temppath);
                    }
                }
                else
                {
                    success = false;
                }
            }
            catch
            {
                success = false;
            }
            return success;
        }

        public static string FormatIP(string ip, bool zfill)
        {
            string[] st1 = ip.Split('.');
            if (zfill)
                return StringToInt(st1[0]).ToString("D3") + "." +
                        StringToInt(st1[1]).ToString("D3") + "." +
                        StringToInt(st1[2]).ToString("D3") + "." +
                        StringToInt(st1[3]).ToString("D3");
            else
                return StringToInt(st1[0]).ToString() + "." +
                        StringToInt(st1[1]).ToString() + "." +
                        StringToInt(st1[2]).ToString() + "." +
                        StringToInt(st1[3]).ToString();
        }




        // return a string of the specified number of spaces
        public static string Spaces(int n)
        {
            // Built by repeated concatenation. Zero or a negative n gives an empty string, because
            // the loop never runs.
            string s = "";
            try
            {
                for (int i = 0; i < n; i++)
                {
                    s = s + " ";
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.Spaces: " + ex.Message);
            }
            return s;
        }

        public static char[] StringToChar(string s, int len)
        {
            try
            {
                // Padding and then cutting to exactly len gives a left-aligned fixed field:
                // ("AB",4) gives "AB  " and ("ABCDEF",4) gives "ABCD". A null s becomes all
                // spaces. A negative len makes Substring throw, so null is returned.
                s = (s + Spaces(len)).Substring(0, len);
                return s.ToCharArray();
            }
            catch (Exception ex)
            {
                Debug.Print("util.StringToChar: " + ex.Message);
                return null; // shouldn't hit this
            }

        }

        public static char[] StringToCharRight(string s, int len)
        {
            try
            {
                // The right-aligned counterpart puts spaces in front and keeps the last len chars.
                // ("AB",4) gives "  AB", and ("ABCDEF",4) keeps the tail "CDEF".
                string s2 = Spaces(len) + s;
                s2 = s2.Substring(s2.Length - len, len);
                return s2.ToCharArray();
            }
            catch (Exception ex)
            {
                Debug.Print("util.StringToCharRight: " + ex.Message);
                return null; // shouldn't hit this
            }

        }

        /// <summary>
        /// The test is &gt;=, so a byte equal to b counts: this returns the index of the first byte
        /// whose value is at least b, or -1. With b of 0, any non-empty buffer gives 0. A null
        /// buffer is logged and gives -1.
        /// </summary>
        public static int FindGT(byte[] buff, byte b)
        {
            int k = -1;
            try
            {
                for (int i = 0; i < buff.Length; i++)
                {
                    if (buff[i] >= b)
                    {
                        k = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.findGT: " + ex.Message);
            }
            return k;
        }

        /// <summary>
        /// A linear scan for the first byte equal to b. It returns -1 when there is none, or when
        /// buff is null, in which case the exception is logged.
        /// </summary>
        public static int Find(byte[] buff, byte b)
        {
            int k = -1;
            try
            {
                for (int i = 0; i < buff.Length; i++)
                {
                    if (buff[i] == b)
                    {
                        k = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.find: " + ex.Message);
            }
            return k;
        }

        /// <summary>
        /// Returns the index of the first byte of buff that appears anywhere in bytes. Each
        /// position scans the whole list, so the cost is the buffer length times the list length.
        /// An empty list gives -1, and a null list throws inside the try, which also gives -1.
        /// </summary>
        public static int FindInList(byte[] buff, List<byte> bytes)
        {
            int k = -1;
            try
            {
                for (int i = 0; i < buff.Length; i++)
                {
                    bool exists = bytes.Exists(x => x == buff[i]);
                    if (exists)
                    {
                        k = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.find: " + ex.Message);
            }
            return k;
        }
        public static int FindOffset(byte[] buff, byte b, int offset)
        {
            int k = -1;
            try
            {
                // An offset at or past the end gives -1 at once. A negative offset throws on the
                // first access, is logged and also gives -1.
                if (offset >= buff.Length) return k;
                for (int i = offset; i < buff.Length; i++)
                {
                    if (buff[i] == b)
                    {
                        k = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.findOffset: " + ex.Message);
            }
            return k;
        }

        /// <summary>
        /// Looks for byte b followed by byte c, starting at offset, and returns the index of c, the
        /// second byte, not of b. The i &gt; 0 check keeps buff[i - 1] in range. The b may lie just
        /// before offset: with offset 5, b at 4 and c at 5 still match at 5.
        /// </summary>
        public static int FindOffset(byte[] buff, byte b, byte c, int offset)
        {
            int k = -1;
            try
            {
                for (int i = offset; i < buff.Length; i++)
                {
                    if (buff[i] == c)
                    {
                        if ((i > 0) && (buff[i - 1] == b))
                        {
                            k = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.find: " + ex.Message);
            }
            return k;
        }

        public static int Find(byte[] buff, byte b, bool bitmask)
        {
            int k = -1;
            try
            {
                // In bitmask mode a byte matches if it shares any set bit with b: b of 0x80 finds
                // the first byte with its top bit set, and b of 0 never matches. Otherwise the
                // exact-match Find is used.
                if (bitmask)
                {
                    for (int i = 0; i < buff.Length; i++)
                    {
                        if ((buff[i] & b) != 0)
                        {
                            k = i;
                            break;
                        }
                    }
                }
                else
                    k = Find(buff, b);
            }
            catch (Exception ex)
            {
                Debug.Print("util.find: " + ex.Message);
            }
            return k;
        }
        /// <summary>
        /// The same pair search as the offset overload, starting at 0. For {1,2,3} with b of 2 and
        /// c of 3 the result is 2, the position of c.
        /// </summary>
        public static int Find(byte[] buff, byte b, byte c)
        {
            int k = -1;
            try
            {
                for (int i = 0; i < buff.Length; i++)
                {
                    if (buff[i] == c)
                    {
                        if ((i > 0) && (buff[i - 1] == b))
                        {
                            k = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.find: " + ex.Message);
            }
            return k;
        }

        /// <summary>
        /// Returns the index of the first byte equal to either b or c, whichever occurs first, or
        /// -1.
        /// </summary>
        public static int ORFind(byte[] buff, byte b, byte c)
        {
            int k = -1;
            try
            {
                for (int i = 0; i < buff.Length; i++)
                {
                    if ((buff[i] == b) || (buff[i] == c))
                    {
                        k = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.ORfind: " + ex.Message);
            }
            return k;
        }

        public static string FST(int n)
        {
            string s = "";
            try
            {
                // Every number gets "th" first, and only 1, 2 and 3 are replaced. So 0, 11, 21 and
                // negative numbers all end in "th", and 21 gives "21th".
                s = n.ToString() + "th";
                switch (n)
                {
                    case 1:
                        s = "1st";
                        break;
                    case 2:
                        s = "2nd";
                        break;
                    case 3:
                        s = "3rd";
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.FST: " + ex.Message);
            }
            return s;
        }

        public static bool ToBool(byte i)
        {
            bool bRet = false;
            try
            {
                // Any non-zero byte counts as true.
                if (i > 0)
                {
                    bRet = true;
                }
                return bRet;
            }
            catch
            {
                return false;
            }

        }

        public static bool ToBool(string s)
        {
            bool bRet = false;
            try
            {
                // True only when the text parses to a positive integer. "0", negative numbers,
                // null and words such as "true" all give false.
                if (StringToInt(s) > 0)
                {
                    bRet = true;
                }
                return bRet;
            }
            catch
            {
                return false;
            }

        }

        public static int BoolToInt(bool b)
        {
            int i = 0;
            try
            {
                // Maps true to 1 and false to 0. BoolToIntString below does the same with the
                // strings "1" and "0".
                if (b)
                {
                    i = 1;
                }

                return i;
            }
            catch
            {
                return 0;
            }
        }

        public static string BoolToIntString(bool b)
        {
            string s = "0";
            try
            {
                if (b)
                {
                    s = "1";
                }

                return s;
            }
            catch
            {
                return "0";
            }
        }

        /// <summary>
        /// Keeps only the characters from space through '~'. Tabs, CR/LF and accented letters are
        /// dropped, so "A\tB\r\n" becomes "AB". A null input makes the foreach throw, and the catch
        /// returns an empty string.
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            StringBuilder sb;
            string strOut;
            try
            {
                sb = new StringBuilder();
                foreach (char c in str)
                {
                    if (c >= ' ' && c <= '~')
                    {
                        sb.Append(c);
                    }
                }
                strOut = sb.ToString();
                if (strOut == null)
                    strOut = "";
            }
            catch
            {
                strOut = "";
            }
            return strOut;
        }

        public static byte[] RemoveSpecialCharacters(byte[] str)
        {
            // Printable bytes are packed to the front of an array the size of the input, and the
            // array is then cut to c, the number kept. A null input throws on str.Length, which is
            // outside the try, so the exception reaches the caller.
            byte[] strOut = new byte[str.Length];
            int c = 0; // index into strOut
            try
            {

                foreach (byte b in str)
                {
                    if (b >= ' ' && b <= '~')
                    {
                        strOut[c] = b;
                        c++;

                    }
                }
                Array.Resize(ref strOut, c);
            }
            catch { }

            return strOut;
        }

        /// <summary>
        /// Compares the arrays over the inclusive range start..end and returns true only if every
        /// position matches. If start is greater than end the loop doesn't run and the result is
        /// true. An index beyond either array throws and is reported as false.
        /// </summary>
        public static bool Comparechar(char[] a, char[] b, int start, int end)
        {
            try
            {
                bool bret = true;
                for (int i = start; i <= end; i++)
                {
                    if (a[i] != b[i])
                    {
                        bret = false;
                        break;
                    }
                }
                return bret;
            }
            catch (Exception ex)
            {
                Debug.Print("util.comparechar: " + ex.Message);
                return false; // shouldn't hit this
            }

        }

        public static string Concat(char[] c, int start, int end)
        {
            try
            {
                // The range is inclusive: Concat(c, 2, 4) gives the three chars c[2], c[3] and
                // c[4]. With end equal to start - 1 the result is empty. A smaller end or an
                // out-of-range index throws, and an empty string is returned.
                char[] c2 = new char[end - start + 1];
                for (int i = start; i <= end; i++)
                {
                    c2[i - start] = c[i];
                }
                return new String(c2);
            }
            catch (Exception ex)
            {
                Debug.Print("util.concat: " + ex.Message);
                return ""; // shouldn't hit this
            }

        }

        public static string Concat(byte[] c, int start, int end)
        {
            try
            {
                char[] c2 = new char[end - start + 1];
                for (int i = start; i <= end; i++)
                {
                    // Each byte becomes the char with the same code number, and no text encoding
                    // is applied.
                    c2[i - start] = (char)(c[i]);
                }
                return new String(c2);
            }
            catch (Exception ex)
            {
                Debug.Print("util.concat: " + ex.Message);
                return ""; // shouldn't hit this
            }

        }

        // Concat with leading zero removal
        public static string ConcatSLZ(char[] c, int start, int end)
        {
            try
            {
                string s = Concat(c, start, end);
                char[] c2 = s.ToCharArray();
                // remove leading zeros
                if (c2.Length > 1)
                {
                    // Leading '0's are blanked rather than removed, so the length stays the same.
                    // The last char is never blanked: "007" gives "  7" and "000" gives "  0".
                    for (int i = 0; i < c2.Length - 1; i++)
                    {
                        if (c2[i] == '0') // Remove leading zero
                            c2[i] = (' ');
                        else
                            break;
                    }
                }
                return new String(c2);
            }
            catch (Exception ex)
            {
                Debug.Print("util.concatSLZ: " + ex.Message);
                return ""; // shouldn't hit this
            }

        }


        // swap the home and visitor fields of the scoreboard data when flip is 1
        public static char[] Flip(char[] sbdata, byte flip)
        {
            // When a swap happens the result is always 150 chars. The input is copied in first, so
            // untouched positions keep their values, and InsertSB fills the rest with spaces if
            // the input is shorter.
            char[] sbdata2 = new char[150];
            try
            {

                if (flip == 1)
                {
                    // The first two chars pick the layout, so "03" selects case 3. Layout 1 and
                    // every value not listed go to the default case, which returns the input array
                    // itself. That includes a failed parse giving 0, and a null sbdata, so a null
                    // input comes back as null.
                    switch (Util.StringToInt(Concat(sbdata, 0, 1)))
                    {

                        case 2: // OESports & MVT
                            InsertSB(sbdata2, 0, 149, sbdata, 0);
                            // Each swap reads from the untouched sbdata and writes into sbdata2,
                            // so the two sides of a pair are exchanged without a temporary buffer.
                            InsertSB(sbdata2, 14, 15, Concat(sbdata, 11, 12));
                            InsertSB(sbdata2, 11, 12, Concat(sbdata, 14, 15));
                            InsertSB(sbdata2, 16, 16, Concat(sbdata, 17, 17));
                            InsertSB(sbdata2, 17, 17, Concat(sbdata, 16, 16));
                            InsertSB(sbdata2, 18, 18, Concat(sbdata, 19, 19));
                            InsertSB(sbdata2, 19, 19, Concat(sbdata, 18, 18));
                            break;

                        default:
                        case 1: // 2 digit
                            // This is the same array object and not a copy, so later changes to
                            // the result also change the caller's sbdata.
                            sbdata2 = sbdata;
                            break;

                        case 3: // 3 digit
                            InsertSB(sbdata2, 0, 149, sbdata, 0);
                            // Fields of equal width are swapped in both directions. If positions
                            // 10-12 hold " 45" and 13-15 hold "102", the result has "102" at 10-12
                            // and " 45" at 13-15.
                            InsertSB(sbdata2, 10, 12, Concat(sbdata, 13, 15));
                            InsertSB(sbdata2, 13, 15, Concat(sbdata, 10, 12));
                            InsertSB(sbdata2, 16, 16, Concat(sbdata, 17, 17));
                            InsertSB(sbdata2, 17, 17, Concat(sbdata, 16, 16));
                            InsertSB(sbdata2, 18, 18, Concat(sbdata, 19, 19));
                            InsertSB(sbdata2, 19, 19, Concat(sbdata, 18, 18));
                            InsertSB(sbdata2, 20, 20, Concat(sbdata, 21, 21));
                            InsertSB(sbdata2, 21, 21, Concat(sbdata, 20, 20));
                            InsertSB(sbdata2, 22, 23, Concat(sbdata, 24, 25));
                            InsertSB(sbdata2, 24, 25, Concat(sbdata, 22, 23));
                            // Standard MPX puts quarter time at end; Soccer and Ice Hockey puts quarter time in 'sport metric'
                            InsertSB(sbdata2, 6, 6, Concat(sbdata, 7, 7));
                            InsertSB(sbdata2, 7, 7, Concat(sbdata, 6, 6));
                            break;
                        case 6: // ALABAMA FB

                            InsertSB(sbdata2, 0, 149, sbdata, 0);
                            // In this layout the swaps stop at position 15, so everything from 16
                            // onward stays as copied.
                            InsertSB(sbdata2, 6, 8, Concat(sbdata, 9, 11));
                            InsertSB(sbdata2, 9, 11, Concat(sbdata, 6, 8));
                            InsertSB(sbdata2, 12, 12, Concat(sbdata, 13, 13));
                            InsertSB(sbdata2, 13, 13, Concat(sbdata, 12, 12));
                            InsertSB(sbdata2, 14, 14, Concat(sbdata, 15, 15));
                            InsertSB(sbdata2, 15, 15, Concat(sbdata, 14, 14));

                            break;

                        case 8: // MPX FB
                            InsertSB(sbdata2, 0, 149, sbdata, 0);
                            // Here the single chars at 13 and 16 sit between the two-char pairs,
                            // so they are swapped as a separate pair.
                            InsertSB(sbdata2, 14, 15, Concat(sbdata, 11, 12));
                            InsertSB(sbdata2, 11, 12, Concat(sbdata, 14, 15));
                            InsertSB(sbdata2, 13, 13, Concat(sbdata, 16, 16));
                            InsertSB(sbdata2, 16, 16, Concat(sbdata, 13, 13));
                            // HomeTO & VisitorTO
                            InsertSB(sbdata2, 17, 18, Concat(sbdata, 20, 21));
                            InsertSB(sbdata2, 20, 21, Concat(sbdata, 17, 18));
                            InsertSB(sbdata2, 19, 19, Concat(sbdata, 22, 22));
                            InsertSB(sbdata2, 22, 22, Concat(sbdata, 19, 19));
                            InsertSB(sbdata2, 23, 24, Concat(sbdata, 25, 26));
                            InsertSB(sbdata2, 25, 26, Concat(sbdata, 23, 24));
                            InsertSB(sbdata2, 27, 27, Concat(sbdata, 28, 28));
                            InsertSB(sbdata2, 28, 28, Concat(sbdata, 27, 27));
                            // Standard MPX puts quarter time at end
                            InsertSB(sbdata2, 47, 47, Concat(sbdata, 48, 48));
                            InsertSB(sbdata2, 48, 48, Concat(sbdata, 47, 47));
                            // Football Flip - unused Football fields
                            InsertSB(sbdata2, 49, 50, Concat(sbdata, 51, 52));
                            InsertSB(sbdata2, 51, 52, Concat(sbdata, 49, 50));
                            break;
                    }
                }
                else
                {
                    sbdata2 = sbdata;
                }

            }
            catch
            {
            }

            // If an exception interrupts a swap, the partly filled sbdata2 is returned as it
            // stands.
            return sbdata2;
        } // flip

        // Take Hex values and convert to a decimal
        public static uint Hex2Dec(string HexNumber)
        {
            HexNumber = HexNumber.ToUpper(); // Accept ASCII Hex strings in any case
            string AllowedHexCharacters = "0123456789ABCDEF"; // Index of HexCharacter = its decimal value
            uint DecimalNumber = 0;
            uint Powers = 1;
            // Walks from the last char, multiplying each digit's index in the allowed string by
            // the current power of 16. For "1F" that is 15*1 + 1*16 = 31.
            for (int i = HexNumber.Length - 1; i >= 0; i--)
            {
                /* Our ultimate number will be the sum of products
                 * of each individual hex char with it's positional hex-value.
                  */
                DecimalNumber += (uint)((long)Powers * AllowedHexCharacters.IndexOf(HexNumber[i]));
                /* For each next loop round we need to multiply
                 * the positional value representation of the hex
                 * char with the next higher positional value,
                 * so we simply add the length of the allowed
                 * hex chars.
                  */
                Powers = (uint)((long)Powers * AllowedHexCharacters.Length);
            }
            return DecimalNumber;
        }

        // Convert bytes to string
        public static string Bytes2HexString(byte[] Input)
        {
            // Writes two uppercase hex digits per byte with no separators, so {0x0A,0xFF} gives
            // "0AFF".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Input.Length; i++)
            {
                sb.Append(Input[i].ToString("X2"));
            }
            return sb.ToString();
        }

        // This function converts a hex string to ASCII text
        public static string HexStringtoString(string hex)
        {
            StringBuilder sb = new StringBuilder();
            // Each pair of hex digits becomes one char, so "4142" gives "AB". The loop runs
            // hex.Length / 2 times, so an odd final digit is ignored.
            for (int i = 0; i < hex.Length / 2; i++)
            {
                sb.Append((char)Hex2Dec(hex.Substring(i * 2, 2)));
            }
            return sb.ToString();
        }

        // Input time must be formated as "m/d/yyyy hh:mm:ss" 
        public static DateTime StringtoDT(string dt)
        {
            try
            {
                string[] tm = { "00", "00", "00" };
                // The first date part is the month and the second the day. Date-only input keeps
                // the midnight defaults in tm.
                string[] st = dt.Split(' ');
                string[] date = st[0].Split('/');
                if (st.Length == 2)
                {
                    tm = st[1].Split(':');
                }
                // A part that can't be parsed becomes 0, which the DateTime constructor rejects.
                // Time text without seconds leaves tm with two entries, so tm[2] throws. Either
                // failure ends in the fixed fallback value below.
                return new DateTime(Util.StringToInt(date[2]),
                                    Util.StringToInt(date[0]),
                                    Util.StringToInt(date[1]),
                                    Util.StringToInt(tm[0]),
                                    Util.StringToInt(tm[1]),
                                    Util.StringToInt(tm[2]));
            }
            catch
            {
                return new DateTime(1900, 1, 1);
            }
        }


        // Convert bytes to chars
        public static char[] Bytes2Chars(byte[] Input)
        {
            char[] output = new char[Input.Length];
            for (int i = 0; i < Input.Length; i++)
            {
                // Each byte becomes the char with the same code.
                output[i] = (char)(Input[i]);
            }
            return output;
        }

        // Convert chars to bytes
        public static byte[] Chars2Bytes(char[] Input)
        {
            byte[] output = new byte[Input.Length];
            for (int i = 0; i < Input.Length; i++)
            {
                // The cast keeps only the low 8 bits, so a char above 255 loses its high byte.
                output[i] = (byte)Input[i];
            }
            return output;
        }

        public static string ZeroFill(string Number, int Digits, char Character = '0')
        {
            bool Inverse = false;
            // A leading minus is set aside, the digits are padded, and the sign is put back, so
            // ("-5",3) gives "-005". Input already at least Digits long is returned whole. An
            // empty string throws from Substring(0,1).
            if (Number.Substring(0, 1) == "-")
            {
                Inverse = true;
                Number = Number.Substring(1);
            }
            for (int Counter = Number.Length; Counter < Digits; Counter++)
            {
                Number = Character.ToString() + Number;
            }
            if (Inverse) Number = "-" + Number;

            return Number;
        }

        // Converts a decimal integer into a string padded to the minimum length
        public static string ZeroFill(int Number, int MinLength, char Character = '0')
        {
            // Formats with the current culture and then uses the string overload, so ZeroFill(7,
            // 3) gives "007".
            string Result = Number.ToString();
            return ZeroFill(Result, MinLength, Character);
        }

        // Converts a decimal integer into a hexadecimal string
        public static string Dec2Hex(int Input, int MinLength = 0)
        {
            // The lowercase "x" format takes MinLength as its precision, so Dec2Hex(255, 4) gives
            // "00ff". A negative input prints its two's-complement form: -1 gives "ffffffff".
            return Input.ToString("x" + MinLength.ToString());
        }

        // Encode input as described in RFC2396
        public static string RawUrlEncode(string Input)
        {
            string Output = "";
            for (int Counter = 0; Counter < Input.Length; Counter++)
            {
                // Each char is cast to a byte, so only its low 8 bits are used for both the test
                // and the escape.
                byte Char = (byte)Input.ToCharArray()[Counter];
                if ((Char == 45) || (Char == 95) || (Char == 46) || (Char == 126) ||
                    ((Char > 47) && (Char < 58)) || ((Char > 64) && (Char < 91)) || ((Char > 96) && (Char < 123)))
                {
                    Output += Input.Substring(Counter, 1);
                }
                else
                {
                    // Bytes outside the listed ranges become '%' plus two lowercase hex digits: a
                    // space gives "%20", so "a b" encodes as "a%20b".
                    Output = Output + "%" + Dec2Hex(Char, 2);
                }
            }
            return Output;
        }

        // Decode input as described in RFC2396
        public static string RawUrlDecode(string Input)
        {
            string Output = "";
            for (int Counter = 0; Counter < Input.Length; Counter++)
            {
                string Char = Input.Substring(Counter, 1);
                if (Char == "%")
                {
                    // The two chars after '%' are taken as hex, and Counter is moved past both, so
                    // "a%20b+c" decodes to "a b c". A '%' with fewer than two chars after it makes
                    // Substring throw to the caller, since nothing here catches it.
                    string IDOString = Input.Substring(++Counter, 2);
                    Counter++;
                    Output += ((char)Hex2Dec(IDOString)).ToString();
                }
                else if (Char == "+")
                {
                    Output += " ";
                }
                else
                {
                    Output += Char;
                }
            }
            return Output;
        }




        public static string TODash(int to)
        {
            string s = "";
            try
            {
                for (int i = 0; i < to; i++)
                {
                    s = s + "- ";
                }
                // Cutting the last char drops the trailing space, so 3 gives "- - -". Zero or a
                // negative count gives an empty string.
                if (s.Length > 1) s = s.Substring(0, s.Length - 1);
            }
            catch (Exception ex)
            {
                Debug.Print("util.TODash: " + ex.Message);
            }
            return s;
        }

        /// <summary>
        /// Writes s into sbd over the inclusive range start..end, padding with spaces when s is
        /// shorter and ignoring extra chars when it is longer: "AB" over 5-8 gives "AB  ". If a
        /// write runs past the array end it throws partway, and positions already written keep
        /// their new values.
        /// </summary>
        public static void InsertSB(char[] sbd, int start, int end, string s)
        {
            try
            {
                if (s == null) // handle null s
                {
                    // The eight-space default still pads any range width, because positions past
                    // its length become spaces.
                    s = "        ";
                }
                char[] cs = s.ToCharArray();
                for (int i = start; i <= end; i++)
                {
                    int j = i - start;
                    if (j < s.Length)
                    {
                        sbd[i] = cs[j];
                    }   // Replace with space vs null
                    else
                    {
                        sbd[i] = ' ';
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.InsertSB: " + ex.Message);
            }

        } // InsertSB

        public static void InsertSB(char[] sbd, int start, int end, char[] cs, int offset)
        {
            try
            {
                // Copies from cs starting at offset, and once cs runs out the remaining positions
                // become spaces. Flip uses this over 0-149 to take a full padded copy before
                // swapping.
                int j = offset;
                for (int i = start; i <= end; i++)
                {
                    if (j < cs.Length)
                    {
                        sbd[i] = cs[j];
                        j++;
                    }
                    else
                    {
                        sbd[i] = ' ';
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Print("util.InsertSB: " + ex.Message);
            }

        } // InsertSB

        // Return the sport name
        public static string TOSport(int i)
        {
            // Codes not listed, such as 4, return an empty string.
            string s = "";
            switch (i)
            {
                case 1: s = "BASEBALL"; break;
                case 2: s = "FOOTBALL"; break;
                case 3: s = "BASKETBALL"; break;
                case 5: s = "HOCKEY"; break;
                case 6: s = "VOLLEYBALL"; break;
                case 7: s = "LACROSSE"; break;
                case 8: s = "SOCCER"; break;
                case 12: s = "WRESTLING"; break;
                case 13: s = "SWIMMING"; break;
                case 16: s = "TENNIS"; break;
                case 21: s = "RODEO"; break;
                case 25: s = "TIMER"; break;

            }

            if (s == "SOFTBALL") s = "BASEBALL";
            return s;
        }


        /// <summary>
        /// Returns true as soon as one reply begins with expect. A tries value of 0 or less sends
        /// nothing and returns false. With an empty expect, any non-empty reply counts as a match.
        /// </summary>
        public static bool Send_Command(Stream stream, string cmd, string expect, int tries)
        {
            bool bret = false;
            byte[] expectb = System.Text.Encoding.UTF8.GetBytes(expect);

            // retry up to 'tries' times
            for (; tries > 0 && !bret; tries--)
            {
                // Each try sends the command and waits up to 1000 ms for a reply of at most 128
                // bytes; a reply that starts with the expected text ends the retries.
                byte[] b = Send_Command(stream, cmd, 128, 1000, false);
                if (b.Length != 0)
                {
                    // The loop stops at the first mismatching byte or at the end of the reply; only
                    // a reply that matches the whole expected text counts as success.
                    int i = 0;
                    for (; i < expectb.Length && i < b.Length; i++)
                    {
                        if (b[i] != expectb[i]) break;
                    }
                    bret = (i == expectb.Length);
                }
            }
            return bret;
        } // Send_Command


        /// <summary>
        /// Makes one exchange: drain what is waiting, write cmd as text, then collect the reply
        /// until a read returns 0 or times out. The stream must support read timeouts, because
        /// setting ReadTimeout on one that doesn't throws before anything is sent.
        /// </summary>
        public static byte[] Send_Command(Stream stream, string cmd, int buffer_size, int timeout, bool log)
        {
            int len = 0;
            byte[] buffer = new byte[buffer_size];
            byte[] ret = null;
            string str = "";

            BinaryReader br = new BinaryReader(stream);

            // Clear buffer
            stream.ReadTimeout = 25;
            // With the 25 ms timeout, this loop ends when a read times out and throws, or returns
            // 0. The bytes left from earlier exchanges are discarded so they aren't taken as this
            // command's reply.
            try
            {
                len = -1;
                while (len != 0)
                {
                    len = br.Read(buffer, 0, buffer.Length);
                }
            }
            catch { }

            // Writes UTF-8 without a byte-order mark. Neither this writer nor the reader is
            // disposed; disposing either would close the caller's stream.
            StreamWriter sw = new StreamWriter(stream); 

            br.BaseStream.Flush();

            // An empty cmd sends nothing, which turns the call into drain-then-listen.
            if (cmd.Length > 0) // write out the command
            {
                if (log) str = RemoveSpecialCharacters(cmd);
                sw.Write(cmd);
                sw.Flush();
            }

            // The 10 ms pause gives the device time to start replying before the first timed read.
            Thread.Sleep(10);

            // Set the timeout value to wait for a reply
            br.BaseStream.ReadTimeout = timeout;

            int offset = 0;
            try
            {
                len = -1;
                // Reads append at offset until the buffer is full, when a read with count 0
                // returns 0, or until a timeout throws. The reply is therefore capped at
                // buffer_size bytes, and any remainder is left for the next drain.
                while (len != 0)
                {
                    len = br.Read(buffer, offset, buffer.Length - offset);
                    if (len > 0) offset += len;
                }
            }
            catch { }

            // Copy the bytes received into a new byte array
            ret = new byte[offset];
            Array.Copy(buffer, ret, offset);
            // When logging, both the command and the reply are printed with non-printable
            // characters removed, so CR and LF don't show.
            if (log)
            {
                Debug.Print(str + " " + RemoveSpecialCharacters(Encoding.ASCII.GetString(ret)));
            }

            return ret;
        } // Send_Command


        // This function takes the Modem into command mode
        public static bool AT_CommandMode(Stream stream)
        {
            bool bret = false;
            int i = 0;
            // Sends "+++" up to 15 times and succeeds only on a reply that starts with 'O', 'K'
            // and a carriage return. Each failed attempt adds a 1 s pause on top of the 500 ms
            // reply wait, so a device that never answers holds the caller for over 15 seconds.
            while ((i < 15) && (!bret)) // tries
            {
                byte[] br = Send_Command(stream, "+++", 256, 500, false);

                // TO BE SURE OF COMMAND MODE - Trying to prevent leaving the unit in an unusable state
                if ((br.Length >=3) && (br[0] == 'O') && (br[1] == 'K') && (br[2] == '\r'))
                {
                    bret = true; // Got the response - we're good
                }
                else
                {
                    Thread.Sleep(1000);
                    i++;
                }
            } // if good response, move on

            return bret;
        } // ATCommandMode

        public static byte[] Radio_ReadIRAM(Stream stream, byte addr, byte len)
        {
            byte[] ret = new byte[1];
            byte[] cmd = new byte[4];
            cmd[0] = 0xcc;
            cmd[1] = 0xc0;
            cmd[2] = addr;
            cmd[3] = len;
            ret = Radio_Comm(stream, cmd);
            try
            {
                // A valid reply echoes the 0xcc prefix, the address and the length, and the bytes
                // after those three are returned. Any other reply comes back raw. A reply shorter
                // than three bytes, or a null from Radio_Comm, is caught and returned as it came.
                if ((ret[0] == 0xcc) && (ret[1] == addr) && (ret[2] == len))
                {
                    byte[] data = new byte[ret.Length - 3];
                    System.Array.Copy(ret, 3, data, 0, ret.Length - 3);
                    return data;
                }
                else
                {
                    Debug.Print("Radio_ReadIRAM Failed");
                    return ret;
                }
            }
            catch
            {
                Debug.Print("Radio_ReadIRAM Failed");
                return ret;
            }
        } // Radio_ReadIRAM

        // This function sends and receives DTS commands
        private static byte[] Radio_Comm(Stream stream, byte[] cmd)
        {
            // len is reset before the reply read below, so if that read throws, an empty array is
            // returned.
            int len = 1;
            // Only one read fills this 16-byte buffer, so at most 16 bytes of a reply are
            // returned, and later bytes are drained by the next call.
            byte[] buffer = new byte[16];
            byte[] ret = null;
            try
            {
                BinaryReader br = new BinaryReader(stream);
                BinaryWriter bw = new BinaryWriter(stream);
                br.BaseStream.Flush();
                br.BaseStream.ReadTimeout = 100; // timeout value to wait for a reply
                try
                {
                    br.BaseStream.ReadTimeout = 100; // timeout value to wait for a reply
                    bool done = false;
                    // The drain loop ends when Read throws or returns 0 at end of stream.
                    while (!done)
                    {
                        try
                        {
                            len = br.BaseStream.Read(buffer, 0, buffer.Length);
                            if (len == 0) done = true;
                        }
                        catch
                        {
                            done = true;
                        }

                    }
                }
                catch { }

                // write out the command
                bw.Write(cmd);
                bw.Flush();

                // After the 25 ms sleep there is a single read with a 25 ms timeout. A reply that
                // arrives in pieces returns only what was there at that read.
                Thread.Sleep(25); // give it time to respond

                br.BaseStream.ReadTimeout = 25; // timeout value to wait for a reply
                len = 0;
                try
                {
                    len = br.BaseStream.Read(buffer, 0, buffer.Length);
                }
                catch { }

                // Copy the bytes received into a new byte array
                ret = new byte[len];
                Array.Copy(buffer, ret, len);

            }
            catch (Exception ex)
            {
                // If the write or reader setup throws, ret stays null. The Radio_ callers index or
                // test that null inside their own try blocks and report failure.
                Debug.Print("Modem_Comm Failed " + ex.Message);
            }
            return ret;
        } // Radio_Comm

        //  This function is used to reset the modem
        public static void Radio_Reset(Stream stream)
        {
            // This two-byte command is written with no reply read and no check.
            // Radio_EnterCommandMode follows it with a 300 ms wait before talking to the radio
            // again.
            byte[] cmd = new byte[2];
            cmd[0] = 0xcc;
            cmd[1] = 0xff;

            try
            {
                BinaryWriter bw = new BinaryWriter(stream);
                bw.Write(cmd);
                bw.Flush();
            }
            catch (Exception ex)
            {
                Debug.Print("Modem_Reset Failed " + ex.Message);
            }
        } // Radio_Reset

        public static bool Radio_EnterCommandMode(Stream stream)
        {
            bool bret = false;
            // The reset and the 300 ms wait come first, so the AT command reaches a radio that has
            // just restarted.
            Radio_Reset(stream);
            Thread.Sleep(300);

            byte[] cmd = new byte[6] { (byte)'A', (byte)'T', (byte)'+', (byte)'+', (byte)'+', 0x0D };

            var retval = Radio_Comm(stream, cmd);

            try
            {
                // Success needs an exact four-byte reply. A longer or shorter reply, or a null
                // from Radio_Comm, gives false.
                if ((retval.Length == 4) && (retval[0] == 0xcc) && (retval[1] == 0x43) && (retval[2] == 0x4f) && (retval[3] == 0x4d))
                {
                    bret = true;
                }
            }
            catch { }
            return bret;
        } // Radio_EnterCommandMode


        public static bool Radio_ExitCommandMode(Stream stream)
        {
            bool bret = false;
            // Sends the 0xcc prefix, then "ATO" and a carriage return.
            byte[] cmd = new byte[5] { 0xcc, (byte)'A', (byte)'T', (byte)'O', 0x0D };
            byte[] retval = Radio_Comm(stream, cmd);
            try
            {
                // As on entry, only an exact four-byte reply with these fixed values counts. Any
                // other reply leaves the result false.
                if ((retval.Length == 4) && (retval[0] == 0xcc) && (retval[1] == 0x44) && (retval[2] == 0x41) && (retval[3] == 0x54))
                {
                    bret = true;
                }
            }
            catch
            {
            }
            return bret;
        } // Radio_ExitCommandMode


        // This function reads from the dts modem registers
        public static byte[] Radio_Read(Stream stream, byte addr, byte len)
        {
            byte[] ret = new byte[1];
            byte[] cmd = new byte[4];
            cmd[0] = 0xcc;
            cmd[1] = 0xc0;
            cmd[2] = addr;
            cmd[3] = len;
            ret = Radio_Comm(stream, cmd);
            try
            {
                // Same echo check as Radio_ReadIRAM: the three header bytes are stripped from a
                // valid reply, and any other reply is returned raw.
                if ((ret[0] == 0xcc) && (ret[1] == addr) && (ret[2] == len))
                {
                    byte[] data = new byte[ret.Length - 3];
                    System.Array.Copy(ret, 3, data, 0, ret.Length - 3);
                    return data;
                }
                else
                {
                    Debug.Print("Radio_Read Failed");
                    return ret;
                }
            }
            catch
            {
                Debug.Print("Radio_Read Failed");
                return ret;
            }

        } // Radio_Read

        // This function sets the DTS Channel
        public static void Radio_SetChan(Stream stream, byte val)
        {
            // Four-byte write carrying the channel value. The reply is checked only for the 0xcc
            // prefix and the echoed register byte, and byte 2 is logged as the value the radio
            // reports. Nothing is returned, so a caller learns of failure only from the debug
            // output.
            byte[] cmd = new byte[4];
            cmd[0] = 0xcc;
            cmd[1] = 0x0b;
            cmd[2] = 0x41;
            cmd[3] = val;
            byte[] ret = Radio_Comm(stream, cmd);
            try
            {
                if ((ret[0] == 0xcc) && (ret[1] == 0x41))
                {
                    Debug.Print("Radio_SetChan Value = 0x" + ret[2].ToString("X2"));
                }
                else
                {
                    Debug.Print("Radio_SetChan Failed");
                }
            }
            catch
            {
                Debug.Print("Radio_SetChan Failed");
            }

        } // Radio_SetChan

        // This function sets the DTS SysID
        public static void Radio_SetSysID(Stream stream, byte val)
        {
            // Same write pattern as Radio_SetChan with a different register byte. A reply shorter
            // than three bytes throws on ret[2] inside the try and is logged as a failure.
            byte[] cmd = new byte[4];
            cmd[0] = 0xcc;
            cmd[1] = 0x0b;
            cmd[2] = 0x76;
            cmd[3] = val;
            byte[] ret = Radio_Comm(stream, cmd);
            try
            {
                if ((ret[0] == 0xcc) && (ret[1] == 0x76))
                {
                    Debug.Print("Radio_SetSysID Value = 0x" + ret[2].ToString("X2"));
                }
                else
                {
                    Debug.Print("Radio_SetSysID Failed");
                }
            }
            catch
            {
                Debug.Print("Radio_SetSysID Failed");
            }
        } // Radio_SetSysID

        public static void Radio_SetAnt(Stream stream, byte ant)
        {
            // Three-byte command. Success also needs the radio to echo back the same antenna value
            // that was sent.
            byte[] cmd = new byte[3];
            cmd[0] = 0xcc;
            cmd[1] = 0x26;
            cmd[2] = ant;
            byte[] retval = Radio_Comm(stream, cmd);
            try
            {
                if ((retval[0] == 0xcc) && (retval[1] == 0x26) && (retval[2] == cmd[2]))
                {
                    Debug.Print("Radio_SetAnt Value = 0x" + retval[2].ToString("X2"));
                }
                else
                {
                    Debug.Print("Radio_SetAnt Failed");
                }
            }
            catch
            {
                Debug.Print("Radio_SetAnt Failed");
            }

        } // Radio_SetAnt

        // Return a char array of the binary digits of the value
        public static char[] FromHexToBinary(byte hexValue)
        {
            // Gives the binary digits without leading zeros: 5 gives "101" and 0 gives "0", so the
            // length is anywhere from 1 to 8.
            string stringValue = Convert.ToString(hexValue, 2);
            return stringValue.ToCharArray();
        }

        // Returns a copy of the array without its first endIndex elements
        public static T[] RemoveFromStart<T>(T[] originalArray, int endIndex)
        {
            // An endIndex of 0 gives a full copy, and one equal to the length gives an empty
            // array: {1,2,3,4} with 1 gives {2,3,4}. A null array throws on Length before the
            // range check.
            if (endIndex < 0 || endIndex > originalArray.Length)
                throw new ArgumentOutOfRangeException("endIndex", "Index is out of range.");

            int newArraySize = originalArray.Length - endIndex;
            T[] newArray = new T[newArraySize];
            Array.Copy(originalArray, endIndex, newArray, 0, newArraySize);
            return newArray;
        }

    }
}
