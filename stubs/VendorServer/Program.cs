// Stand-in for the vendor's registration server, which can't be had here. It takes the program's requests as an
// HTTP proxy on 127.0.0.1 alone (http_proxy=http://127.0.0.1:PORT), prints each registration and refuses it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace VendorServer
{
    class Program
    {
        static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8080);
            listener.Start();
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    var url = new Uri(reader.ReadLine().Split(' ')[1]);
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    var fields = url.Query.TrimStart('?').Split('&').Select(Uri.UnescapeDataString);
                    Console.WriteLine(url.Segments.Last() + ": " + string.Join("; ", fields));
                    var answer = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 7\r\n\r\nrefused");
                    stream.Write(answer, 0, answer.Length);
                }
            }
        }
    }
}
