/*
 * Picks a sport decoder from bits 5 and 6 of each packet's first byte and passes the packet to it.
 * The decoder is kept across calls. It is replaced only when a different registered code arrives,
 * and the old one is disposed first. An unregistered code keeps whatever decoder was already
 * chosen.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace Zalvimex.Core.Decoders.Funtronix.Main
{
	internal class Autodetect : DecoderCommon, IAutodetectDecoder
	{
		public ISubject<int> AutodetectCode { get; set; } = new Subject<int>();

		private readonly Dictionary<int, Func<IDecoder>> AutoDetectDecoderMapRegistrations = new Dictionary<int, Func<IDecoder>>()
		{
			{ 0x40, () => new BasketballDecoder() },
			{ 0x00, () => new SoccerDecoder() },
			{ 0x20, () => new VolleyballDecoder() }
		};


		/// <summary>
		/// Starts at -1, which no masked code can equal, so the first registered code always
		/// creates a decoder.
		/// </summary>
		private int _selectedCode = -1;
		private IDecoder _selectedDecoder;

		public Sport Decode(byte[] packet)
		{
			// Masking with 0x60 keeps only bits 5 and 6. For example, 0x4B & 0x60 = 0x40, which
			// selects basketball.
			var first = packet[0] & 0x60; // strip off the 1st count and check header byte 0110xxxx
			if (_selectedCode != first && AutoDetectDecoderMapRegistrations.TryGetValue( first, out Func<IDecoder> d ) )
			{
				_selectedCode = first;
				_selectedDecoder?.Dispose();
				_selectedDecoder = d();
			}

			// Returns null until a packet carrying a registered code has been seen.
			return _selectedDecoder?.Decode(packet) ;
		}


		protected override void Dispose(bool disposing)
		{
			_selectedDecoder?.Dispose();
			base.Dispose(disposing);
		}
	}
}
