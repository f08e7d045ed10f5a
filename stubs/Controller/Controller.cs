// Stands in for the multi-room audio controller, which is not rebuilt: a plain device that speaks
// the panel's protocol on standard input and output, CR-ended lines each way, so that socat can
// put it behind a pseudo-terminal. It keeps one raw value per code and address and answers
// State, Chang, Nudge, Event, IR_Up and IR_Dn as the program reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

class Controller
{
	static readonly Dictionary<string, string> values = new Dictionary<string, string>();
	static readonly Dictionary<string, string> blocks = new Dictionary<string, string>();
	static readonly string[] sources = { "0", "1", "2", "3", "4", "E", "F", "N" };
	static readonly string[] slots = { "1", "2", "3", "4", "E", "R" };
	static Stream output;

	static void Main()
	{
		Stream input = Console.OpenStandardInput();
		output = Console.OpenStandardOutput();
		StringBuilder line = new StringBuilder();
		int c;
		while( (c = input.ReadByte()) >= 0 )
		{
			if( c == '\r' )
			{
				Answer(line.ToString().Split('/'));
				line.Length = 0;
			}
			else if( c != '\n' ) line.Append((char)c);
		}
	}

	static void Send(string line)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(line + "\r");
		output.Write(bytes, 0, bytes.Length);
		output.Flush();
	}

	/// <summary>
	/// Address fields after the code: none for 25 to 27, zone (or IR source) and selector for
	/// 12, 15, 36, 41 and 4A, else the zone.
	/// </summary>
	static int AddressLength(string code)
	{
		if( code == "25" || code == "26" || code == "27" ) return 0;
		if( code == "12" || code == "15" || code == "36" || code == "41" || code == "4A" ) return 2;
		return 1;
	}

	static void Answer(string[] t)
	{
		if( t.Length < 2 ) return;
		if( t[0] == "Event" ) { Subscribe(t); return; }
		if( t[0] == "IR_Up" && t.Length == 5 ) { blocks[t[1] + "/" + t[2]] = t[3] + "/" + t[4]; Send("IR_Up/" + t[1] + "/" + t[2]); return; }
		if( t[0] == "IR_Dn" && t.Length == 3 ) { Send("IR_Dn/" + t[1] + "/" + t[2] + "/" + Block(t[1], t[2])); return; }

		string code = t[1] == "42" ? "49" : t[1];
		int n = AddressLength(code);
		int given = t[0] == "State" ? 0 : 1;
		if( t.Length != 2 + n + given ) return;
		if( t[0] != "State" && t[0] != "Chang" && t[0] != "Nudge" ) return;
		if( code == "01" )
		{
			if( t[0] == "State" ) Send("State/01/" + t[2] + "/" + (t[2] == "0" ? "12" : "10"));
			return;
		}

		// Zone 0 is all six zones, each answered on its own line.
		List<string> zones = new List<string>();
		if( n > 0 && t[2] == "0" ) zones.AddRange(new string[] { "1", "2", "3", "4", "5", "6" });
		else zones.Add(n > 0 ? t[2] : "");
		foreach( string zone in zones )
		{
			string address = zone;
			if( n == 2 ) address += "/" + t[3];
			string key = code + "/" + address;
			if( t[0] == "Chang" ) values[key] = t[t.Length - 1];
			else if( t[0] == "Nudge" ) values[key] = Step(code, Value(code, address), t[t.Length - 1] == "1");
			string reply = "State/" + code + (address.Length > 0 ? "/" + address : "") + "/" + Value(code, address);
			if( code == "49" ) reply += "/5/1";
			Send(reply);
		}
	}

	/// <summary>
	/// Starting values: plain ones inside each range, a name slot named by its own number.
	/// </summary>
	static string Value(string code, string address)
	{
		string value;
		if( values.TryGetValue(code + "/" + address, out value) ) return value;
		switch( code )
		{
		case "11": return "1";
		case "12": return (Array.IndexOf(slots, address.Substring(address.IndexOf('/') + 1)) + 1).ToString();
		case "41": return address.Substring(address.IndexOf('/') + 1);
		case "22": return "4";
		case "24": case "44": case "46": case "47": case "48": return "1";
		case "31": return "10";
		case "32": return "8";
		case "36": return "13";
		case "45": return "2";
		case "49": case "4A": return "8950";
		default: return "0";
		}
	}

	/// <summary>
	/// One step up or down inside the range the panels list; the source cycles.
	/// </summary>
	static string Step(string code, string value, bool up)
	{
		if( code == "11" )
		{
			int i = Array.IndexOf(sources, value);
			return sources[(i + (up ? 1 : sources.Length - 1)) % sources.Length];
		}
		int low = 0, high = 1, step = 1;
		switch( code )
		{
		case "12": case "41": low = 1; high = 52; break;
		case "22": high = 8; break;
		case "23": case "43": high = 3; break;
		case "24": case "45": case "46": case "47": high = 2; break;
		case "31": high = 35; break;
		case "32": low = 1; high = 15; break;
		case "36": low = 1; high = 25; break;
		case "44": low = 1; high = 8; break;
		case "15": high = 60; break;
		case "49": low = 8810; high = 10790; step = 5; break;
		}
		int v = Convert.ToInt32(value) + (up ? step : -step);
		return Math.Max(low, Math.Min(high, v)).ToString();
	}

	static string Block(string source, string index)
	{
		string block;
		if( blocks.TryGetValue(source + "/" + index, out block) ) return block;
		int length = index == "0" ? 12 : 160;
		return length + "/" + new string('0', length);
	}

	/// <summary>
	/// "/1" answers the current event line of each zone asked for, fields in the order
	/// DispatchEvent reads them; "/0" answers nothing.
	/// </summary>
	static void Subscribe(string[] t)
	{
		if( t[t.Length - 1] != "1" ) return;
		if( t[1] == "11" && t.Length == 3 )
		{
			Send("Event/11/" + Join("11", "", new string[] { "1", "2", "3", "4", "5", "6" }));
			return;
		}
		if( t.Length != 4 ) return;
		string[] zones = t[2] == "0" ? new string[] { "1", "2", "3", "4", "5", "6" } : new string[] { t[2] };
		foreach( string z in zones )
		{
			string fields;
			switch( t[1] )
			{
			case "12": fields = Join("12", z + "/", slots); break;
			case "21": fields = Value("21", z) + "/" + Value("22", z) + "/" + Value("23", z) + "/" + Value("24", z) + "/" + Value("14", z); break;
			case "31": fields = Value("31", z) + "/" + Value("32", z) + "/" + Value("33", z) + "/" + Value("34", z) + "/" + Value("35", z) + "/"
						+ Join("36", z + "/", new string[] { "1", "2", "3", "4", "5" }); break;
			case "41": fields = Value("49", z) + "/5/1/" + Value("43", z) + "/" + Value("44", z) + "/" + Value("46", z) + "/" + Value("47", z) + "/" + Value("48", z); break;
			case "42": fields = Join("41", z + "/", new string[] { "1", "2", "3", "4", "5", "6", "7", "8" }); break;
			default: return;
			}
			Send("Event/" + t[1] + "/" + z + "/" + fields);
		}
	}

	static string Join(string code, string prefix, string[] selectors)
	{
		string[] parts = new string[selectors.Length];
		for( int i = 0; i < selectors.Length; i++ ) parts[i] = Value(code, prefix + selectors[i]);
		return string.Join("/", parts);
	}
}
