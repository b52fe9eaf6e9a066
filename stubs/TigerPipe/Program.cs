// Stand-in for the Tiger ERP's pipe server, as the add-in's Tiger login (NaviWebUtils) calls it: a
// named pipe that takes a request of 4 bytes (its length in characters) and the UTF-16 text of a
// <MethodCall Service Name SessionID> with its <Parameter Value DataType> elements, and answers 4
// bytes (the length in bytes) and the UTF-16 text of a <result-set simple-type="true" Value
// DataType> or an <error message>. It answers as a server that holds no licence: loginUser signs
// in the users given on its command line, StfCalcLst names the ERP database given there, and
// StfCalcLst2 reports no licence and no licensed users. The arguments of the calls are not read.
// Usage: TigerPipe <pipe name> <sql server> <database> <db user> <db password> [user:password ...]
using System.IO.Pipes;
using System.Security;
using System.Text;
using System.Xml.Linq;

if (args.Length < 5)
{
    Console.Error.WriteLine("usage: TigerPipe <pipe name> <sql server> <database> <db user> <db password> [user:password ...]");
    return 2;
}
var users = args.Skip(5).Select(u => u.Split(':', 2)).ToDictionary(u => u[0], u => u[1], StringComparer.OrdinalIgnoreCase);
var sessions = new Dictionary<string, int>();
// An instance that takes no connection keeps the pipe's socket listening between two calls: a
// client connecting while the last served instance is disposed would otherwise be dropped.
using var keeper = new NamedPipeServerStream(args[0], PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
Console.WriteLine($"listening on pipe {args[0]}");
while (true)
{
    using var pipe = new NamedPipeServerStream(args[0], PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
    pipe.WaitForConnection();
    try
    {
        var length = new byte[4];
        pipe.ReadExactly(length);
        var body = new byte[BitConverter.ToInt32(length) * 2];
        pipe.ReadExactly(body);
        var call = XElement.Parse(Encoding.Unicode.GetString(body));
        var parameters = call.Elements("Parameter").Select(p => (string)p.Attribute("Value")).ToList();
        var session = (string)call.Attribute("SessionID");
        Console.WriteLine($"{call.Attribute("Service")?.Value}.{call.Attribute("Name")?.Value}");
        string answer = (string)call.Attribute("Name") switch
        {
            "loginUser" when parameters.Count >= 2 && users.TryGetValue(parameters[0], out var password) && password == parameters[1]
                => Value(Login(parameters[0])),
            "loginUser" => Error("Kullanıcı adı ya da şifre hatalı."),
            "logoutUser" => Value(Logout(session)),
            "StfCalcLst" when sessions.ContainsKey(session) => Value(string.Join(";~", args[3], args[4], "2", args[1], args[2], string.Empty, string.Empty)),
            // No licence: licence flag 0, licensed users 0; then the user's number, two module flags, the admin flag, the statistics flag.
            "StfCalcLst2" when sessions.TryGetValue(session, out var userNr) => Value(string.Join(";~", "0", "0", userNr, "0", "0", userNr == 1 ? "1" : "0", "0")),
            "StfCalcLst" or "StfCalcLst2" => Error("Oturum bulunamadı."),
            var name => Error($"Bilinmeyen yöntem: {name}")
        };
        var reply = Encoding.Unicode.GetBytes(answer);
        // Length and text in one write: the client reads the text with a single read.
        pipe.Write([.. BitConverter.GetBytes(reply.Length), .. reply]);
        pipe.Flush();
        // The client reads the reply before it closes its end.
        pipe.ReadByte();
    }
    catch (Exception e) when (e is IOException or System.Xml.XmlException)
    {
        Console.Error.WriteLine(e.Message);
    }
}

string Login(string user)
{
    var id = Guid.NewGuid().ToString("N");
    sessions[id] = users.Keys.ToList().FindIndex(u => u.Equals(user, StringComparison.OrdinalIgnoreCase)) + 1;
    return id;
}

string Logout(string session)
{
    sessions.Remove(session);
    return string.Empty;
}

static string Value(string value) => $"<result-set simple-type=\"true\" Value=\"{SecurityElement.Escape(value)}\" DataType=\"String\"/>";

static string Error(string message) => $"<error message=\"{SecurityElement.Escape(message)}\"/>";
