/*
 * Runs the shared Anatec framing with frames expected to be NORMAL_PACKET_SIZE (13) bytes long.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Anatec.Main
{
    public class AnatecProtocol : AnatecProtocolBase
    {
        public AnatecProtocol(IDecoder decoder) : base(decoder, NORMAL_PACKET_SIZE)
        {
        }
    }
}
