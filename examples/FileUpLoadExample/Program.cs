/*
 * Uploads one file from the command line and turns its outcome into the exit code. It prints each
 * event, then blocks the main thread until the completed or the aborted handler sets the reset
 * event.
 */
using System;
using System.IO;
using System.Threading;

namespace Talvebex.FileUpLoad.Examples
{
    /// <summary>
    /// Stands in for the page that hosts FileUpLoadTaskManager: uploads one file and prints every
    /// event. Exits 0 when the upload completes, 1 when it is aborted.
    /// </summary>
    public class FileUpLoadExample
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: mono FileUpLoadExample.exe SERVICE_URL FILE [CHUNK_SIZE]");
                // Exit code 2 keeps a usage error apart from the 0 and 1 that report how the
                // upload ended.
                return 2;
            }
            FileUpLoad upload = new FileUpLoad(args[0], new FileInfo(args[1]));
            if (args.Length > 2)
                upload.SingleUpLoadSize = int.Parse(args[2]);
            bool completed = false;
            ManualResetEvent over = new ManualResetEvent(false);
            upload.UpLoadBegin += (sender, e) =>
                Console.WriteLine("UpLoadBegin " + e.FileName + ": " + e.UpLoadedSize + " of " + e.FileSize + " bytes");
            upload.UpLoading += (sender, e) =>
                Console.WriteLine("UpLoading " + e.FileName + ": " + e.UpLoadedSize + " bytes");
            upload.UpLoadCompleted += (sender, e) =>
            {
                Console.WriteLine("UpLoadCompleted " + e.FileName);
                // Only the completed handler sets this, so an abort leaves it false and Main
                // returns 1.
                completed = true;
                over.Set();
            };
            upload.UpLoadAborted += (sender, e) =>
            {
                Console.WriteLine("UpLoadAborted " + e.FileName);
                over.Set();
            };
            upload.UpLoad();
            // There is no timeout, so a run that raises neither ending event never returns.
            over.WaitOne();
            return completed ? 0 : 1;
        }
    }
}
