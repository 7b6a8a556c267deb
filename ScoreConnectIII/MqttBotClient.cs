/*
 * Publishes a bot's scoreboard data to an MQTT broker through BrokerService. StartMqttClient
 * creates the broker and a background task that waits on a semaphore added to
 * Bot.SBData_Lock_Local and, on each release or after two seconds, sends the bot's sbdata and a
 * JSON form of its sport object. It also installs a callback that forwards raw buffers stamped
 * with a two-minute window start. DisposeSafelyResources cancels the task and tears down the
 * semaphore and broker that StartMqttClient set up.
 */
using static ConfigData;
using static Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

	public abstract class MqttBotClient
	{
		private const int MAX_RAW_DATA_TIME = 2; // Minutes

		protected SemaphoreSlim _mqttSemaphore;
		protected BrokerService _brokerService;
		protected CancellationTokenSource _mqttBrokerTaskCancellationToken;
		protected IDisposable _onUseLocalMqttServerSubscription;
		public Bot Bot { get; set; }
		/// <summary>
		/// Start and end of the current raw-data window; both null until the first raw buffer
		/// arrives.
		/// </summary>
		private DateTime? _rawDataStartDate;
		private DateTime? _rawDataMaxDate;

		protected void DisposeSafelyResources()
		{
			// Dispose managed state (managed objects).
			if (_mqttBrokerTaskCancellationToken != null && _mqttBrokerTaskCancellationToken.IsCancellationRequested == false)
			{
				_mqttBrokerTaskCancellationToken.Cancel();
			}

			// Removed from the bot's list before being disposed, then nulled so the task's ?.Wait
			// skips it.
			if (_mqttSemaphore != null)
			{
				Bot.SBData_Lock_Local.Remove(_mqttSemaphore);
				_mqttSemaphore.Dispose();

				_mqttSemaphore = null;
			}
			

			if(_brokerService != null)
            {
				_brokerService.Dispose();
				_brokerService = null;
            }
		}

		protected void StartMqttClient()
		{
			_brokerService = BrokerService.CreateBrokerService();
			_mqttBrokerTaskCancellationToken = new CancellationTokenSource();

			Task.Run(() =>
			{
				Debug.Print("MQTT Server",$"Broker initialization for bot: {Bot.botnum}");
				// Created inside the task, so until the task runs _mqttSemaphore is null and
				// disposal skips it.
				_mqttSemaphore = new SemaphoreSlim(0);
				Bot.SBData_Lock_Local.Add(_mqttSemaphore);				
				Bot.RawDataCallback = SendRawDataChannel;

				while (_mqttBrokerTaskCancellationToken.IsCancellationRequested == false)
				{
					try
					{
						// A timeout returns false but still falls through, so data is republished
						// at least every two seconds even without a release.
						_mqttSemaphore?.Wait(2000);

						if (_brokerService == null)
						{
							continue;
						}

						SendSbdata();
						SendJsonData();
					}
					catch (Exception e)
					{
						Debug.Print("MQTT Server", "Error Sending data to Mqtt server, BOTClient.StreamMqtt, " + e.Message);
					}
				}

			}, _mqttBrokerTaskCancellationToken.Token);
		}

		private void SendSbdata()
        {
			if (Bot.sbdata != null)
			{
				// The array is read once into a local so the null check and the conversion use the
				// same reference.
				char[] sbdata = Bot.sbdata;
				_brokerService.SendBotData(Bot.botnum, new string(sbdata), BotDataType.Sbdata);
			}
		}

		private void SendJsonData()
		{
			// The swap flag is read from the first parms entry for every bot; swapped data is sent
			// only when that flag is set and SwappedSport exists.
			if (ConfigData.settings.parms[0].SwapTeamInformation == true && Bot.SwappedSport != null)
			{
				_brokerService.SendBotData(Bot.botnum, Newtonsoft.Json.JsonConvert.SerializeObject(Bot.SwappedSport), BotDataType.Json);
			}
			else
			{
				if (Bot.Sport != null)
				{
					_brokerService.SendBotData(Bot.botnum, Newtonsoft.Json.JsonConvert.SerializeObject(Bot.Sport), BotDataType.Json);
				}
			}			
		}

		private void SendRawDataChannel(byte[] buffer, int? commandSize)
		{
			try
			{
				if (_brokerService == null || buffer == null || buffer.Length == 0 || commandSize == null)
				{
					return;
				}

				// A window opens on the first buffer and reopens once its end has passed; e.g.
				// starting at T, every buffer until T+2 min uses T as its start date.
				if (_rawDataStartDate == null || _rawDataMaxDate <= DateTime.UtcNow)
				{
					_rawDataStartDate = DateTime.UtcNow;
					_rawDataMaxDate = _rawDataStartDate.Value.AddMinutes(MAX_RAW_DATA_TIME);
				}

				var rawDataFormat = Util.GetRawDataFormat(buffer, commandSize.Value, _rawDataStartDate.Value);

				_brokerService.SendBotData(Bot.botnum, rawDataFormat, BotDataType.Raw);
			}
			catch (Exception ex)
			{
				Debug.Print("MQTT Server",$"Bot:{Bot.botnum}, Error Sending data to Mqtt server, BOTClient.StreamMqtt, {ex.Message}");
			}
		}		
	}
