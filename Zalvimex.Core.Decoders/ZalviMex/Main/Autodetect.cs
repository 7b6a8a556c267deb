/*
 * Reads the first two bytes of each packet as a two-character sport code and keeps one decoder for
 * the sport currently being received. When a known code differs from the current one, it publishes
 * the sport's vendor value on AutodetectCode, disposes the previous decoder and builds a fresh one
 * from the table. Every packet, including the one that caused the switch, is then decoded by the
 * selected decoder. The selected decoder and its code are instance state shared by Decode and
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class Autodetect : DecoderCommon, IAutodetectDecoder
  {

    /// <summary>
    /// Emits the VendorSport value as an int only when the selected sport changes, not on every
    /// packet.
    /// </summary>
    public ISubject<int> AutodetectCode { get; set; } = new Subject<int>();

    /// <summary>
    /// Each entry pairs a factory with its vendor sport, so a switch always gets a new decoder with
    /// a new SportType; baseball/softball and hockey/lacrosse share one decoder class, told apart
    /// by the EventType given to the constructor.
    /// </summary>
    private readonly Dictionary<string, Tuple<Func<IDecoder>, VendorSport>> _decoders = new Dictionary<string, Tuple<Func<IDecoder>, VendorSport>>
    {
      {"01", new Tuple<Func<IDecoder>, VendorSport>(() => new BaseballSoftballDecoder(EventType.Baseball), VendorSport.ZalvimexSBData_Baseball)},
      {"02", new Tuple<Func<IDecoder>, VendorSport>(() => new FootballDecoder(), VendorSport.ZalvimexSBData_Football)},
      {"03", new Tuple<Func<IDecoder>, VendorSport>(() => new BasketballDecoder(), VendorSport.ZalvimexSBData_Basketball)},
      {"04", new Tuple<Func<IDecoder>, VendorSport>(() => new BaseballSoftballDecoder(EventType.Softball), VendorSport.ZalvimexSBData_Softball)},
      {"05", new Tuple<Func<IDecoder>, VendorSport>(() => new HockeyLacrosseDecoder(EventType.Hockey), VendorSport.ZalvimexSBData_Hockey)},
      {"06", new Tuple<Func<IDecoder>, VendorSport>(() => new VolleyballDecoder(), VendorSport.ZalvimexSBData_Volleyball)},
      {"07", new Tuple<Func<IDecoder>, VendorSport>(() => new HockeyLacrosseDecoder(EventType.Lacrosse), VendorSport.ZalvimexSBData_Lacrosse)},
      {"08", new Tuple<Func<IDecoder>, VendorSport>(() => new SoccerDecoder(), VendorSport.ZalvimexSBData_Soccer)},
      {"12", new Tuple<Func<IDecoder>, VendorSport>(() => new WrestlingDecoder(), VendorSport.ZalvimexSBData_Wrestling)},
      {"13", new Tuple<Func<IDecoder>, VendorSport>(() => new SwimmingDecoder(), VendorSport.ZalvimexSBData_Swimming)},
      {"16", new Tuple<Func<IDecoder>, VendorSport>(() => new TennisDecoder(), VendorSport.ZalvimexSBData_Tennis)},
      {"24", new Tuple<Func<IDecoder>, VendorSport>(() => new WaterPoloDecoder(), VendorSport.ZalvimexSBData_Waterpolo)},
      {"28", new Tuple<Func<IDecoder>, VendorSport>(() => new GenericDecoder(), VendorSport.ZalvimexSBData_Generic)}
    };

    public Sport Decode(byte[] packet)
    {
      // The packet needs at least two bytes; each byte is cast straight to a char, so ASCII bytes
      // '0' and '3' give the key "03", which selects basketball.
      string key = $"{(char)packet[0]}{(char)packet[1]}";
      if (!String.IsNullOrEmpty(key))
      {
        // A repeated code keeps the existing decoder and its state, and an unknown code leaves the
        // previous selection in place.
        if (_selectedCode != key && _decoders.TryGetValue(key, out var autodetect))
        {
          _selectedCode = key;
          // Subscribers are told of the new sport before the old decoder is disposed and the new
          // one is created.
          AutodetectCode.OnNext((int)autodetect.Item2);
          _selectedDecoder?.Dispose();
          _selectedDecoder = autodetect.Item1();
        }
      }

      // Returns null until a packet with a known code has been seen.
      return _selectedDecoder?.Decode(packet);
    }

    private IDecoder _selectedDecoder;
    private string _selectedCode;
    /// <summary>
    /// Disposes the currently selected decoder as well as the base resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      _selectedDecoder?.Dispose();
      base.Dispose(disposing);
    }
  }
}
