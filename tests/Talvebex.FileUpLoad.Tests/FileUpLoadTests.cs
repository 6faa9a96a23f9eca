/*
 * Runs the client end to end against a real service host that each test opens on its own free
 * loopback port. Each test uploads a fresh 10000-byte temporary file. The constructor opens the
 * host, writes the file and clears the static abort flag. Dispose closes the host and deletes the
 * source. The tests cover event order and chunk offsets, abort and resume through the kept ".up"
 * part, fault mapping and logging, and how FileUpLoadItem.Read cuts chunks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using log4net.Appender;
using Talvebex.FileUpLoad.Examples;
using Xunit;

namespace Talvebex.FileUpLoad.Tests
{
    /// <summary>
    /// The client against the service opened as the host example opens it. FileUpLoad.IsAbort is
    /// static, so these tests stay in one class and never run in parallel with each other.
    /// </summary>
    public class FileUpLoadTests : IDisposable
    {
        /// <summary>
        /// The service writes under this folder, and the tests look for the source file's name
        /// there. The name carries ".up" while the upload is incomplete.
        /// </summary>
        private static readonly string UpLoadFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TempFiles");
        private readonly string url;
        private readonly ServiceHost host;
        private readonly FileInfo source;
        /// <summary>
        /// Byte i is i % 251, so the pattern does not line up with 2000- or 3000-byte chunks, and a
        /// chunk written at a wrong offset changes the compared bytes.
        /// </summary>
        private readonly byte[] content = Enumerable.Range(0, 10000).Select(i => (byte)(i % 251)).ToArray();

        public FileUpLoadTests()
        {
            // Port 0 lets the system pick a free port. The listener is stopped just before the
            // host binds that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            url = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/UpLoadService.svc";
            free.Stop();
            host = UpLoadServiceHost.Open(url);
            source = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin"));
            File.WriteAllBytes(source.FullName, content);
            // The flag is static, and an abort test can leave it set, so every test starts from
            // false.
            FileUpLoad.IsAbort = false;
        }

        public void Dispose()
        {
            host.Close();
            source.Delete();
        }

        private string Uploaded(string suffix)
        {
            return Path.Combine(UpLoadFolder, source.Name + suffix);
        }

        [Fact]
        public void FileArrivesInChunksWithItsEvents()
        {
            List<string> events = new List<string>();
            ManualResetEvent over = new ManualResetEvent(false);
            FileUpLoad upload = new FileUpLoad(url, source) { SingleUpLoadSize = 3000 };
            upload.UpLoadBegin += (sender, e) => events.Add("begin " + e.UpLoadedSize + "/" + e.FileSize);
            upload.UpLoading += (sender, e) => events.Add("uploading " + e.UpLoadedSize);
            upload.UpLoadCompleted += (sender, e) => { events.Add("completed"); over.Set(); };
            upload.UpLoadAborted += (sender, e) => { events.Add("aborted"); over.Set(); };

            upload.UpLoad();

            Assert.True(over.WaitOne(30000));
            // With 3000-byte chunks of a 10000-byte file, begin reports 0 of 10000. Progress then
            // reports 3000, 6000 and 9000, and the last 1000-byte chunk reaches 10000.
            Assert.Equal(new[] { "begin 0/10000", "uploading 3000", "uploading 6000", "uploading 9000", "uploading 10000", "completed" }, events);
            Assert.Equal(content, File.ReadAllBytes(Uploaded("")));
        }

        [Fact]
        public void AbortStopsTheChainAndAResumeFinishesTheFile()
        {
            ManualResetEvent aborted = new ManualResetEvent(false);
            // Counts upload and abort replies together, so the part file's length is read only
            // after the service has answered all three calls.
            CountdownEvent replies = new CountdownEvent(3);
            FileUpLoad first = new FileUpLoad(url, source) { SingleUpLoadSize = 2000 };
            first.UpLoading += (sender, e) => first.Abort();
            first.UpLoadAborted += (sender, e) => aborted.Set();
            // The chunk already on its way when Abort is called still gets its reply.
            first.UpLoadService.UpLoadCompleted += (sender, e) => replies.Signal();
            first.UpLoadService.AbortCompleted += (sender, e) => replies.Signal();

            first.UpLoad();

            Assert.True(aborted.WaitOne(30000));
            Assert.True(replies.Wait(30000));
            long kept = new FileInfo(Uploaded(".up")).Length;
            // Abort comes on the first 2000-byte progress event. The chunk already sent may still
            // be written, so the part holds 2000 to 4000 bytes.
            Assert.InRange(kept, 2000, 4000);
            Assert.False(File.Exists(Uploaded("")));

            // Clears the static flag before the second upload, as the constructor does for each
            // test.
            FileUpLoad.IsAbort = false;
            long resumedFrom = -1;
            ManualResetEvent completed = new ManualResetEvent(false);
            FileUpLoad second = new FileUpLoad(url, source) { SingleUpLoadSize = 2000 };
            second.UpLoadBegin += (sender, e) => resumedFrom = e.UpLoadedSize;
            second.UpLoadCompleted += (sender, e) => completed.Set();

            second.UpLoad();

            Assert.True(completed.WaitOne(30000));
            // The second upload begins at the kept length and not at 0, so it resumed from the
            // part.
            Assert.Equal(kept, resumedFrom);
            Assert.Equal(content, File.ReadAllBytes(Uploaded("")));
        }

        [Fact]
        public void ExampleReportsAnEmptyFileAborted()
        {
            // Empties the source file. The example returns 1, which means its upload raised
            // UpLoadAborted and not UpLoadCompleted.
            File.WriteAllBytes(source.FullName, new byte[0]);

            Assert.Equal(1, FileUpLoadExample.Main(new[] { url, source.FullName }));
        }

        [Fact]
        public void FailingCallBecomesAFaultAndIsLogged()
        {
            MemoryAppender log = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            Exception error = null;
            ManualResetEvent answered = new ManualResetEvent(false);
            Service.UpLoadServiceClient client = new Service.UpLoadServiceClient(new BasicHttpBinding(), new EndpointAddress(url));
            client.BeginUpLoadCompleted += (sender, e) => { error = e.Error; answered.Set(); };

            // The name "../outside.txt" points outside the upload folder. The client is expected
            // to receive the refusal as a FaultException.
            client.BeginUpLoadAsync("../outside.txt", 1, Guid.NewGuid().ToString("N"), true);

            Assert.True(answered.WaitOne(30000));
            Assert.IsAssignableFrom<FaultException>(error);
            // The log event may arrive after the reply, so this polls up to 100 × 50 ms, which is
            // 5 s.
            for (int i = 0; i < 100 && log.GetEvents().Length == 0; i++)
                Thread.Sleep(50);
            Assert.Contains(log.GetEvents(), e => e.Level == log4net.Core.Level.Debug && e.RenderedMessage.Contains("UnauthorizedAccessException"));
        }

        [Fact]
        public void ReadClampsTheLastChunkAndEndsWithNull()
        {
            FileUpLoadItem item = new FileUpLoad(url, source).CurrentFileUpLoadItem;
            // With 8000 of 10000 bytes uploaded, a 3000-byte read is clamped to the remaining 2000
            // bytes, 8000 to 9999.
            item.UpLoadedSize = 8000;

            Assert.Equal(content.Skip(8000).ToArray(), item.Read(3000, 8000));

            item.UpLoadedSize = 10000;
            // Once the uploaded size equals the file size nothing is left, and Read returns null.
            Assert.Null(item.Read(3000, 10000));
            item.Dispose();
        }

        [Fact]
        public void ReadFillsTheChunkFromAStreamThatGivesLessAtATime()
        {
            string pipe = source.FullName + ".pipe";
            // mkfifo creates a named pipe, so this test needs mkfifo and sh on the machine.
            System.Diagnostics.Process.Start("mkfifo", pipe).WaitForExit();
            // The file's first 20 bytes go into the pipe in two writes, 300 ms apart.
            System.Diagnostics.Process writer = System.Diagnostics.Process.Start("sh", "-c \"{ head -c 10; sleep 0.3; head -c 10; } < '" + source.FullName + "' > '" + pipe + "'\"");
            FileUpLoadItem item = new FileUpLoadItem() { FileInfo = new FileInfo(pipe), FileSize = 20 };

            // The pipe yields 10 bytes, then 10 more after 300 ms. A single stream read could
            // return short, so this expects Read to keep reading until all 20 bytes are in.
            Assert.Equal(content.Take(20).ToArray(), item.Read(20, -1));
            item.Dispose();
            writer.WaitForExit();
            File.Delete(pipe);
        }
    }
}
