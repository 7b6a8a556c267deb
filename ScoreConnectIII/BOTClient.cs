/*
 * Runs one connection of a local bot server, whether a TCP peer, a serial stream or an emulator,
 * and keeps every instance in the shared static Clients list. For TCP, ProcessRequest reads
 * two-letter commands until the peer either sends BO to identify as a bot or asks with ST, XB or
 * JB for another client's bot. After BO, the peer's raw bytes go through ProcessReceivedData into
 * Bot.buffer and then into the vendor decoder. After ST, XB or JB, StreamData pushes that bot's
 * sbdata as STX/ETX-framed text. SERStart drives the same raw-data path from a serial stream,
 * decoding after each read or, in frame-on-time mode, after a read timeout ends a frame.
 * SelectProtocol builds the decoder on first use, and the decoder's events copy decoded fields
 * back into Bot and run ProcessSBDATA; CaptureData can divert incoming bytes into hex lines in
 * CaptureBuilder, within configured time and size limits.
 */
using Newtonsoft.Json;
using Zalvimex.Core.Decoders;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reactive.Subjects;
using System.Text;
using System.Threading;
using Utils;
using Debug = Util.Debug;

public class BOTClient : MqttBotClient, IDisposable
{
	/// <summary>
	/// Stored as Bot.BotDisconnectionReason when ProcessRequest ends through an exception,
	/// including a read that exceeds the 30-second read timeout.
	/// </summary>
	private readonly string TIMEOUT_WITHOUT_RECEVING_DATA = "Timeout without receiving data";
	private bool _disposed = false;
	private Thread _clientTask;
	private Socket _clientSocket;
	private NetworkStream _ns;
	private Stream _stream;
	private Thread _streamThread;
	public int Slot;
	private IProtocol _protocol;
	private Zalvimex.Core.Decoders.Configuration.Bot _decoderBot;
	private IDisposable _onBotChangedSubscription;
	private IDisposable _onProtocolPacketErrorSubscription;
	/// <summary>
	/// Starts true; the read, stream and serial loops run until a command handler, a failed send,
	/// Stop or Dispose clears it.
	/// </summary>
	private bool _connected = true;
	/// <summary>
	/// Seconds ProcessRequest polls for Bot.connect_wait to appear before continuing in
	/// configuration mode.
	/// </summary>
	private int _initWaitTime = 30;
	private bool _startedStreaming = false;
	public DateTime ConnectedTime;
	/// <summary>
	/// Captured bytes accumulate until there are more than this many, and only then is a line
	/// written.
	/// </summary>
	private const int MIN_BYTES_FOR_CAPTURE = 16;
	/// <summary>
	/// UTF-8 size of everything appended to CaptureBuilder; it is checked against
	/// captureMaxByteSize, and zero means CleanCaptureData has nothing to clear.
	/// </summary>
	private long _writerByteCount;
	private ConfigData.Parms _parms;
	/// <summary>
	/// Index into ConfigData.settings.parms chosen by the BO command; for TCP clients the Parms
	/// getter reads this entry live.
	/// </summary>
	private int _selectedParmsSlot;
	/// <summary>
	/// Holds captured bytes between CaptureData calls and also serves as the lock object for
	/// CleanCaptureData.
	/// </summary>
	private readonly List<byte> _captureBuffer;
	public DateTime? CaptureStartDate { get; set; }
	public bool IsCapturing { get; set; }
	public StringBuilder CaptureBuilder { get; set; } = new StringBuilder();

	/// <summary>
	/// With a socket (TCP) the getter returns the live settings entry at _selectedParmsSlot; serial
	/// and emulated clients get the value stored by the setter.
	/// </summary>
	public ConfigData.Parms Parms
	{
		get
		{
			if (_clientSocket == null)
				return _parms;
			return ConfigData.settings.parms[_selectedParmsSlot];
		}
		set => _parms = value;
	}
	public string ConnectType = "INTERNAL";

	public delegate void ArrayListRemoveHandler(Object o);

	/// <summary>
	/// ArrayList of BOTClient instances whose Add and Remove lock SyncRoot and log errors instead
	/// of throwing; Removed fires after the lock is released.
	/// </summary>
	public class ArrayListWithEvents : ArrayList
	{
		public event ArrayListRemoveHandler Removed;
		protected virtual void OnRemoved(Object o)
		{
			if (Removed != null) Removed(o);
		}
		public IEnumerable<T> ToIEnumerable<T>()
		{
			// ToArray(typeof(T)) builds a T[], which the cast exposes as IEnumerable<T>.
			return ToArray(typeof(T)) as IEnumerable<T>;
		}

		/// <summary>
		/// Reads the session and connect type before removing. For a BOT-type client it then blanks
		/// the first 150 characters of sbdata and oldsbdata, so any stream still reading that Bot
		/// object sends spaces.
		/// </summary>
		public override void Remove(object value)
		{
			try
			{
				// A value that is not a BOTClient throws here and is only logged, so nothing is
				// removed and Removed is not raised.
				var client = (BOTClient)value;
				var session = client.SessionID;
				var prevType = client.ConnectType;

				lock (this.SyncRoot)
				{
					base.Remove(value);

					if (client.Bot != null)
					{
						if (prevType == ConfigData.ConnectionTypes.BOT.ToString())
						{
							for (var i = 0; i < 150; i++)
							{
								client.Bot.sbdata[i] = ' ';
								client.Bot.oldsbdata[i] = ' ';
							}
						}
					}
				}
				OnRemoved(value);
			}
			catch (Exception e)
			{
				Debug.Print("Local BotServer", "Session Remove Error: " + e.Message);
			}
		}

