// Stand-in for the soldering station device: the device itself is not rebuilt. It answers the
// requests of ../../shared/PROTOCOL.md from a small state that PUTs and the typed lines change.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace StationStandIn
{
    /// <summary>
    /// One station on a serial line: reads request frames, answers each with one reply.
    /// </summary>
    public sealed class Station : IDisposable
    {
        const byte Stx = 0x02;
        const byte Etx = 0x03;

        readonly SerialPort _port;
        readonly Model _model;
        readonly object _lock = new object();
        Thread _thread;
        volatile bool _stop;

        // Station state, changed by PUTs and by the lines typed on the input.
        internal byte OperationState = 0x10;
        internal string IndividualId = "SN00000000000001";
        internal readonly Dictionary<string, string> Files = new Dictionary<string, string>();
        internal string Channel = "01"; // of the last notice that named one; prefixes the GET 05 0x replies
        internal string Measure = "0350C";
        internal string Leak = "0.10";
        internal string Resistance = "0.50";
        internal string TipType = "T12-D08";
        internal string TipSerial = "TIP000000000000000000001";
        // Per channel ("01"/"02"): the grip id and the status byte typed for it, with the switch
        // position it was typed at; the model's first grip and the switch give the others.
        readonly Dictionary<string, string> _grips = new Dictionary<string, string>();
        readonly Dictionary<string, (byte Code, string Switch)> _channelStates = new Dictionary<string, (byte Code, string Switch)>();
        internal readonly DateTime Started = DateTime.UtcNow;
        byte[] _notice;
        string _error;
        string _errorChannel = "00";

        // Further replies of a multi-reply read, sent to the next identical requests.
        byte[] _lastRequest;
        readonly Queue<byte[]> _further = new Queue<byte[]>();

        // A file being put block by block.
        string _putName;
        int _putSize;
        string _putText;

        public Station(string portName, string model)
        {
            switch (model)
            {
                case "FX305": _model = new Fx305(); break;
                case "FX805": _model = new Fx805(); break;
                case "FX972": _model = new Fx972(); break;
                default: throw new ArgumentException("model must be FX305, FX805 or FX972: " + model);
            }
            Files["Sys"] = _model.FirstSys;
            Files["Chn"] = _model.FirstChn;
            _port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One)
            {
                // No ReadTimeout: a read whose timeout ends just as bytes arrive loses those bytes.
                Handshake = Handshake.None,
            };
        }

        public void Start()
        {
            _port.Open();
            _thread = new Thread(Serve) { IsBackground = true, Name = "StationStandIn" };
            _thread.Start();
        }

        /// <summary>A line as typed on the stand-in's input (what a person does at the station).</summary>
        public void Execute(string line)
        {
            var words = (line ?? "").Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            var arg = words.Length > 1 ? words[1] : "";
            lock (_lock)
            {
                switch (words[0])
                {
                    case "notice":
                        var code = Convert.ToUInt16(arg, 16);
                        var where = words.Length > 2 ? words[2] : "";
                        if (where == "01" || where == "02")
                        {
                            Channel = where;
                            where = " " + where;
                        }
                        _notice = new[] { (byte)(code >> 8), (byte)code }.Concat(Encoding.ASCII.GetBytes(where)).ToArray();
                        break;
                    case "measure": Measure = arg; break;
                    case "leak": Leak = arg; break;
                    case "resistance": Resistance = arg; break;
                    case "error":
                        _error = arg == "none" ? null : arg;
                        _errorChannel = words.Length > 2 ? words[2] : "00";
                        break;
                    case "state": OperationState = Convert.ToByte(arg, 16); break;
                    case "channel":
                        var channel = words.Length > 2 ? words[2] : "01";
                        _channelStates[channel] = (Convert.ToByte(arg, 16), _model.Switch(this, channel));
                        break;
                    case "grip": _grips[words.Length > 2 ? words[2] : "01"] = arg; break;
                    case "tip":
                        TipType = arg;
                        TipSerial = words.Length > 2 ? words[2] : "";
                        break;
                    default: throw new ArgumentException("unknown line: " + line);
                }
            }
        }

        public void Dispose()
        {
            _stop = true;
            // Closing the port ends the read that Serve waits in.
            _port.Dispose();
            _thread?.Join();
        }

        void Serve()
        {
            while (!_stop)
            {
                try
                {
                    var request = ReadFrame();
                    if (request == null)
                        continue;
                    byte[] reply;
                    lock (_lock)
                    {
                        reply = Answer(request);
                    }
                    _port.Write(reply, 0, reply.Length);
                }
                catch (Exception e) when (_stop || e is IOException || e is InvalidOperationException)
                {
                    if (!_stop)
                        Console.Error.WriteLine("stand-in: " + e.Message);
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>Reads one frame (STX .. ETX) by its LEN byte; bytes before an STX are dropped.</summary>
        byte[] ReadFrame()
        {
            if (_port.ReadByte() != Stx)
                return null;
            var head = ReadBytes(4);
            var rest = ReadBytes(head[3] + 2);
            return new[] { Stx }.Concat(head).Concat(rest).ToArray();
        }

        byte[] ReadBytes(int count)
        {
            var bytes = new byte[count];
            // A started frame waits for its remaining bytes until the station stops.
            for (var read = 0; read < count;)
                read += _port.Read(bytes, read, count - read);
            return bytes;
        }

        byte[] Answer(byte[] request)
        {
            var command = request[1];
            var sub = new[] { request[2], request[3] };
            var data = request.Skip(5).Take(request[4]).ToArray();
            byte bcc = 0;
            for (var i = 1; i < request.Length - 2; i++)
                bcc ^= request[i];
            if (bcc != request[request.Length - 2])
                return Reply(command, sub, 0xA4, new byte[0]);
            if (request[request.Length - 1] != Etx)
                return Reply(command, sub, 0xAF, new byte[0]);

            if (_further.Count > 0 && request.SequenceEqual(_lastRequest))
                return Reply(command, sub, 0x00, _further.Dequeue());
            _further.Clear();
            _lastRequest = request;

            byte[] answer;
            try
            {
                answer = CommonAnswer(command, sub, data) ?? _model.Answer(this, command, sub, data);
            }
            catch (Exception)
            {
                // Request data the station cannot use (an unknown channel, a preset that is no number).
                return Reply(command, sub, 0xA3, new byte[0]);
            }
            if (answer == null)
                return Reply(command, sub, 0xA2, new byte[0]);
            return Reply(command, sub, 0x00, answer);
        }

        /// <summary>The commands every model answers alike; null when the model answers it.</summary>
        byte[] CommonAnswer(byte command, byte[] sub, byte[] data)
        {
            var code = command << 16 | sub[0] << 8 | sub[1];
            var channel = Encoding.ASCII.GetString(data.Take(2).ToArray());
            switch (code)
            {
                case 0x100000:
                    return new byte[0];
                case 0x540000:
                    return new[] { OperationState };
                case 0x540002:
                    // A typed status, else RUN (00), or OFF (FF) when the channel's switch is off.
                    if (_channelStates.TryGetValue(channel, out var typed))
                        return new[] { typed.Code };
                    return new[] { _model.Switch(this, channel) == "OFF" ? (byte)0xFF : (byte)0x00 };
                case 0x540003:
                    var grip = _grips.TryGetValue(channel, out var typedGrip) ? typedGrip : _model.FirstGrip(channel);
                    return Encoding.ASCII.GetBytes(Text(grip, 16, false) + " " + "00060");
                case 0x980001:
                    IndividualId = Text(Encoding.ASCII.GetString(data), 16, false);
                    return new byte[0];
                case 0x540401:
                    return GetFile(Encoding.ASCII.GetString(data.Take(3).ToArray()));
                case 0x980401:
                    return PutFile(Encoding.ASCII.GetString(data.Take(3).ToArray()), data.Skip(4).ToArray());
                case 0x540501:
                    return Encoding.ASCII.GetBytes(Channel + Text(Measure, 5, true));
                case 0x540502:
                    return Encoding.ASCII.GetBytes(Channel + Text(Leak, 4, true));
                case 0x540503:
                    return Encoding.ASCII.GetBytes(Channel + Text(Resistance, 4, true));
                case 0x540800:
                    var notice = _notice ?? new byte[0];
                    _notice = null;
                    return notice;
                case 0x54FFFF:
                    return Encoding.ASCII.GetBytes(_errorChannel)
                        .Concat(_error == null ? new byte[] { 0x00 } : Encoding.ASCII.GetBytes(Text(_error, 16, false)))
                        .ToArray();
            }
            return null;
        }

        byte[] GetFile(string name)
        {
            if (!Files.TryGetValue(name, out var text))
                throw new ArgumentException("no file " + name);
            return Chunked(Encoding.ASCII.GetBytes(text), 128);
        }

        /// <summary>Keeps the blocks of a file and stores its settings once the size the first block announced has arrived.</summary>
        byte[] PutFile(string name, byte[] block)
        {
            if (!Files.ContainsKey(name))
                throw new ArgumentException("no file " + name);
            if (_putName != name)
            {
                // A first block carries the 4-byte size; an empty block after a complete file is ignored.
                if (block.Length < 4)
                    return new byte[0];
                _putName = name;
                _putSize = block[0] << 24 | block[1] << 16 | block[2] << 8 | block[3];
                _putText = "";
                block = block.Skip(4).ToArray();
            }
            _putText += Encoding.ASCII.GetString(block);
            if (_putText.Length >= _putSize)
            {
                // The station takes the settings a file carries: a whole file replaces every
                // value, a header plus some lines (FX972 PutActiveChannel, PutSettingTemp, ...) only those.
                foreach (var line in _putText.Split("\r\n").Skip(1).Where(l => l.Contains('=')))
                    SetValue(name, line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1));
                _putName = null;
                FollowTempUnit();
                // A status typed for a channel holds until its switch changes.
                foreach (var channel in _channelStates.Keys.Where(c => _channelStates[c].Switch != _model.Switch(this, c)).ToList())
                    _channelStates.Remove(channel);
            }
            return new byte[0];
        }

        /// <summary>
        /// Keeps every temperature of both files in the Sys file's TempUnit: a value with the other
        /// unit letter is converted ("0400C" -> "0752F"; offsets " 010C" -> " 018F" as differences).
        /// </summary>
        void FollowTempUnit()
        {
            var unit = Value("Sys", "TempUnit");
            foreach (var file in Files.Keys.ToList())
            {
                var lines = Files[file].Split("\r\n");
                for (var i = 0; i < lines.Length; i++)
                {
                    var at = lines[i].IndexOf('=');
                    var value = at < 0 ? "" : lines[i].Substring(at + 1);
                    if (value.Length != 5 || !"CF".Contains(value[4]) || value.Substring(4) == unit || !int.TryParse(value.Substring(0, 4), out var t))
                        continue;
                    var offset = value[0] == ' ' || value[0] == '-';
                    var toF = unit == "F";
                    double converted = offset ? (toF ? t * 9.0 / 5.0 : t * 5.0 / 9.0) : (toF ? t * 9.0 / 5.0 + 32 : (t - 32) * 5.0 / 9.0);
                    var c = Convert.ToInt32(converted);
                    lines[i] = lines[i].Substring(0, at + 1)
                        + (offset ? (c < 0 ? "-" : " ") + Math.Abs(c).ToString().PadLeft(3, '0') : c.ToString().PadLeft(4, '0')) + unit;
                }
                Files[file] = string.Join("\r\n", lines);
            }
        }

        /// <summary>
        /// First reply: 4-byte big-endian D = 4 + length, then the first block; each further
        /// identical request gets the next block ((D-4)/block+1 replies in all).
        /// </summary>
        internal byte[] Chunked(byte[] bytes, int blockSize)
        {
            var size = bytes.Length + 4;
            var first = new[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size };
            for (var i = 0; i <= bytes.Length / blockSize; i++)
            {
                var block = bytes.Skip(i * blockSize).Take(blockSize).ToArray();
                if (i == 0)
                    first = first.Concat(block).ToArray();
                else
                    _further.Enqueue(block);
            }
            return first;
        }

        byte[] Reply(byte command, byte[] sub, byte mainStatus, byte[] data)
        {
            byte subStatus = 0x00;
            if (mainStatus == 0x00 && !(sub[0] == 0xFF && sub[1] == 0xFF))
            {
                if (_error != null)
                    subStatus = 0x80;
                else if (_notice != null && command == 0x54 && sub[0] == 0x00 && sub[1] == 0x00)
                    subStatus = 0xFF;
            }
            var body = new[] { (byte)(command + 1), sub[0], sub[1], (byte)(data.Length + 2), mainStatus, subStatus }.Concat(data).ToArray();
            byte bcc = 0;
            foreach (var b in body)
                bcc ^= b;
            return new[] { Stx }.Concat(body).Concat(new[] { bcc, Etx }).ToArray();
        }

        /// <summary>The value of "key=" in a stored file, null when missing.</summary>
        internal string Value(string file, string key)
        {
            foreach (var line in Files[file].Split("\r\n"))
            {
                if (line.StartsWith(key + "="))
                    return line.Substring(key.Length + 1);
            }
            return null;
        }

        /// <summary>Sets the value of "key=" in a stored file; a key it lacks is added at its end.</summary>
        internal void SetValue(string file, string key, string value)
        {
            if (Value(file, key) == null)
            {
                Files[file] += key + "=" + value + "\r\n";
                return;
            }
            var lines = Files[file].Split("\r\n");
            for (var i = 0; i < lines.Length; i++)
            {
                if (lines[i].StartsWith(key + "="))
                    lines[i] = key + "=" + value;
            }
            Files[file] = string.Join("\r\n", lines);
        }

        /// <summary>Pads a text with spaces to its field width (left or right) and cuts it there.</summary>
        internal static string Text(string text, int width, bool alignRight)
            => (alignRight ? text.PadLeft(width) : text.PadRight(width)).Substring(0, width);
    }

    /// <summary>What differs between the models: their first files and their own command answers.</summary>
    abstract class Model
    {
        public abstract string FirstSys { get; }
        public abstract string FirstChn { get; }

        /// <summary>The grip id of a channel until a "grip" line sets another.</summary>
        public abstract string FirstGrip(string channel);

        /// <summary>Reply data for the model's own commands; null for a command it does not know.</summary>
        public abstract byte[] Answer(Station station, byte command, byte[] sub, byte[] data);

        /// <summary>The Chn file key of a setting for a channel ("01"/"02").</summary>
        protected virtual string Key(string channel, string name) => name;

        /// <summary>The channel's switch ("ON"/"OFF") in the Chn file; null for a model without one.</summary>
        public string Switch(Station station, string channel) => station.Value("Chn", Key(channel, "Sw"));

        /// <summary>GET / PUT 03 07: the preset is the Chn file's OperatePreset; a PUT also takes that preset's temperature.</summary>
        protected byte[] Preset(Station station, byte command, byte[] data)
        {
            var channel = Encoding.ASCII.GetString(data.Take(2).ToArray());
            if (command == 0x54)
                return Encoding.ASCII.GetBytes(station.Value("Chn", Key(channel, "OperatePreset")));
            var preset = Encoding.ASCII.GetString(data.Skip(2).ToArray());
            station.SetValue("Chn", Key(channel, "OperatePreset"), preset);
            var temperature = station.Value("Chn", Key(channel, "Preset" + int.Parse(preset)));
            if (temperature != null)
                station.SetValue("Chn", Key(channel, "SettingTemp"), temperature);
            return new byte[0];
        }

        /// <summary>One sensor record: 2-char code and the channel's SettingTemp (5 chars).</summary>
        protected string Record(Station station, string code, string channel)
            => code + Station.Text(station.Value("Chn", Key(channel, "SettingTemp")), 5, true);

        protected static string Lines(params string[] lines) => string.Join("\r\n", lines) + "\r\n";

        /// <summary>The first Chn file of a one-channel model (FX305, FX805).</summary>
        protected static string OneChannelChn(string model) => Lines(
            "[" + model + " Chn]",
            "SettingTemp=0350C",
            "TempOffset= 000C",
            "Preset1=0300C",
            "Preset2=0320C",
            "Preset3=0350C",
            "Preset4=0380C",
            "Preset5=0400C",
            "OperatePreset=03",
            "IsPreset1Enabled=ON",
            "IsPreset2Enabled=ON",
            "IsPreset3Enabled=ON",
            "IsPreset4Enabled=ON",
            "IsPreset5Enabled=ON");
    }
}
