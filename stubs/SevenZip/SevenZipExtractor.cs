// Stand-in for SevenZipSharp (not served here): the extractor CompressUtil uses; the work is handed to SharpCompress (.7z and .zip).
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;

namespace SevenZip
{
    public class PercentDoneEventArgs : EventArgs
    {
        internal PercentDoneEventArgs(byte percentDone) { PercentDone = percentDone; }

        public byte PercentDone { get; }
    }

    public class ProgressEventArgs : PercentDoneEventArgs
    {
        internal ProgressEventArgs(byte percentDone) : base(percentDone) { }
    }

    public class SevenZipExtractor : IDisposable
    {
        readonly IArchive archive;

        public SevenZipExtractor(string archiveFullName)
        {
            archive = ArchiveFactory.Open(archiveFullName, new ReaderOptions());
            ArchiveFileNames = archive.Entries.Select(e => e.Key).ToList().AsReadOnly();
        }

        // Entry names (with their paths) in archive order.
        public ReadOnlyCollection<string> ArchiveFileNames { get; }

        // Raised with 0 before the first entry and with entries done * 100 / entries after each one.
        public event EventHandler<ProgressEventArgs> Extracting;

        // Entries keep their paths under the directory; existing files are overwritten.
        public void ExtractArchive(string directory)
        {
            Directory.CreateDirectory(directory);
            var options = new ExtractionOptions { ExtractFullPath = true, Overwrite = true };
            int done = 0;
            Extracting?.Invoke(this, new ProgressEventArgs(0));
            void Done() => Extracting?.Invoke(this, new ProgressEventArgs((byte)(++done * 100 / ArchiveFileNames.Count)));
            // A solid or 7z archive is read in one pass; any other one entry by entry.
            if (archive.IsSolid || archive.Type == ArchiveType.SevenZip)
                using (IReader reader = archive.ExtractAllEntries())
                    while (reader.MoveToNextEntry())
                    {
                        if (!reader.Entry.IsDirectory) reader.WriteEntryToDirectory(directory, options);
                        Done();
                    }
            else
                foreach (IArchiveEntry entry in archive.Entries)
                {
                    if (!entry.IsDirectory) entry.WriteToDirectory(directory, options);
                    Done();
                }
        }

        public void Dispose() { archive.Dispose(); }
    }
}
