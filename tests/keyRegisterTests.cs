/*
 * Checks that the trial and full registrations each send a GET to their vendor page carrying every
 * machine field. The helper points the default web proxy at a loopback listener, runs the
 * registration on another task, and returns the first request line it captures after answering
 * with an empty 200.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace outlookAttachmentReminder
{
    public class keyRegisterTests
    {
        /// <summary>
        /// Query keys every request must carry, each matched right after a ? or &amp;.
        /// </summary>
        private static readonly string[] fields = { "driveModel", "OS", "SerialNumber", "SystemName", "UserName", "Processor",
            "ProcessorId", "signature", "BaseBoard_Product", "BaseBoard_Manufacturer", "productName", "ProductVersion" };

        // Runs the job with a loopback listener of this test as the proxy and returns the request line it sent.
        private static string RequestOf(Action job)
        {
            // Port 0 lets the system pick a free port, which is read back for the proxy.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            var request = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    var requestLine = reader.ReadLine();
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    var answer = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 0\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                    return requestLine;
                }
            });
            // The job is not awaited; the test only waits for the listener to receive a request.
            Task.Run(job);
            Assert.True(request.Wait(TimeSpan.FromSeconds(30)), "the job sent no request");
            listener.Stop();
            foreach (var field in fields)
                Assert.Matches("[?&]" + field + "=", request.Result);
            return request.Result;
        }

        [Fact]
        public void TrialReportsThisMachineToTheTrialPage()
        {
            Assert.StartsWith("GET http://www.vendor.example/products/trial.php?", RequestOf(keyRegister.trial));
        }

        [Fact]
        public void FullReportsThisMachineAndTheKeyToTheRegisterPage()
        {
            var request = RequestOf(() => keyRegister.full("ABC-123"));
            Assert.StartsWith("GET http://www.vendor.example/products/register.php?", request);
            // The trailing space marks the end of the request target before the HTTP version, so
            // the key must be the last field.
            Assert.Contains("&productkey=ABC-123 ", request);
        }
    }
}
