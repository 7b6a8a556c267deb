/*
 * Runs the shared Anatec framing with frames expected to be WIRELESS_PACKET_SIZE (23) bytes long.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Anatec.Main
{
    public class AnatecWirelessProtocol : AnatecProtocolBase
    {
        public AnatecWirelessProtocol(IDecoder decoder) : base(decoder, WIRELESS_PACKET_SIZE)
        {
        }
    }
}
