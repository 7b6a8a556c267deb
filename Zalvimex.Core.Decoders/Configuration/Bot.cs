/*
 * Holds per-connection decoding state: the receive buffer that protocols consume frame by frame,
 * the latest Sport, vendor settings and counters. Error carries a failure to OnProtocolPacketError
 * subscribers, tagged with the bot number and, as the protocols use it, the protocol's type name.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Entities;
using System;

namespace Zalvimex.Core.Decoders.Configuration
{
    public class Bot:IDisposable
    {
        #region Fields
        private uint _validPacketCount;

        private bool _validpacket;
        private int _validcnt;
        public int Botnum = -1;
        public char[] SbData = new char[150];

 

        public byte[] DakPacket = new byte[0];
    
 
        public int BufferMax = 2048;
        /// <summary>
        /// Starts empty. FramePackage implementations replace it with a shorter array after each
        /// frame is taken off.
        /// </summary>
        public byte[] Buffer = new byte[0];

        public Sport Sport { get; set; }


        public uint PacketErrors { get; set; }
        public uint ProtocolErrors { get; set; }


        public uint ValidPacketsCount
        {
            get { return _validPacketCount; }
            set { _validPacketCount = value; }
        }

        public int Channel { get; set; }
 

        public VendorProtocol SbVendor;
        public VendorSport VendorSport;
        public int VendorCode;
        public int AutoDetectCode;

        public bool ValidPacket
        {
            get { return _validpacket; }
            // Setting true adds one valid packet and refills _validcnt to ValidCountMax. Setting
            // false only clears the flag and leaves the counter as it was.
            set
            {
                if (value == true)
                {
                    _validPacketCount++;
                    _validcnt = ValidCountMax;
                }
                _validpacket = value;
            }
        }

        public static int ValidCountMax = 40;
        public static int DataCountMax = 70;

        #endregion

        public void Dispose()
        {
           
        }
    }




    public class Error
    {
        public int Botnum { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public Error(string message, int botNum, Exception exception)
        {
            Botnum = botNum;
            Message = message;
            Exception = exception;
        }
    }
}
