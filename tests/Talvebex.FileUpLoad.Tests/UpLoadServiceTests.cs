/*
 * Calls the service directly, without a host, through a subclass that writes into a fresh
 * temporary folder. The subclass also records each manager event, prefixed with the upload's GUID.
 * An upload starts with BeginUpLoad under a GUID and sends 400-byte chunks with UpLoad. It ends
 * either with the finished file replacing its ".up" part or with Abort. Other tests cover
 * UpLoadFileManager under parallel load, a renamed upload, a resumed one, a dropped one, and
 * refused calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Talvebex.FileUpLoad.Service;
using Xunit;

namespace Talvebex.FileUpLoad.Tests
{
    /// <summary>
    /// A service type of its own, so it gets its own manager, writing into a fresh folder, with a
    /// subscriber attached where the service lets a subclass attach one.
    /// </summary>
    public class FolderUpLoadService : UpLoadService
    {
        /// <summary>
        /// A GUID-named folder per run, so files left by earlier runs can never make a name taken
        /// or a part resumable.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "Talvebex.Tests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This list is shared by every instance, so each test filters it by its own GUID prefix.
        /// </summary>
        public static readonly List<string> Events = new List<string>();

        protected override string UpLoadFolder
        {
            get { return Folder; }
        }

        protected override void OnUpLoadFileManagerRegister(UpLoadFileManager manager)
        {
            // Each line starts with the upload's ID, which lets a test pick out only its own
            // upload's events.
            manager.UpLoadBegin += (sender, e) => Events.Add(e.ID + " begin " + e.UpLoadedSize);
            manager.UpLoading += (sender, e) => Events.Add(e.ID + " uploading " + e.UpLoadedSize);
            manager.UpLoadCompleted += (sender, e) => Events.Add(e.ID + " completed");
            manager.UpLoadAborted += (sender, e) => Events.Add(e.ID + " aborted");
        }
    }

    public class UpLoadServiceTests
    {
        private readonly UpLoadService service = new FolderUpLoadService();
        /// <summary>
        /// Byte i is i * 7 cut to a byte. The 1000 bytes go out as chunks of 400, 400 and 200.
        /// </summary>
        private readonly byte[] content = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();

        private static string NewGuid()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static string PathOf(string name)
        {
            return Path.Combine(FolderUpLoadService.Folder, name);
        }

        private void Send(string guid, int from, int to)
        {
            // Sends content from offset from up to to in chunks of at most 400 bytes. For example,
            // Send(g, 400, 1000) sends 400 bytes and then 200.
            for (int offset = from; offset < to; offset += 400)
                service.UpLoad(content.Skip(offset).Take(Math.Min(400, to - offset)).ToArray(), guid);
        }

        [Fact]
        public void ChunksAfterBeginUpLoadEndAsTheFile()
        {
            string guid = NewGuid();
            var info = service.BeginUpLoad("whole.bin", content.Length, guid, true);
            // A new name starts at 0, and BeginUpLoad creates its empty ".up" part right away.
            Assert.Equal(0, info.UploadedSize);
            Assert.True(File.Exists(PathOf("whole.bin.up")));

            Send(guid, 0, content.Length);

            Assert.Equal(content, File.ReadAllBytes(PathOf("whole.bin")));
            Assert.False(File.Exists(PathOf("whole.bin.up")));
        }

        [Fact]
        public void OneManagerTakesManyUpLoadsAtOnce()
        {
            UpLoadFileManager manager = new UpLoadFileManager(FolderUpLoadService.Folder);
            int aborted = 0;
            // The handlers run on many threads at once, so the count is taken with Interlocked.
            manager.UpLoadAborted += (sender, e) => Interlocked.Increment(ref aborted);
            string[] guids = Enumerable.Range(0, 20000).Select(i => NewGuid()).ToArray();

            // Begins 20000 uploads and then aborts them all, each phase across parallel threads.
            // Every abort must raise exactly one event.
            Parallel.ForEach(guids, guid => manager.BeginUpLoad(guid + ".bin", guid, 0, content.Length));
            Parallel.ForEach(guids, guid => manager.Abort(guid, true));

            Assert.Equal(guids.Length, aborted);
        }

        [Fact]
        public void ExistingNameIsSavedUnderANewName()
        {
            File.WriteAllBytes(PathOf("taken.txt"), new byte[] { 1 });

            var info = service.BeginUpLoad("taken.txt", content.Length, NewGuid(), true);

            // When the name is taken, the upload is saved as 32 hex digits, a GUID in "N" form,
            // keeping the original extension.
            Assert.Matches("^[0-9a-f]{32}\\.txt$", info.SavedFileName);
            Assert.Equal(0, info.UploadedSize);
            Assert.True(File.Exists(PathOf(info.SavedFileName + ".up")));
        }

        [Fact]
        public void AbortKeepsThePartForAResumeOnlyWithKeepOn()
        {
            string first = NewGuid();
            service.BeginUpLoad("resumed.bin", content.Length, first, true);
            Send(first, 0, 400);
            service.Abort(first, true);
            // After one 400-byte chunk and an abort with true, the part stays at 400 bytes.
            Assert.Equal(400, new FileInfo(PathOf("resumed.bin.up")).Length);

            string second = NewGuid();
            var info = service.BeginUpLoad("resumed.bin", content.Length, second, true);
            // A new GUID with the same name resumes the kept part at 400 and keeps the name,
            // instead of renaming it as for a taken file.
            Assert.Equal(400, info.UploadedSize);
            Assert.Equal("resumed.bin", info.SavedFileName);
            Send(second, 400, content.Length);
            Assert.Equal(content, File.ReadAllBytes(PathOf("resumed.bin")));

            string dropped = NewGuid();
            service.BeginUpLoad("dropped.bin", content.Length, dropped, true);
            Send(dropped, 0, 400);
            service.Abort(dropped, false);
            // An abort with false deletes the part.
            Assert.False(File.Exists(PathOf("dropped.bin.up")));
        }

        [Fact]
        public void BadCallsAreIgnoredOrRefused()
        {
            service.BeginUpLoad("unknown.bin", content.Length, NewGuid(), true);
            // A chunk under an unknown GUID is ignored, so the begun upload's part stays empty.
            service.UpLoad(content, NewGuid());
            Assert.Equal(0, new FileInfo(PathOf("unknown.bin.up")).Length);

            string guid = NewGuid();
            service.BeginUpLoad("twice.bin", content.Length, guid, true);
            // Beginning again under a GUID that is already open throws ArgumentException.
            Assert.Throws<ArgumentException>(() => service.BeginUpLoad("other.bin", content.Length, guid, true));

            Assert.Throws<UnauthorizedAccessException>(() => service.BeginUpLoad("../x.txt", content.Length, NewGuid(), true));
        }

        [Fact]
        public void SubscriberGetsTheEventsInOrder()
        {
            string completed = NewGuid();
            service.BeginUpLoad("events.bin", content.Length, completed, false);
            Send(completed, 0, content.Length);
            string aborted = NewGuid();
            service.BeginUpLoad("aborted.bin", content.Length, aborted, false);
            service.Abort(aborted, false);

            // The completed upload reports begin 0, then progress after each chunk at 400, 800 and
            // 1000, then completed. The aborted upload sent no chunks and reports only begin and
            // aborted.
            Assert.Equal(new[] { completed + " begin 0", completed + " uploading 400", completed + " uploading 800", completed + " uploading 1000", completed + " completed" },
                FolderUpLoadService.Events.Where(e => e.StartsWith(completed)).ToArray());
            Assert.Equal(new[] { aborted + " begin 0", aborted + " aborted" },
                FolderUpLoadService.Events.Where(e => e.StartsWith(aborted)).ToArray());
        }
    }
}
