/*
 * Searches every ready fixed drive for files whose names match a pattern, on a thread-pool task.
 * Each drive is walked depth-first with an explicit stack, which counts directories, files and
 * unreadable folders as it goes. Every match raises FileFound, and the counts go out through
 * StatUpdate once 250 ms have passed since the last update, and once more at the end. Both events
 * are raised on the search's thread. Dispose only sets a flag that the loop reads between folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace RALLATO.ALRARIX.Detect
{
    /// <summary>
    /// Walks every ready fixed drive for files whose names match a pattern, off the caller's
    /// thread, raising FileFound for each match and StatUpdate with the running counts.
    /// </summary>
    public class DriveSearcher : IDisposable
    {
        public delegate void StatUpdateHandler(int FileCount, int DirectoryCount, int AccessErrors, int FoundFiles);
        public delegate void FileFoundHandler(FileInfo file);

        public event StatUpdateHandler StatUpdate;
        public event FileFoundHandler FileFound;

        readonly Regex fileName;
        readonly Stopwatch sinceUpdate = new Stopwatch();
        bool disposed;
        int fileCount, directoryCount, accessErrors, foundFiles;

        /// <summary>
        /// The pattern is a regular expression that must match the whole file name, ignoring case.
        /// </summary>
        public DriveSearcher(string pattern)
        {
            // The group keeps an alternation anchored as a whole: "x|y" becomes ^(x|y)$, so it
            // matches only "x" or "y", not "xz".
            fileName = new Regex("^(" + pattern + ")$", RegexOptions.IgnoreCase);
        }

        public System.Threading.Tasks.Task SearchAllDrives()
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                sinceUpdate.Restart();
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.DriveType == DriveType.Fixed && drive.IsReady)
                    {
                        Search(drive.RootDirectory);
                    }
                }
                RaiseStatUpdate();
            });
        }

        private void Search(DirectoryInfo root)
        {
            Stack<DirectoryInfo> folders = new Stack<DirectoryInfo>();
            folders.Push(root);
            // The flag is read once per folder, so a folder already listed is finished and its
            // matches are still reported.
            while (folders.Count > 0 && !disposed)
            {
                DirectoryInfo folder = folders.Pop();
                directoryCount++;
                FileSystemInfo[] entries;
                try
                {
                    entries = folder.GetFileSystemInfos();
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException || ex is System.Security.SecurityException)
                {
                    // A folder that cannot be listed has already been counted as a directory, so
                    // it adds to both counts, and its contents are skipped.
                    accessErrors++;
                    continue;
                }
                foreach (FileSystemInfo entry in entries)
                {
                    // Links and junctions are not followed, so the walk ends
                    if ((entry.Attributes & FileAttributes.ReparsePoint) != 0)
                    {
                        continue;
                    }
                    if (entry is DirectoryInfo)
                    {
                        folders.Push((DirectoryInfo)entry);
                        continue;
                    }
                    fileCount++;
                    if (fileName.IsMatch(entry.Name))
                    {
                        foundFiles++;
                        FileFound?.Invoke((FileInfo)entry);
                    }
                }
                // Updates are checked only after a whole folder, so a very large folder can delay
                // one.
                if (sinceUpdate.ElapsedMilliseconds >= 250)
                {
                    RaiseStatUpdate();
                }
            }
        }

        private void RaiseStatUpdate()
        {
            // Restarting here makes the next periodic update wait another full 250 ms.
            sinceUpdate.Restart();
            StatUpdate?.Invoke(fileCount, directoryCount, accessErrors, foundFiles);
        }

        /// <summary>
        /// Stops a search that is still going.
        /// </summary>
        public void Dispose()
        {
            disposed = true;
        }
    }
}
