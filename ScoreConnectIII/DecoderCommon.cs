/*
 * Static helpers that turn raw bytes from scoreboard controller protocols into single display
 * characters by reading seven-segment patterns, hex or BCD nibbles, ASCII with the high bit
 * cleared, and period, penalty and outs codes. They also write into fixed positions of a shared
 * char buffer, sbdata: camera at 98, bot number at 132–137 and timestamp at 138–149. They read
 * half-inning columns 30–49 to work out the inning and whether it is the top or bottom half. The
 * checksum helpers add or XOR byte ranges. Most helpers catch their own exceptions and return a
 * blank or a partial result. The nested VarsityClock rounds TimeSpans and passes run state and
 * time to an RTClock.
 */
using System;
using System.Diagnostics;
using System.Threading;
using static Util;
using static ConfigData;
using Debug = Util.Debug;

public class DecoderCommon
{

/// <summary>
/// With Conditional("DEBUG"), calls to this method and the evaluation of their arguments are
/// removed from non-DEBUG builds.
/// </summary>
[Conditional("DEBUG")]
public static void DebugPrintTime(string txt,int t)
{
// t is in milliseconds. For example, 83456 prints "01:23.456". Hours are not printed, so 3,700,000
// ms shows as "01:40.000".
TimeSpan ts=new System.TimeSpan(0,0,0,0,t);
int m=ts.Minutes;
int s=ts.Seconds;
int ms=ts.Milliseconds;
Debug.Print(txt+" "+m.ToString("D2")+":"+s.ToString("D2")+"."+ms.ToString("D3"));
}



public static char[] tissot_clock(string s)
{
// The result always has five chars. If parsing fails partway, whatever was copied so far is
// returned.
char[] clock="00:00".ToCharArray();
try {
 string[] sarr=s.Split('.');
 if (sarr.Length==1) {
  string[] barr=sarr[0].Split(':');
  // Takes "m:s". For example, "5:07" gives the "c" string "00:05:07", and chars 3–7 give "05:07".
  // Seconds above 59 carry into the minutes.
  TimeSpan ts=new System.TimeSpan(0,0,Util.ival(barr[0]),Util.ival(barr[1]),0);
  char[] chart=ts.ToString("c").ToCharArray();
  for(int i=0;i<5;i++) {
        clock[i]=chart[i+3];
  } 
  clock[2]=':';
 } else {
  // Takes "s.t" with t in tenths. The extra 1 ms keeps the fraction non-zero, because the "c"
  // format leaves out fractional seconds when they are zero. Without it, "8.0" would give
  // "00:00:08" and the copy below would run past the end. For example, "8.3" gives
  // "00:00:08.3010000".
  TimeSpan ts=new System.TimeSpan(0,0,0,Util.ival(sarr[0]),Util.ival(sarr[1])*100+1);
  char[] chart=ts.ToString("c").ToCharArray();
  // Copies chars 6–9 ("08.3"). clock[4] still holds the '0' from the initial value until it is
  // blanked below.
  for(int i=0;i<4;i++) {
        clock[i]=chart[i+6];
  }
  clock[2]='.';
 }
 // Blanks a leading zero, so " 5:07" and " 8.3 " are the final forms.
 if (clock[0]=='0') clock[0]=' ';
 if (clock[2]=='.') clock[4]=' ';
} catch(Exception) {}
return(clock);
}


public static void add_botnum(char[] sbdata, int botnum)
{
try {
// Writes uppercase hex padded to six digits, so 255 becomes "0000FF". Only the first six chars are
// copied, so a wider value (or a negative one, which gives eight digits) is cut at the left end.
char[] n=botnum.ToString("X6").ToCharArray();
for(int i=0;i<6;i++) sbdata[132+i]=n[i];
} catch (Exception e) { Debug.Print("ProtocolDecoders.add_botnum: "+e.Message); }
}



public static void add_timestamp(char[] sbdata)
{
try 
{
char[] n=HexDateTime12.DateTimeToHex(DateTime.UtcNow).ToCharArray();
// Needs sbdata to be at least 150 long. A shorter buffer is logged and may be left partly written.
for (int i=0;i<12;i++) sbdata[138+i]=n[i];
} catch (Exception e) { Debug.Print("ProtocolDecoders.add_timestamp: "+e.Message); }
}


/////////////////////////////////////////////////////////////////////////////////////
//
// Master Period Detection
//
/////////////////////////////////////////////////////////////////////////////////////


public static char EversanPeriod(byte d)
{
// Only the low nibble is checked. For example, 0xF8 gives '1'. Any nibble not listed, including
// 0x0D, leaves the period blank.
char ret=' ';
try { 
 switch(d & 0x0F) {
  case 0x08: ret='1';	// 1st P
     break;
  case 0x0C: ret='2';	// 2nd P
     break;
  case 0x0E: ret='3';	// 3rd P
     break;
  case 0x0F: ret='4';	// 4th P
     break;
  case 0x0D: break;	// blank
 }
} catch(Exception e) { Debug.Print("ProtocolDecoders.EversanPeriod: "+e.Message); }
return(ret);
}



public static char Dak3000Period(byte d)
{
// Matches the whole byte. Values not listed give a blank.
char ret=' ';
switch(d)
{
case 1: ret='1'; break;
case 67: ret='2'; break;
case 7: ret='3'; break;
case 15: ret='4'; break;
}
return(ret);
}


public static void add_camera(char[] sbdata, int camera)
{
try
{
// Only the first char is written, so camera 12 gives '1'. A negative camera would start with '-',
// and that is blanked along with zero.
char[] n=camera.ToString().ToCharArray(); 
if (camera<=0) n[0]=' ';
sbdata[98]=n[0];
} catch (Exception e) { Debug.Print("ProtocolDecoders.add_camera: "+e.Message); }
}



/////////////////////////////////////////////////////////////////////////////////////
//
// ASCII
//
/////////////////////////////////////////////////////////////////////////////////////

//
// Convert 0 to ' ' if slz set
//

public static char ascii(byte d,bool slz)
{
char c=ascii(d);
// Used for leading-zero suppression: a '0' becomes a space only when slz is set.
if (slz && c=='0') c=' ';
return(c);
}


public static char ascii(byte d)
{
char sb=' ';
try {
// Only printable ASCII (0x20–0x7E) passes. Control bytes and 0x7F or higher become a space.
if (d>=0x20 && d<0x7F) sb=(char)d;
} catch (Exception e) { Debug.Print("ProtocolDecoders.ascii: "+e.Message); }
return (sb);
}


public static char Eversan_ascii(byte d)
{
char sb=' ';
try {
// Clears bit 7 before the printable check, so 0xB1 reads as '1'. A ':' is also shown as a blank.
sb=ascii((byte)(d&0x7F)); 
if (sb==':') sb=' ';
} catch (Exception e) { Debug.Print("ProtocolDecoders.eversan_ascii: "+e.Message); }
return (sb);
}


public static char OES_ascii(byte d)
{
char sb=' ';
try {
sb=ascii((byte)(d&0x7F)); 
if (sb==':') sb=' ';
} catch (Exception e) { Debug.Print("ProtocolDecoders.OES_ascii: "+e.Message); }
return (sb);
}


public static char Spectrum_ascii(byte d)
{
char sb=' ';
try {
// Same decoding as Eversan_ascii and OES_ascii.
sb=ascii((byte)(d&0x7F)); 
if (sb==':') sb=' ';
} catch (Exception e) { Debug.Print("ProtocolDecoders.Spectrum_ascii: "+e.Message); }
return (sb);
}


public static char Spectrum_ascii2(byte d)
{
char sb=' ';
try {
sb=ascii((byte)(d&0x7F)); 
// Also blanks 'F', which the other Spectrum variant keeps.
if (sb=='F') sb=' ';
if (sb==':') sb=' ';
} catch (Exception e) { Debug.Print("ProtocolDecoders.Spectrum_ascii: "+e.Message); }
return (sb);
}


public static char OES_Timouts(byte d)
{
char sb=' ';
try
{
// Reads bits 2–3 only. All four values are listed, so the result is always a digit from '0' to
// '3'.
switch(d & 0x0C)
 {
 case 0x00: sb='0'; break;
 case 0x04: sb='1'; break;
 case 0x08: sb='2'; break;
 case 0x0C: sb='3'; break;
 }
} catch (Exception e) { Debug.Print("ProtocolDecoders.OES_Timeouts: "+e.Message);}
return sb;
}


public static char dec(byte d, int n, int digits, bool blankleft)
{
try
{
 // Pads d with zeros to digits places. n counts from the right: the index |n-(digits-1)| makes n=0
 // the last char.
 string D="D"+digits.ToString();
 char[] array=d.ToString(D).ToCharArray();
 if (blankleft && digits>1) 
  {
  int i=0;
  bool blanked=false;
  // Blanks leading zeros until the first non-zero digit, and never blanks the last place. For
  // example, d=7 with digits=3 gives "  7". n=0 returns '7' and n=2 returns ' '.
  do {
     if (array[i]!='0') blanked=true;
     else if (array[i]=='0') array[i]=' ';
     i++;
  } while(!blanked && i<(digits-1));
 }
 return array[Math.Abs(n-(digits-1))];
}
catch (Exception e) { Debug.Print("ProtocolDecoders.dec: "+e.Message); return ' ';}
}


public static char dec(byte d, int i)
{
try
{
// i=0 picks the ones digit and i=1 the tens digit. For example, 47 gives '7' and '4'. An index out
// of range is logged and gives a blank.
return d.ToString("D2").ToCharArray()[Math.Abs(i-1)];
}
catch (Exception e) { Debug.Print("ProtocolDecoders.dec: "+e.Message); return ' ';}
}


public static char dec3(byte d, int i)
{
try
{
// Three-digit form: i=0 is ones, i=1 tens, i=2 hundreds.
return d.ToString("D3").ToCharArray()[Math.Abs(i-2)];
}
catch (Exception e) { Debug.Print("ProtocolDecoders.dec: "+e.Message); return ' ';}
}


public static char digit4000(byte d)
{
char sb=' ';
try {
// The whole byte is matched with no masking. Patterns not listed fall through to a blank.
switch (d) 
        {
        case 0x40:  sb='0'; 
        break;
        case 0x79:  sb='1'; 
        break;
        case 0x24:  sb='2'; 
        break;
        case 0x30:  sb='3'; 
        break;
        case 0x19:  sb='4'; 
        break;
        case 0x12:  sb='5'; 
        break;
        case 0x02:  sb='6'; 
        break;
        case 0x78:  sb='7'; 
        break;
        case 0x00:  sb='8'; 
        break;
        case 0x18:  sb='9'; 
        break;
        case 0xFF:  sb=' '; 
	break;
	}
} catch (Exception e) { Debug.Print("ProtocolDecoders.digit4000: "+e.Message); }

return sb;
}


public static char digit(byte d)
{
//7-segment display to ascii

char sb=' ';
try {
// Bit 7 is cleared first, so a pattern with bit 7 set still decodes. Unknown patterns give a
// blank.
switch ((byte)(d & 0x7F))
	{
        case 0x3F:  sb='0'; 
        break;
        case 0x06:  sb='1'; 
        break;
        case 0x5B:  sb='2'; 
        break;
        case 0x4F:  sb='3'; 
        break;
        case 0x66:  sb='4'; 
        break;
        case 0x6D:  sb='5'; 
        break;
        case 0x7D:  sb='6'; 
        break;
        case 0x07:  sb='7'; 
        break;
        case 0x7F:  sb='8'; 
        break;
        case 0x67:  sb='9'; 
        break;
        case 0x6F:  sb='9'; // f for 6-7?? 12/9/2017
        break;
        case 0x00:  sb=' '; 
        break;
	}
} catch (Exception e) { Debug.Print("ProtocolDecoders.digit: "+e.Message); }
return sb;
}

public static char digitNB(byte d)
{
//like digit, with default '0' instead of ' '

char sb='0';
try {
// Same table as digit, but unknown or blank patterns give '0'. This suits places that must always
// show a numeral.
switch ((byte)(d & 0x7F))
	{
        case 0x3F:  sb='0'; 
        break;
        case 0x06:  sb='1'; 
        break;
        case 0x5B:  sb='2'; 
        break;
        case 0x4F:  sb='3'; 
        break;
        case 0x66:  sb='4'; 
        break;
        case 0x6D:  sb='5'; 
        break;
        case 0x7D:  sb='6'; 
        break;
        case 0x07:  sb='7'; 
        break;
        case 0x7F:  sb='8'; 
        break;
        case 0x67:  sb='9'; 
        break;
        case 0x6F:  sb='9'; 
        break;
        case 0x00:  sb='0'; 
        break;
	}
} catch (Exception e) { Debug.Print("ProtocolDecoders.digitNB: "+e.Message); }
return sb;
}


/////////////////////////////////////////////////////////////////////////////////////
//
// Nautronics
//
/////////////////////////////////////////////////////////////////////////////////////




public static char[] nautronic_penalty(char penalty)
{
char[] p=new char[2];
p[0]=' '; p[1]=' ';
try 
{
// Turns a single code char into two penalty chars. Any other code gives two blanks.
switch(penalty)
 {
 case '4': p[0]='5'; p[1]=' ';
 break; // pen 5
 case '1': p[0]='2'; p[1]=' ';
 break; // pen 2
 case '3': p[0]='2'; p[1]='2';
 break; // pen 22
 case '5': p[0]='2'; p[1]='5';
 break; // pen 25
 }
} catch {}
return p;
}






public static bool nautronic_digit(byte[] sub, int highlow, int offset, ref char val)
{
bool ret=false;
try
 {
 // The digit sits two bytes past offset. If that index is past the end of sub, the method returns
 // false and val is unchanged. A negative index throws, is caught, and also returns false.
 int x=offset+2;
 if (x<sub.Length)
  {
  // highlow 1 picks the high nibble and 0 the low nibble. A–D and F are blanked, but E is kept as
  // 'E'.
  val=bcd(sub[x],highlow,new char[] {'A','B','C','D','F'});
  ret=true;
  }
 } catch (Exception e) { Debug.Print("ProtocolDecoders.nautronic_digit: "+e.Message);ret=false; }
return(ret);
}


/////////////////////////////////////////////////////////////////////////////////////
//
// Nevco
//
/////////////////////////////////////////////////////////////////////////////////////

public static char nevco_digit(byte d, int i)
{
char c=' ';
try
{
// The nibble is not a plain BCD digit but a table code. For example, 0x9A with i=1 reads '9' and
// gives '5', and with i=0 reads 'A' and gives '6'. Nibbles not in the table (3, 5, 6, 7, B) give a
// blank.
switch (d.ToString("X2").ToCharArray()[Math.Abs(i-1)])
 {
 case '0': c='0'; break;
 case '1': c='1'; break;
 case '2': c='2'; break;
 case '4': c='3'; break;
 case '8': c='4'; break;
 case '9': c='5'; break;
 case 'A': c='6'; break;
 case 'C': c='7'; break;
 case 'D': c='8'; break;
 case 'E': c='9'; break;
 case 'F': c=' '; break;
 }

} catch (Exception e) { Debug.Print("ProtocolDecoders.nevcodigit: "+e.Message); c=' '; }

return c;
}


public static char nevco_shotclock_bcd(byte d, int i)
{
char c;
try
{
// Masking to the low three bits leaves 0–7 in the low nibble, so i=1 always yields '0'. With i=0,
// a 7 is shown blank.
c=((byte)(d & 0x07)).ToString("X2").ToCharArray()[Math.Abs(i-1)];
if (c=='7') c=' ';
if (c=='F') c=' ';
} catch (Exception e) { Debug.Print("ProtocolDecoders.shotclock_bcd: "+e.Message); c=' '; }

return c;
}


/////////////////////////////////////////////////////////////////////////////////////
//
// Fairplay
//
/////////////////////////////////////////////////////////////////////////////////////

public static char FairplayABC(byte d, int p, bool useBCD=true)
{
char c=' ';

char h=' ';
// The two paths count positions in opposite orders. bcdraw treats p=1 as the high nibble, while
// direct indexing of "X2" treats p=0 as the high nibble. This path has no try, so a bad p throws
// to the caller.
if (useBCD) h=bcdraw(d,p);
else h=d.ToString("X2")[p];

switch(h)
	{
	case 'A': c='1'; break;
	case 'B': c='2'; break;
	case 'C': c='3'; break;
	}

return c;
}


public static char FairplayOuts(byte d)
{
char c=' ';
// The whole byte is matched against three patterns. Anything else gives a blank.
switch(d)
 {
 case 0xbf: c='0';break;
 case 0x86: c='1';break;
 case 0xdb: c='2';break;
 
 }
return c;
}



/////////////////////////////////////////////////////////////////////////////////////
//
// General Functions
//
/////////////////////////////////////////////////////////////////////////////////////

public static char blanktozero(char c)
{
char ret='0';
if (c!=' ') ret=c;
return(ret);
}



public static char blankzero(char c,char hundreds)
{
char ret=' ';
// Suppresses a '0' only when the hundreds place is blank. For example, hundreds ' ' with c '0'
// gives ' ', but hundreds '1' keeps '0'.
if (hundreds!=' ') ret=c;
else if (c!='0') ret=c;
return(ret);
}





public static char[] TopBottomInning(char[] sbdata)
{
char[] ret=new char[3];
ret[0]=' '; ret[1]=' '; ret[2]='T';
int t=10;
try {
// Checks inning pairs from 10 down to 1. Inning k has its top at 30+2(k-1) and its bottom one
// place later, and bottom is checked first. t drops once for each empty pair, with a floor of 1.
// For example, if the first filled pair is (46,47) with 47 set, the result is "07" and 'B'. An
// all-blank buffer gives "01" and 'T'.
for (int n=0;n<10;n++)
 {
 if (sbdata[49-n*2]!=' ') {ret[2]='B';break;}
 if (sbdata[48-n*2]!=' ') {ret[2]='T';break;} 
 if (t>1) t--;
 }
char[] c=t.ToString("D2").ToCharArray();
ret[0]=c[0];
ret[1]=c[1];
} catch {}
return ret;
}


public static char TopBottomInning(char[] sbdata, int inning)
{
char ret=' ';
try {
 // Innings outside 1–10 give a blank.
 if (inning>0 && inning<11)
  {
  int j=(inning-1)*2+30;
  // Uses the same column layout. A filled first slot gives 'B' even over 'T'. A blank first slot
  // with a filled second slot gives a blank.
  if (sbdata[j+1]==' ') ret='T';
  if (sbdata[j]!=' ') ret='B';
  }
 } catch {}

return ret;
}


public static char TopBottomInning(char[] sbdata, char inning,char outs)
{
// BOMB00 OES Inning Format? new program
char ret=' ';
try {
 // Any change of inning against the number read from sbdata 9–10 gives 'T'. If the inning is the
 // same and the outs are below the value at sbdata[8], the result is 'B'. Otherwise it is blank.
 if (Util.ival(inning)>Util.ival(Util.concat(sbdata,9,10)) ||
     Util.ival(inning)<Util.ival(Util.concat(sbdata,9,10)))
  {
  ret='T';
  } else if (Util.ival(outs) <Util.ival(Util.concat(sbdata,8,8))) {
  ret='B';
  } 
 } catch {}

return ret;
}


public static char[] TopBottomInning2(char[] sbdata) 
{
// codes get turned around between OES and Nevco, default to nevco
char[] ret=new char[3];
ret[0]=' '; ret[1]=' '; ret[2]='T';
int t=10;
try
{
 for (int n=0;n<10;n++)
 {
 // When both halves of a pair are filled, the next inning's top is current, so t is raised. For
 // example, a filled pair (42,43) gives "08" and 'T'. With only 42 filled, the result is "07" and
 // 'B'.
 if (sbdata[48-n*2]!=' ' && sbdata[49-n*2]!=' ') {ret[2]='T';t++;break;}
 if (sbdata[48-n*2]!=' ' && sbdata[49-n*2]==' ') {ret[2]='B';break;}
 if (t>1) t--;
 }
char[] c=t.ToString("D2").ToCharArray();
ret[0]=c[0];
ret[1]=c[1];
} catch (Exception) {}
return ret;
}


public static char maskOneZero(byte d, byte mask)
{
char c='0';
try {
	// Gives '1' if any masked bit is set. For example, d=0x05 with mask 0x04 gives '1'.
	if ((d & mask)!=0) c='1';
	} catch (Exception e) { Debug.Print("ProtocolDecoders.maskOneZero: "+e.Message); }
return c;
}

public static char bcdraw(byte d, int i)
{
try {
// Raw hex nibble with no blanking: i=1 is the high nibble and i=0 the low nibble. Values A–F pass
// through in uppercase.
return d.ToString("X2").ToCharArray()[Math.Abs(i-1)];
} catch (Exception e) { Debug.Print("ProtocolDecoders.bcdraw: "+e.Message); return ' ';}
}

private static char bcd(byte d, int i, char[] blank)
{
char ch;
try 
  {
  ch=d.ToString("X2").ToCharArray()[Math.Abs(i-1)];
  // Blanks the nibble if it matches any char in blank. The first match ends the scan.
  for(int n=0;n<blank.Length;n++) if (blank[n]==ch) {ch=' ';break;}
  
  } catch (Exception e) { Debug.Print("ProtocolDecoders.bcd: "+e.Message); ch=' '; }
return ch;
}



public static char bcd(byte d, int i)
{
char ch;
try 
  {
  ch=d.ToString("X2").ToCharArray()[Math.Abs(i-1)];
  // Nibbles that are not decimal digits (A–F) show as a blank.
  if (ch=='A' || ch=='B' || ch=='C' || ch=='D' || ch=='E' || ch=='F') ch=' ';
  
  } catch (Exception e) { Debug.Print("ProtocolDecoders.bcd: "+e.Message); ch=' '; }
return ch;
}


public static char bcdzeroblank(byte d, int i)
{
char ch;
try 
  {
  ch=d.ToString("X2").ToCharArray()[Math.Abs(i-1)];
  // Any nibble above '9' (A–F) is shown as '0', not as a blank.
  if (ch>'9') ch='0';
  
  } catch (Exception e) { Debug.Print("ProtocolDecoders.bcd: "+e.Message); ch=' '; }
return ch;
}


public static char bcd(byte d, int i, char blank)
{
char ch;
try 
  {
  ch=d.ToString("X2").ToCharArray()[Math.Abs(i-1)];
  // Only the one given char is blanked. For example, blank 'F' turns 0xF3 with i=1 into ' '.
  if (ch==blank) ch=' ';
  } catch (Exception e) { Debug.Print("ProtocolDecoders.bcd: "+e.Message); ch=' '; }
return ch;
}

public static char bcd(byte d, byte mask, int i)
{
// used by MLVA for one char display
char ch;
try 
  {
  // The mask is applied before the nibble is picked, so bits outside mask cannot reach the
  // display.
  ch=((byte)(d & mask)).ToString("X2").ToCharArray()[Math.Abs(i-1)];
  if (ch=='F') ch=' ';
  } catch (Exception e) { Debug.Print("ProtocolDecoders.bcd: "+e.Message); ch=' '; }
return ch;
}




//--------------------------------

public static byte checksum(byte[] buff)
{
int ch=0;
try
  {
  // The int total is cut to its low byte. For example, 0xF0+0x20=0x110 returns 0x10.
  for(int n=0;n<buff.Length;n++) ch+=buff[n];
  } catch (Exception e) { Debug.Print("PacketDecoders.checksum: "+e.Message); }
return (byte)ch;
}


//--------------------------------

public static byte checksum(byte[] buff,int start,int cslen)
{
int ch=0;
try
  {
  // Sums from start up to but not including the last cslen bytes, where a trailing checksum field
  // would sit. The result is cut to a byte.
  for(int n=start;n<(buff.Length-cslen);n++) ch+=buff[n];
  } catch (Exception e) { Debug.Print("PacketDecoders.checksum2: "+e.Message); }
return (byte)ch;
}


//--------------------------------

public static int checksum2(byte[] buff,int start,int cslen)
{
int ch=0;
try
  {
  // Same range as the byte version, but the full int total is returned.
  for(int n=start;n<(buff.Length-cslen);n++) ch+=buff[n];
  } catch (Exception e) { Debug.Print("PacketDecoders.checksum2: "+e.Message); }
return ch;
}


//--------------------------------

public static int checksum3(byte[] buff,int start,int cslen)
{
int ch=0;
try
  {
  // Here cslen is an end index (exclusive), not a count of trailing bytes.
  for(int n=start;n<cslen;n++) ch+=buff[n];
  } catch (Exception e) { Debug.Print("PacketDecoders.checksum3: "+e.Message); }
return ch;
}


//--------------------------------

public static ushort checksum4(byte[] buff,int start,int stop)
{
// from start to stop
ushort ch=0;
try
  {
  // stop is included. The ushort total wraps modulo 65536.
  for(int n=start;n<=stop;n++) ch+=buff[n];
  } catch (Exception e) { Debug.Print("PacketDecoders.checksum4: "+e.Message); }
return ch;
}


//--------------------------------

public static byte XORchecksum(byte[] buff,int start,int len)
{
byte ch=0;
try
  {
  // len is an end index (exclusive). If an index is out of range, the XOR built so far is
  // returned.
  for(int n=start;n<len;n++) ch^=buff[n];
  } catch (Exception e) { Debug.Print("PacketDecoders.XORchecksum: "+e.Message); }
return ch;
}

