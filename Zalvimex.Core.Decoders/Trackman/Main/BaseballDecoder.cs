/*
 * Turns each packet's bytes into text and parses it as JSON into PitchModel. Text that does not
 * parse on its own is appended to pending text and parsed again, so a message split across packets
 * can still be read. Only the pitch speed is kept, in one BaseballSoftball object shared by all
 * calls.
 */
namespace Zalvimex.Core.Decoders.Trackman.Main
{
	using Newtonsoft.Json;
	using System;
	using System.Text;
	using Zalvimex.Core.Decoders.Contracts;
	using Zalvimex.Core.Decoders.Utilities;

	/// <summary>
	///     Decodes Baseball Packets
	/// </summary>
	public class BaseballDecoder : DecoderCommon, IDecoder
	{
		private const int MAX_RETRY_TIMES = 4;
		private readonly BaseballSoftball _sport;
		/// <summary>
		/// Text of earlier packets that did not parse yet; it is cleared on a successful parse or
		/// when the retry limit is reached.
		/// </summary>
		private string _data;
		private int _retryTimes;

		public BaseballDecoder()
		{
			_sport = new BaseballSoftball();
		}

		/// <summary>
		///     Decode the Pitch Data Sent by Trackman
		/// </summary>
		/// <param name="packet">Packet Received</param>
		/// <returns>Sport Object with Pitch Data</returns>
		public Sport Decode(byte[] packet)
		{
			var data = new StringBuilder();

			foreach (var b in packet)
			{
				data.Append(Ascii(b));
			}

			var stringData = data.ToString();

			var pitchSetting = this.Convert(stringData);

			if (pitchSetting == null)
			{
				this._data += stringData;
				pitchSetting = this.Convert(this._data);
			}

			if (pitchSetting != null)
			{
				// Keeps only the part before the first '.', so "87.4" gives "87"; a missing Pitch
				// or Speed gives an empty string.
				var speed = pitchSetting.Pitch?.Speed?.Split('.');
				_sport.PitchSpeed = speed != null ? speed[0] : string.Empty;
				this._data = string.Empty;
				_retryTimes = 0;
			}

			// A success leaves the counter at 1, so the fourth failing call in a row finds it at 4
			// and drops the pending text, including its own packet's text.
			if (_retryTimes == MAX_RETRY_TIMES)
			{
				this._data = string.Empty;
				_retryTimes = 0;
			}
			_retryTimes++;

			return _sport;
		}

		private PitchModel Convert(string data)
		{
			try
			{
				var settings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore,
					DefaultValueHandling = DefaultValueHandling.Populate
				};
				return JsonConvert.DeserializeObject<PitchModel>(data, settings);
			}
			catch (Exception)
			{
				// Any parse failure becomes null, which Decode treats as an incomplete message.
				return null;
			}
		}
	}

	class PitchModel
	{
		public DateTime Time { get; set; }
		public Pitch Pitch { get; set; }
	}

	class Pitch
	{
		public DateTime TrackStartTime { get; set; }
		public string Speed { get; set; }
	}
}
