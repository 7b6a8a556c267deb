/*
 * Pairs a decoder with the shared frame splitter, using 131 as the frame marker byte.
 */
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9775_9694
{

    public class Protocol : ProtocolBase
    {

        public Protocol(IDecoder decode) : base(decode,131)
        {
        }
    }
}