	// ----------------------

public class VarsityClock
	{
	static int clockres=25; // 50 was default worked 11/07 changed 4/2011, changed back 1/11/2017; 
	Thread clock;

	Bot bot;
	Parms parms;
	public bool running;
	bool isplay;
	bool _run;
	/// <summary>
	/// Sets the local flag and passes the value on to rtclock.Run.
	/// </summary>
	public bool run {get {return _run;} set {_run=value; rtclock.Run=_run;}}
	/// <summary>
	/// t is in milliseconds and replaces rtclock's time.
	/// </summary>
	public void Set(int t) { rtclock.Time=new TimeSpan(0,0,0,0,t); }
	
	private TimeSpan RoundTime(TimeSpan ts)
		{
		TimeSpan new_ts;
		int min,sec,dsec;
		// Hours are ignored, because only Minutes is checked.
		if (ts.Minutes>0) // if >0, round up seconds
			{
			min=ts.Minutes;
			sec=ts.Seconds;
			dsec=ts.Milliseconds/100;
			// Rounds seconds up only if at least a tenth of a second remains: 1:05.050 stays 1:05,
			// but 1:05.150 becomes 1:06. 59 seconds plus one carries into the next minute.
			if (dsec>0) sec++;
			new_ts=new System.TimeSpan(0,min,sec);
			} 
		else
			{
			sec=ts.Seconds;
			dsec=ts.Milliseconds/100;
			// Rounds tenths up when whole hundredths remain: 8.345 becomes 8.4, but 8.305 stays
			// 8.3 because the 5 ms is dropped.
			if (ts.Milliseconds/10 > dsec*10) dsec++;
			new_ts=new System.TimeSpan(0,0,0,sec,dsec*100);
			}
		return new_ts;
		}


	private TimeSpan RoundTimeGen2(TimeSpan ts)
		{
		// round seconds up if mills>0
		TimeSpan new_ts;
		int min,sec;
		if (ts.Minutes>0) // if >0, round up seconds
			{
			min=ts.Minutes;
			sec=ts.Seconds;
			// Any leftover millisecond rounds up, so 1:05.001 becomes 1:06.
			if (ts.Milliseconds>0) sec++;
			new_ts=new System.TimeSpan(0,min,sec);
			} 
		else
			{
			sec=ts.Seconds;
			int dsec=ts.Milliseconds/100;
			// Any leftover millisecond lifts the tenth, so 8.301 becomes 8.4. A tenth of 9 becomes
			// 1000 ms, which TimeSpan carries into the next whole second (8.95 becomes 9.0).
			if ((ts.Milliseconds-dsec*100)>0) dsec++;
			new_ts=new System.TimeSpan(0,0,0,sec,dsec*100);
			}
		return new_ts;
		}

	/// <summary>
	/// Created as the object is built, so run and Set can be called right after construction.
	/// </summary>
	RTClock rtclock=new RTClock();
	
    public VarsityClock() {}



	}
}