		/// <summary>
		/// Returns the new index, or -1 when the value is not a BOTClient, because the cast throws
		/// before base.Add runs.
		/// </summary>
		public override int Add(object value)
		{
			int i = -1;
			try
			{
				var client = (BOTClient)value;
				lock (this.SyncRoot)
				{
					i = base.Add(value);
				}
			}
			catch (Exception e)
			{
				Debug.Print("Local BotServer", "Session Add Error: " + e.Message);
			}
			return i;
		}
	}
	/// <summary>
	/// Shared by every instance and thread; the GT reply and the stream-request lookup both walk it
	/// by index.
	/// </summary>
	public static ArrayListWithEvents Clients = new ArrayListWithEvents();
	public string SessionID
	{
		get
		{
			try
			{
				// The tick count of the UTC connect time, as text.
				return ConnectedTime.Ticks.ToString();
			}
			catch { return ""; }
		}
	}
	public string EndPoint
	{
		get
		{
			try
			{
				// Serial and emulated clients have no socket, so the access throws and "Internal"
				// is returned.
				return _clientSocket.RemoteEndPoint.ToString();
			}
			catch
			{
				return "Internal";
			}
		}
	}
	public void Dispose()
	{
		Dispose(true);
	}

	/// <summary>
	/// Runs its body only while _disposed is false; if an exception stops it partway, _disposed
	/// stays false and a later call tries again.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		try
		{
			if (!this._disposed)
			{
				// Cleared before the interrupt so that StreamData's loop condition fails once the
				// thread wakes.
				_connected = false;
				Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Can_Capture, false.ToString().ToLower());
				if (_streamThread != null && _streamThread.IsAlive)
				{
					_streamThread.Interrupt();
				}

				// Only a BOT-type client disposes its Bot; serial and emulated clients leave it
				// alone.
				if (ConnectType == ConfigData.ConnectionTypes.BOT.ToString() && Bot != null)
					Bot.Dispose();

				if (_ns != null)
					_ns.Dispose();
				if (_clientSocket != null)
					_clientSocket.Dispose();

				if (_onUseLocalMqttServerSubscription != null)
					_onUseLocalMqttServerSubscription.Dispose();
				if (_onBotChangedSubscription != null)
					_onBotChangedSubscription.Dispose();

				DisposeSafelyResources();
				CleanCaptureData();
				this._disposed = true;
				if (_onProtocolPacketErrorSubscription != null)
					_onProtocolPacketErrorSubscription.Dispose();
				if (_protocol != null)
					_protocol.Dispose();
			}
		}
		catch (Exception e)
		{
			Debug.Print("Local BotServer", "BOTClient Error: " + e.Message);
		}
	}

	/// <summary>
	/// typ picks the source. "EMULATE" expects object[] {slot, Bot, Parms}, "SER" expects {Bot,
	/// Parms} and reads from Bot.stream, and "TCP_CONN" expects the accepted Socket. Any other typ
	/// leaves ConnectType as INTERNAL with nothing else set.
	/// </summary>
	public BOTClient(string typ, object obj)
	{
		ConnectedTime = DateTime.UtcNow;
		this._captureBuffer = new List<byte>();

		if (typ == "EMULATE")
		{
			ConnectType = ConfigData.ConnectionTypes.EMU.ToString();
			object[] objparms = (object[])obj;
			this.Slot = (int)objparms[0];
			this.Bot = (ConfigData.Bot)objparms[1];
			this.Parms = (ConfigData.Parms)objparms[2];
		}
		else if (typ == "SER")
		{
			object[] objparms = (object[])obj;
			ConnectType = ConfigData.ConnectionTypes.SER.ToString();
			Bot = (ConfigData.Bot)objparms[0];
			Parms = (ConfigData.Parms)objparms[1];
			_stream = Bot.stream;
		}
		else if (typ == "TCP_CONN")
		{
			// Plain "TCP" until the BO handshake changes it to BOT_INIT or the BOT connection
			// type.
			ConnectType = "TCP";
			_clientSocket = (Socket)obj;
		}
	}

	/// <summary>
	/// Starts a background thread only for TCP and emulated clients; serial clients run SERStart
	/// separately.
	/// </summary>
	public void Start()
	{
		if (ConnectType == "TCP")
		{
			_clientTask = new Thread(ProcessRequest);
			_clientTask.IsBackground = true;
			_clientTask.Start();
		}
		else if (ConnectType == ConfigData.ConnectionTypes.EMU.ToString())
		{
			var emu = new Emulate();
			_clientTask = new Thread(emu.Start);
			_clientTask.IsBackground = true;
			Bot.botzerothread = _clientTask;
			// Emulate.Start receives the slot as its thread argument.
			_clientTask.Start(Slot);
		}
	}

	/// <summary>
	/// Closing the network stream can make a blocked Read in ProcessRequest fail, which ends that
	/// loop through its catch.
	/// </summary>
	public void Stop()
	{
		_connected = false;
		if (_ns != null)
		{
			_ns.Close();
			_ns.Dispose();
		}
	}

	/// <summary>
	/// Wraps the text in STX (0x02) and ETX (0x03) and sends it as UTF-8, so "OK|||" goes out as 7
	/// bytes. Any send failure clears _connected, which ends both the read loop and StreamData.
	/// </summary>
	private void SendString(string s)
	{
		try
		{
			var stb = new StringBuilder();
			stb.Append((char)2); //stx
			stb.Append(s);
			stb.Append((char)3); //etx
			_clientSocket.Send(Encoding.UTF8.GetBytes(stb.ToString()));
		}
		catch
		{
			_connected = false;
		}
	}

	/// <summary>
	/// Terminates the text with CR LF instead of STX/ETX framing, and handles failures the same way
	/// as SendString.
	/// </summary>
	private void DebugString(string s)
	{
		try
		{
			var stb = new StringBuilder();
			stb.Append(s);
			stb.Append((char)13); //cr
			stb.Append((char)10); //lf
			_clientSocket.Send(Encoding.UTF8.GetBytes(stb.ToString()));
		}
		catch
		{
			_connected = false;
		}
	}

	/// <summary>
	/// Waits up to 5,000,000 microseconds (5 s) for the socket to be readable, then reads at most
	/// 128 bytes at a time. Until initDone, each read is a command selected by its first two
	/// characters; once BO completes, reads are raw bot data. When the connection ends it logs,
	/// marks a bot offline and removes itself from Clients.
	/// </summary>
	private void ProcessRequest()
	{
		string strInBuffer = string.Empty;
		bool initDone = false;

		using (_clientSocket)
		{
			var strEndPoint = _clientSocket.RemoteEndPoint.ToString();
			var inBuffer = new byte[128];

			if (_clientSocket.Poll(5000000, SelectMode.SelectRead))
			{
				_ns = new NetworkStream(_clientSocket);
				_ns.ReadTimeout = 30000;
				_ns.WriteTimeout = 2000;

				try
				{
				// Continues only if bytes are already waiting after the poll; a readable socket
				// with no data goes to the else branch and closes.
				if (_ns != null && _ns.CanRead && _clientSocket != null && _clientSocket.Available > 0)
				{
					while (_connected && !ConfigData.CancelToken.IsCancellationRequested)
					{
						string localAddress = ConfigData.settings.local_ip_address;

						// A count of 0 means the peer closed the connection, and the else branch
						// below ends the loop.
						var count = _ns.Read(inBuffer, 0, inBuffer.Length);
						if (count > 0)
						{
							if (initDone == false)
							{
                                // Each read is decoded as one complete command, and nothing
                                // carries over between reads.
                                strInBuffer = Encoding.UTF8.GetString(inBuffer, 0, count);

                                if (strInBuffer.Substring(0, 2) == "PG")
								{
									SendString(localAddress + "|" + DateTime.UtcNow.ToString());
									_connected = false;
								}
								if (strInBuffer.Substring(0, 2) == "CV")
								{
									SendString("OK|||");
								}
								if (strInBuffer.Substring(0, 2) == "GT")
								{
									var stb = new StringBuilder();
									// Fixed header fields ending in "0,", then the botnum of every
									// client in BOT, SER or EMU mode followed by a comma. With
									// bots 101 and 205 the reply ends "0,101,205|1|1|1||||"; with
									// none it ends "0|1|1|1||||".
									stb.Append("License Valid" + "|" + "1|1|00000" + "|||||||||" + "0,");
									for (var i = 0; i < Clients.Count; i++)
									{
										var client = (BOTClient)Clients[i];
										if (client.Bot != null)
										{
											if (client.ConnectType == ConfigData.ConnectionTypes.BOT.ToString())
											{
												stb.Append(client.Bot.botnum.ToString() + ",");
											}
											else if (client.ConnectType == ConfigData.ConnectionTypes.SER.ToString())
											{
												stb.Append(client.Bot.botnum.ToString() + ",");
											}
											else if (client.ConnectType == ConfigData.ConnectionTypes.EMU.ToString())
											{
												stb.Append(client.Bot.botnum.ToString() + ",");
											}
										}
									}
									var s = stb.ToString();
									// Drops the final comma before adding the trailing fields.
									SendString(s.Substring(0, s.Length - 1) + "|1|1|1||||");
								}
								if (strInBuffer.Substring(0, 2) == "CN")
								{
									SendString(localAddress + "|");
								}
								if (strInBuffer.Substring(0, 2) == "FB")
								{
									SendString(localAddress);
								}

								// Stream request: characters 2–6 give the bot number. A bare
								// two-character request is padded so this field reads "00000", and
								// a number of 0 matches the bot whose botnum equals
								// parms[0].botnumber.
								if (strInBuffer.Substring(0, 2) == "ST" || strInBuffer.Substring(0, 2) == "XB" || strInBuffer.Substring(0, 2) == "JB")
								{
									var iDataType = strInBuffer.Substring(0, 2);
									
									if (strInBuffer.Length == 2)
										strInBuffer += "00000";
									if (strInBuffer.Length >= 7)
									{
										var iBot = Util.ival(strInBuffer.Substring(2, 5));
										Debug.Print("Local BotServer", $"Stream Request, type: {strInBuffer.Substring(0, 2)}, for bot: {iBot}");
										// Cleared first so that a failed lookup leaves Bot null
										// and no stream starts.
										Bot = null;

										for (var i = 0; i < Clients.Count; i++)
										{
											var client = (BOTClient)Clients[i];
											if (client.Bot != null)
											{
												if (client.ConnectType == ConfigData.ConnectionTypes.BOT.ToString())
												{
													if ((client.Bot.botnum == iBot) || (client.Bot.botnum == ConfigData.settings.parms[0].botnumber && iBot == 0))
													{
														Bot = client.Bot;
														break;
													}
												}
												else if (client.ConnectType == ConfigData.ConnectionTypes.SER.ToString())
												{
													if ((client.Bot.botnum == iBot) || (client.Bot.botnum == ConfigData.settings.parms[0].botnumber && iBot == 0))
													{
														Bot = client.Bot;
														break;
													}
												}
												else if (client.ConnectType == ConfigData.ConnectionTypes.EMU.ToString())
												{
													if ((client.Bot.botnum == iBot) || (client.Bot.botnum == ConfigData.settings.parms[0].botnumber && iBot == 0))
													{
														Bot = client.Bot;
														break;
													}
												}
											}
										}
										if (Bot != null)
										{
											if (_ns.ReadTimeout > 0)
											{
												// The viewer may stay silent while streaming, so
												// blocking reads must not time out; this thread
												// keeps reading for later commands such as EX.
												_ns.ReadTimeout = -1;
											}

											// StreamData runs on its own thread with the requested
											// format and the matched bot.
											_streamThread = new Thread(StreamData);
											_streamThread.IsBackground = true;
											_streamThread.Start(new object[] { iDataType, Bot });
											_connected = true;
										}
										else
										{
											Debug.Print("Local BotServer", $"Stream for bot: {iBot} not found.");
										}
									}
								}
								if (strInBuffer.Substring(0, 2) == "EX")
								{
									_connected = false;
								}
								// Bot number comes from characters 3–7, so at least 8 characters
								// are required. The loop does not break, so when several enabled
								// slots share the number, the last one wins. The chosen slot's Bot
								// is reinitialised, given the vendor and team settings, and handed
								// this network stream.
								if (strInBuffer.Substring(0, 2) == "BO" && strInBuffer.Length >= 8)
								{
									Bot = null;
									var iBot = Util.ival(strInBuffer.Substring(3, 5));
									for (var iparms = 0; iparms < ConfigData.settings.parms.Count; iparms++)
									{
										if (ConfigData.settings.parms[iparms].botnumber == iBot)
										{
											if (ConfigData.settings.parms[iparms].enabled)
											{
												_selectedParmsSlot = iparms;
												Parms = ConfigData.settings.parms[iparms];
												Bot = ConfigData.Bots[iparms];

												Bot.Init();
												Bot.botnum = Parms.botnumber;
												Bot.sbvendor = Parms.sbvendor;
												Bot.sbvendorname = Parms.sbvendorname;

												Bot.sbcode = Parms.sbcode;
												Bot.home = Parms.home_teamname;
												Bot.visitor = Parms.visitor_teamname;
												Bot.stream = _ns;
											}
										}
									}

									// With no enabled slot for that number, the peer is closed
									// after a 2-second pause.
									if (Bot != null && Bot.stream != null)
									{
										Debug.Print("Local BotServer", $"BOT {iBot} from IP Address: {strEndPoint}" + " Connected");
										if (Bot.botnum == iBot)
										{
											Parms.bot_online = true;
										}

										_ns.ReadTimeout = 30000;

										// Configuration mode: timeouts are disabled and this
										// thread polls every 100 ms, for up to _initWaitTime
										// seconds, for Bot.connect_wait to exist. It then releases
										// connect_wait and blocks on a fresh init_wait until
										// something else releases it.
										if (Parms.init_needed == true)
										{
											ConnectType = "BOT_INIT";
											_ns.ReadTimeout = -1;
											_ns.WriteTimeout = -1;
											var ldatetime = DateTime.Now;
											while (Bot.connect_wait == null)
											{
												if (DateTime.Now.Subtract(ldatetime).TotalSeconds >= _initWaitTime)
													break;
												Thread.Sleep(100);
											}
											Debug.Print("Local BotServer", "BOT " + iBot + " in configuration mode");
											Bot.connect_wait.Release();
											Bot.init_wait = new SemaphoreSlim(0);
											Bot.init_wait.Wait();
											Debug.Print("Local BotServer", "BOT " + iBot + " finished configuration mode");
										}
                                        else if (ConfigData.settings.update_check_in_progress)
                                        {
											// Same hand-off as configuration mode, but initDone is
											// set so the disconnect path marks the bot offline.
											_ns.ReadTimeout = -1;
											_ns.WriteTimeout = -1;
											initDone = true;
											Bot.connect_wait.Release();
											Bot.init_wait = new SemaphoreSlim(0);
											Bot.init_wait.Wait();
										}
										else
										{
											// Normal start: the read buffer grows to 1024 bytes,
											// and the BOT connection type makes this client
											// visible to GT and to stream lookups.
											Bot.Init();
											inBuffer = new byte[1024];
											initDone = true;
											ConnectType = ConfigData.ConnectionTypes.BOT.ToString();
											_connected = true;
										}
									}
									else
									{
										Thread.Sleep(2000);
										_connected = false;
									}
								}
							}
							else
							{
								// Incoming bytes are appended and scanned, then offered to
								// CaptureData. Decoding through SelectProtocol happens only when
								// CaptureData returns false, so no decoding takes place while a
								// capture is actively consuming the data.
								if (!Parms.emulate)
								{
									this.ProcessReceivedData(inBuffer, count);

									if (!CaptureData(inBuffer, count, MIN_BYTES_FOR_CAPTURE))
									{
										Bot.FrameOnTimeTimeout = true;
										SelectProtocol(Parms.sbvendor);
									}

									if (Bot != null)
									{
										Bot.Data = true;
										// Bot.kill set from elsewhere drops this connection after
										// the current read.
										if (Bot.kill == true)
										{
											_connected = false;
										}
									}
								}

							}
						}
						else
						{
							_connected = false;
						}
					}
					// Data false marks the bot as silent; the 500 ms pause comes before the stream
					// is closed.
					if (Bot != null)
						Bot.Data = false;
					Thread.Sleep(500);
					_ns.Close();
					_ns.Dispose();
				}
				else
				{
					_connected = false;
				}
				}
				catch (Exception e)
				{
					// Any exception here, including a read timeout, records the timeout reason and
					// resets kill.
					if (Bot != null)
					{
						Bot.Data = false;
						Bot.kill = false;
						Bot.BotDisconnectionReason = TIMEOUT_WITHOUT_RECEVING_DATA;
					}
					_connected = false;
					Thread.Sleep(1000);
					_ns.Close();
					_ns.Dispose();
				}
			}

			// initDone separates bot connections, which are marked offline, from command-only
			// peers.
			if (initDone)
			{
				Debug.Print("Local BotServer", $"Disconnecting BOT: {Bot.botnum}, Reason: {Bot.BotDisconnectionReason}");
				Parms.bot_online = false;
			}
			else
				Debug.Print("Local BotServer", "Disconnecting: " + strEndPoint);
		}
		// kill is reset so the bot's next connection is not dropped at once; Remove also blanks a
		// BOT client's sbdata.
		if (Bot != null)
			Bot.kill = false;
		Clients.Remove(this);
	}

	/// <summary>
	/// ST sends the raw sbdata characters, XB and JB send XML or JSON built by XMLData, and any
	/// other type sends nothing.
	/// </summary>
	private void SendByType(string typ, ConfigData.Bot bot)
	{
		if (typ == "ST")
		{
			SendString(new string(bot.sbdata));
		}
		else if (typ == "XB")
		{
			var xml = new XMLData();
			SendString(xml.SBXML(bot.sbdata, bot.botnum, bot.sbvendorname));
		}
		else if (typ == "JB")
		{
			var xml = new XMLData();
			SendString(xml.SBJSON(bot.sbdata, bot.botnum, bot.sbvendorname));
		}
	}

	/// <summary>
	/// Registers a semaphore in the bot's SBData_Lock_Local pool, then waits up to 2 seconds on it
	/// and sends whether or not it was signalled, so a viewer gets a refresh at least every 2
	/// seconds. The loop ends when _connected is cleared, for example by a failed send.
	/// </summary>
	private void StreamData(object tparms)
	{
		var streamArgs = (object[])tparms;
		string typ = (string)streamArgs[0];
		ConfigData.Bot bot = (ConfigData.Bot)streamArgs[1];

		SemaphoreSlim lck = null;
		int pos = -1;

		try
		{
			//start our semaphore and add it to lock pool
			lck = new SemaphoreSlim(0);
			pos = bot.SBData_Lock_Local.Add(lck);

			Debug.Print("Local BotServer", "new stream started for Bot " + bot.botnum.ToString() + " Lock " + pos.ToString());

			while (_ns.CanWrite && _connected)
			{
				//wait for new data
				lck.Wait(2000);// 2 seconds

				SendByType(typ, bot);
			}
		}
		catch (Exception e)
		{
			Debug.Print("Local BotServer", "stream Error: " + e.Message + " Bot " + bot.botnum.ToString() + " Lock " + pos.ToString());
		}

		// Runs after both normal and exceptional exit, so the pool no longer holds this stream's
		// semaphore.
		bot.SBData_Lock_Local.Remove(lck);

		Debug.Print("Local BotServer", "Stream stopped for Bot " + bot.botnum.ToString() + " Lock " + pos.ToString());
	}

	/// <summary>
	/// Serial read loop that runs while the slot is enabled, not in init or emulation, and no
	/// update check is in progress. init_wait is created at the start and released at the end, so
	/// anything waiting on it resumes when this thread stops.
	/// </summary>
	public void SERStart(int slot)
	{
		var t = true;

		var CaptureBuff = new byte[128];
		Bot.init_wait = new SemaphoreSlim(0);
		var reader = new BinaryReader(_stream);
		var CaptureCount = 0;

		try
		{
			Debug.Print("Local BotServer", "Serial thread started, Baudrate:" + Parms.speed);

			// Without frame-on-time, each read is decoded immediately under a 1 s timeout. With
			// it, frame_time is the read timeout, and a timeout marks the end of a frame.
			if (Parms.frame_on_time == 0)
			{
				_stream.ReadTimeout = 1000;
			}
			else
			{
				_stream.ReadTimeout = Parms.frame_time;
			}
			while (t && Parms.enabled && !Parms.init_needed && !Parms.emulate && !ConfigData.settings.update_check_in_progress)
			{
				var bytesReaded = 0;
				try
				{
					bytesReaded = reader.Read(CaptureBuff, 0, CaptureBuff.Length);
				}
				catch (Exception e)
				{
					// A read failing with this HResult ends the current frame. Any other exception
					// closes the port and stops the loop.
					if (e.HResult == -2146233083)
					{
						if (Parms.frame_on_time == 1 && Bot.buffer.Length != 0)
						{
							// bytesReaded is 0 here, so no bytes are appended and only the broker
							// start and RF-channel scan run over Bot.buffer. CaptureData then
							// receives the frame's CaptureCount bytes with a minimum of 0, so the
							// frame becomes one line.
							ProcessReceivedData(Bot.buffer, bytesReaded);

							// When sendcloudsbdata is set, the frame is neither captured nor
							// decoded, only flagged as data.
							if (!Parms.sendcloudsbdata && !CaptureData(Bot.buffer, CaptureCount, bytesReaded))
							{
								Bot.FrameOnTimeTimeout = true;
								SelectProtocol(Parms.sbvendor);
								Bot.Data = true;
							}
							else
							{
								Bot.Data = true;
							}
							CaptureCount = 0;
						}
					}
					else
					{
						Debug.Print("Local BotServer", "Serial thread error:" + e.Message);
						if (Bot.SERserialport != null)
						{
							// Only a port shared with Bots[0] is closed, disposed and cleared
							// there.
							if (ConfigData.Bots[0].SERserialport == Bot.SERserialport)
							{
								if (ConfigData.Bots[0].SERserialport.IsOpen)
								{
									ConfigData.Bots[0].SERserialport.Close();
								}
								ConfigData.Bots[0].SERserialport.Dispose();
								ConfigData.Bots[0].SERserialport = null;
							}
						}
						t = false;
					}
				}
				if (Parms.frame_on_time == 0)
				{
					if (bytesReaded > 0)
					{
						ProcessReceivedData(CaptureBuff, bytesReaded);

						if (!CaptureData(CaptureBuff, bytesReaded, MIN_BYTES_FOR_CAPTURE))
						{
							SelectProtocol(Parms.sbvendor);
							Bot.Data = true;
						}
					}
				}
				else
				{
					if (bytesReaded > 0)
					{
						Bot.Data = true;
						// Frame-on-time: bytes are appended to Bot.buffer and counted until the
						// next timeout ends the frame.
						AddBufferData(CaptureBuff, bytesReaded);

						CaptureCount += bytesReaded;
					}
				}
			}
		}
		catch (Exception e)
		{
			Debug.Print("Local BotServer", "Serial thread Error: " + e.Message + " " + e.StackTrace);
		}
		Bot.Data = false;
		_stream = null;
		Bot.CloseAndDisposeSerialPort();
		Debug.Print("Local BotServer", "Serial Thread Stopped");
		try
		{
			// Any exception from releasing init_wait is ignored.
			Bot.init_wait.Release();
		}
		catch
		{
			//Do nothing
		}
	}

	/// <summary>
	/// Drops the decoder and both subscriptions so the next SelectProtocol rebuilds them, and
	/// blanks sbdata and oldsbdata to 150 spaces. vendorSport goes into Parms.sbcode because
	/// SelectProtocol creates the decoder from that field.
	/// </summary>
	public void ResetProtocol(int vendorSport)
	{
		if (_protocol != null)
		{
			_protocol.Dispose();
			_protocol = null;
		}
		if (_onProtocolPacketErrorSubscription != null)
			_onProtocolPacketErrorSubscription.Dispose();
		_onProtocolPacketErrorSubscription = null;
		if (_onBotChangedSubscription != null)
			_onBotChangedSubscription.Dispose();
		_onBotChangedSubscription = null;
		Parms.sbcode = vendorSport;
		Bot.sbcode = vendorSport;
		Bot.ValidPacket = true;
		Bot.protocol_error_counter = 0;
		Bot.oldsbdata = Enumerable.Repeat(' ', 150).ToArray();
		Bot.sbdata = Enumerable.Repeat(' ', 150).ToArray();
	}

	/// <summary>
	/// Does nothing when no capture line has been written; otherwise it clears the count, start
	/// date, pending bytes and builder.
	/// </summary>
	public void CleanCaptureData()
    {
		lock (this._captureBuffer)
		{
			if (_writerByteCount == 0)
				return;

			Debug.Print("Data Recording", "Cleaned Data Capture...");
			_writerByteCount = 0;
			this.CaptureStartDate = null;
			this._captureBuffer.Clear();
			CaptureBuilder.Clear();
		}
	}

	/// <summary>
	/// Returns false when capture is off or has no start date, when a time or size limit is hit
	/// (which also ends the capture), or on error. Returns true when bytes are only buffered or a
	/// line is written. Each line is L, the byte count in six digits, T, the elapsed seconds with
	/// three decimals padded via Util.Spaces to 15 characters, D, the bytes as hex, and CRLF. For
	/// example, 20 bytes at 12.5 s give "L000020T", Util.Spaces(9), "12.500D", then 40 hex digits.
	/// </summary>
	private bool CaptureData(IEnumerable<byte> buff, int len, int minBytes)
	{
		try
		{
			// Published on every call, before the capture state is checked.
			Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Can_Capture, true.ToString().ToLower());

			if (!IsCapturing || !CaptureStartDate.HasValue)
				return false;

			this._captureBuffer.AddRange(buff.Take(len));

			// With a minimum of 16, a 10-byte read returns true and waits for more bytes before
			// writing a line.
			if (this._captureBuffer.Count <= minBytes)
				return true;

			StringBuilder stb;
			stb = new StringBuilder();
			stb.Append("L");
			stb.Append(this._captureBuffer.Count.ToString("D6"));
			stb.Append("T");
			var elapsed = (DateTime.Now.ToUniversalTime() - this.CaptureStartDate.Value).TotalSeconds.ToString("F3");

			var space = Util.Spaces(15 - elapsed.Length);
			stb.Append(space + elapsed);
			stb.Append("D");
			foreach (var pBuff in this._captureBuffer)
			{
				stb.Append(pBuff.ToString("X2"));
			}
			stb.Append("\r\n");
			// Limits are checked before appending, so the line that reaches them is not written
			// and capturing stops.
			if (this.CaptureStartDate.Value.AddMinutes(ConfigData.settings.captureMaxMinutesTime) < DateTime.UtcNow
				|| _writerByteCount >= ConfigData.settings.captureMaxByteSize)
			{
				var maxSize = ConfigData.settings.captureMaxByteSize / 1000000.0;
				Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Capture_Size_Alert, $"Exceeded File maximum size ({maxSize} Mb) or maximum capture time ({ConfigData.settings.captureMaxMinutesTime} min).");
				this.CaptureStartDate = null;
				this.IsCapturing = false;
				return false;
			}

			// An empty builder means a new capture, so the byte count restarts.
			if (CaptureBuilder.Length == 0)
			{
				Debug.Print("Data Recording", "Start Capture Data Process...");
				_writerByteCount = 0;
			}

			var line = stb.ToString();
			// The line is pure ASCII, so its UTF-8 size equals its length.
			_writerByteCount += Encoding.UTF8.GetByteCount(line);
			CaptureBuilder.Append(line);
			this._captureBuffer.Clear();
			return true;
		}
		catch (Exception e)
		{
			Debug.Print("Data Recording", "BOTClient.CaptureData: " + e.Message);
		}
		return false;
	}

	public void SelectProtocol(int sel)
	{
		// The decoder is created once from Parms.sbcode and then kept until ResetProtocol clears
		// it.
		if(_protocol == null)
        {
			_protocol = ProtocolFactory.Create((VendorSport)Parms.sbcode);
		}

		if (_onProtocolPacketErrorSubscription == null)
        {
			_onProtocolPacketErrorSubscription = _protocol.OnProtocolPacketError.Subscribe(x =>
			{
				Debug.Print("Data Decoding", $"Error: {x.Message} {x.Exception}");
			});
		}

		if (_onBotChangedSubscription == null)
        {
			// Each decoded result is copied back into Bot and passed with Parms to ProcessSBDATA.
			_onBotChangedSubscription = _protocol.BotDecodedSubject.Subscribe(x =>
			{
				Bot = MapBot(x);
				ProcessSBDATA.Process(Bot, Parms);
			});
		}

		// The shared _decoderBot is refreshed from Bot, including its buffer reference, before the
		// current buffer is framed.
		_decoderBot = _protocol.FramePackage(MapBot(Bot, Parms), MapParms(Parms));
	}

	protected void UseMessageBroker()
    {
        // Starts the MQTT client once per instance, on the first received data.
        if (!_startedStreaming)
        {
			_startedStreaming = true;
			StartMqttClient();
		}
	}
	

	/// <summary>
	/// Copies the bytes to the raw buffer and the raw callback, then appends them to Bot.buffer
	/// under bufferLock. If the combined length reaches BufferMax, the buffer is emptied and the
	/// new bytes are dropped; with BufferMax 4096, 4000 buffered bytes and a 100-byte read, 4100 ≥
	/// 4096 empties it.
	/// </summary>
	public void AddBufferData(byte[] buff, int len)
	{
		AddRawDataBuffer(buff, len);

        SendRawData(buff, len);

        try
		{
			lock (Bot.bufferLock)
			{
				int newlen = Bot.buffer.Length + len;
				var tbuff = new byte[newlen];

				if (newlen >= Bot.BufferMax)
				{
					Bot.buffer = new byte[] { };
					Debug.Print("Data Decoding", "BOT Data Buffer Overflow!");
					return;
				}
				Array.Copy(Bot.buffer, 0, tbuff, 0, Bot.buffer.Length);
				Array.Copy(buff, 0, tbuff, Bot.buffer.Length, len);

				// Bot.buffer is replaced by a new array rather than resized, so readers holding
				// the old reference keep the old contents.
				Bot.buffer = new byte[newlen];
				Array.Copy(tbuff, Bot.buffer, newlen);
			}
		}
		catch (Exception e)
		{
			Debug.Print("Data Decoding", "BotClient.AddBufferData error in bot buffer, ex: " + e.Message);
		}
		return;
	}

	/// <summary>
	/// Collects raw bytes only when parms[0].sendcloudsbdata is false. The list is cleared once it
	/// exceeds BufferMax and the new bytes are added after that, so it can briefly hold BufferMax
	/// plus one read.
	/// </summary>
	private void AddRawDataBuffer(byte[] buff, int len)
	{
		try
		{
			if (!ConfigData.settings.parms[0].sendcloudsbdata)
			{
				lock (Bot.rawDataBufferLock)
				{
					if (Bot.rawDataBuffer.Count > Bot.BufferMax)
						Bot.rawDataBuffer.Clear();

					Bot.rawDataBuffer.AddRange(buff.Take(len));
				}
			}
		}
		catch (Exception e)
		{
			Debug.Print("Data Decoding", "BotClient.AddRawDataBuffer error in raw data buffer,  ex:" + e.Message);
		}
		return;
	}

	/// <summary>
	/// Active only while parms[0] needs special instructions and its channel still equals the
	/// default. The byte offset positions after the first match of characterToFind becomes the
	/// channel, so a match at index 5 with offset 2 reads buff[7]. Storing that byte stops further
	/// scans unless it equals the default.
	/// </summary>
	public static void FindRFChanelInBufferAndNotifyByWebSocket(byte[] buff, byte characterToFind, int offset)
	{
		if (ConfigData.settings.parms[0].requires_special_instructions > 0 &&
			ConfigData.settings.parms[0].modem_switch_channel == ConfigData.SWITCH_RF_CHANEL_DEFAULT_VALUE)
		{
			byte bitPos = 255;

			var index = Util.find(buff, characterToFind);
			if (index >= 0 && index + offset < buff.Length)
			{
				bitPos = buff[index + offset];
				Debug.Print("Bot Configuration", "Wireless channel Found: " + bitPos);
				Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Special_Info, "Wireless Channel Found. Please select the OK button to complete the bot configuration.");
				ConfigData.settings.parms[0].modem_switch_channel = bitPos;
			}
		}
	}

	/// <summary>
	/// Reuses a single decoder Bot object; on an exception the partly filled object is still
	/// returned.
	/// </summary>
	private Zalvimex.Core.Decoders.Configuration.Bot MapBot(ConfigData.Bot bot, ConfigData.Parms parms)
	{
		try
		{
			if (_decoderBot == null)
				_decoderBot = new Zalvimex.Core.Decoders.Configuration.Bot();

			_decoderBot.Botnum = bot.botnum;
			_decoderBot.Buffer = bot.buffer;
			_decoderBot.BufferMax = bot.BufferMax;
			_decoderBot.DakPacket = bot.dakpacket;
			_decoderBot.VendorSport = (VendorSport)bot.sbcode;
			_decoderBot.SbVendor = (VendorProtocol)bot.sbvendor;
			_decoderBot.ValidPacket = bot.ValidPacket;
			_decoderBot.VendorCode = parms.vendorCode;
		}
		catch (Exception e)
		{
			Debug.Print("Data Decoding", "BotClient.MapBot error:" + e.Message);
		}

		return _decoderBot;
	}
	private void SendRawData(byte[] buff, int len)
    {
		// Forwards each raw read to the bot's callback when one is set.
		if (Bot?.RawDataCallback != null)
			Bot.RawDataCallback?.Invoke(buff, len);
	}

	/// <summary>
	/// Copies decoded fields onto this client's Bot. An Unknown location type becomes Local with
	/// Parms.sbcode. sbdata is rebuilt from the team-swapped sport when
	/// parms[0].SwapTeamInformation is set, and the existing sbdata is kept when there is no sport
	/// to parse.
	/// </summary>
	private ConfigData.Bot MapBot(Zalvimex.Core.Decoders.Configuration.Bot bot)
	{
		try
		{
			Bot.AutoDetectCode = bot.AutoDetectCode;
			Bot.botnum = bot.Botnum;
			Bot.buffer = bot.Buffer;
			Bot.BufferMax = bot.BufferMax;
			Bot.dakpacket = bot.DakPacket;
			Bot.sbcode = (int)bot.VendorSport;
			if (bot.Sport?.DecodedLocationTypeId == DecodeLocationType.Unknown)
			{
				bot.Sport.DecodedLocationTypeId = DecodeLocationType.Local;
				bot.Sport.VendorSportId = Parms.sbcode;
			}
			Bot.Sport = bot.Sport;
			Bot.sbvendor = (int)bot.SbVendor;
			Bot.home = bot.Sport?.HomeTeamName ?? string.Empty;
			Bot.visitor = bot.Sport?.GuestTeamName ?? string.Empty;
			Bot.ValidPacket = bot.ValidPacket;
			if(ConfigData.settings.parms[0].SwapTeamInformation)
            {
				Bot.SwappedSport = bot.Sport?.SwapTeamInformation();
				if(Bot.SwappedSport != null)
					Bot.sbdata = Bot.SwappedSport.ParseToSbData();
			} else
            {
				Bot.sbdata = bot.Sport?.ParseToSbData() ?? Bot.sbdata;
			}
			
		}
		catch (Exception e)
		{
			Debug.Print("Data Decoding", "BotClient.MapBot error mapping bot information,  ex:" + e.Message);
		}

		return Bot;
	}

	/// <summary>
	/// Builds a new decoder Parms with these four fields on each call.
	/// </summary>
	private Zalvimex.Core.Decoders.Configuration.Parms MapParms(ConfigData.Parms parms)
	{
		return new Zalvimex.Core.Decoders.Configuration.Parms
		{
			AutoDetectCode = parms.auto_detect_code,
			HomeTeamName = parms.home_teamname,
			SbVendorName = parms.sbvendorname,
			VisitorTeamName = parms.visitor_teamname
		};
	}

	/// <summary>
	/// Shared by the TCP and serial paths: starts the broker, appends the bytes and scans the whole
	/// array passed in for the RF channel marker set in parms[0].
	/// </summary>
	private void ProcessReceivedData(byte[] buffer, int bytesReaded)
	{
		this.UseMessageBroker();
		this.AddBufferData(buffer, bytesReaded);
		FindRFChanelInBufferAndNotifyByWebSocket(buffer,
			(byte)ConfigData.settings.parms[0].special_pattern,
			ConfigData.settings.parms[0].offset);
	}
}
