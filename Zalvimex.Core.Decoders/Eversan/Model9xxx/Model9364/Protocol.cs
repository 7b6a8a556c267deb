/*
 * Binds a decoder to ProtocolBase, passing 129 as the second argument.
 */
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9364
{
  public class Protocol : ProtocolBase
  {
    public Protocol(IDecoder decode) :base(decode, 129)
    {
    }
  }
}
