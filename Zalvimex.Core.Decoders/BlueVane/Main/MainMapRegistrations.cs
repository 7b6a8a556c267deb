/*
 * Registers two BlueVane basketball vendor codes that share BlueVaneProtocol framing but use
 * different decoders. Each factory call builds a new protocol and decoder, so no decoded state
 * carries over between instances.
 */
using System.Collections.Generic;
using System;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.BlueVane.Main
{
    using Entities = Core.Entities;

    internal static class MainMapRegistrations
    {
        internal static readonly Dictionary<Entities.VendorSport, Func<IProtocol>> 
            ProtocolMapRegistrations = new Dictionary<Entities.VendorSport, Func<IProtocol>>
            {
                { Entities.VendorSport.BlueVane_Basketball, ()=> new BlueVaneProtocol(new BasketballDecoder()) },
                { Entities.VendorSport.BlueVane_Basketball_SwappedTeamsInfo, ()=> new BlueVaneProtocol(new BasketBallDecoderSwappedTeamsInfo()) }
            };
    }
}
