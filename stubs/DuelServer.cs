// Stand-in for the YGOPro game server, which is not rebuilt here. Run with
// `dotnet run stubs/DuelServer.cs -- SCRIPT [PORT]`: it listens on 127.0.0.1 (port 7911 by default),
// sends the script to the bot line by line (`#` lines are comments), waits for the bot's answer
// after each prompt (idle, chain, select), prints prompt and answer, and closes at the end.
using System.Net;
using System.Net.Sockets;

string[] script = File.ReadAllLines(args[0]);
int port = args.Length > 1 ? int.Parse(args[1]) : 7911;
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("Waiting for the bot on 127.0.0.1:" + port);
using (TcpClient client = listener.AcceptTcpClient())
{
    StreamReader reader = new StreamReader(client.GetStream());
    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
    foreach (string line in script.Where(line => line.Trim().Length > 0 && !line.StartsWith('#')))
    {
        writer.WriteLine(line);
        if (line.Split(' ')[0] is "idle" or "chain" or "select")
            Console.WriteLine(line + " -> " + reader.ReadLine());
    }
}
listener.Stop();
