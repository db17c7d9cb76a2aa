using System;
using System.IO;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// The directoryInfo extensions
    /// </summary>
    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// Copy Directory To Target Directory with by passing recursive boolean flag 
        /// </summary>
        /// <param name="source">Source Directory</param>
        /// <param name="destination">Destination Directory</param>
        /// <param name="recursive">Is Recursive</param>
        public static void CopyTo(this DirectoryInfo source, String destination, Boolean recursive)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            // Get Information About the source and destination directory
            var destinationDirectory = new DirectoryInfo(destination);

            // If the source directory doesn't exist
            if (!source.Exists)
            {
                throw new DirectoryNotFoundException("Source directory not found: " + source.FullName);
            }

            // If the destination directory doesn't exist, Make a new directory     
            if (!destinationDirectory.Exists)
            {
                destinationDirectory.Create();
            }

            // Copy All File Directory From Source to Destination
            var files = source.GetFiles();
            foreach (var file in files)
            {
                // Only the file names are kept; attributes other than those File.Copy carries are
                // not copied.
                file.CopyTo(Path.Combine(destinationDirectory.FullName,
                    file.Name), true);
            }

            // By passing recursive
            if (!recursive) { return; }

            var sourceDirectories = source.GetDirectories();
            foreach (var sourceDirInfo in sourceDirectories)
            {
                // Each subdirectory goes to the same name under the destination, and the recursive
                // flag is passed down to every level.
                CopyTo(sourceDirInfo, Path.Combine(destinationDirectory.FullName,
                    sourceDirInfo.Name), recursive);
            }
        }
    }
}
