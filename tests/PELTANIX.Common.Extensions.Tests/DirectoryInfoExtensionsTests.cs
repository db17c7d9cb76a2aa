/*
 * Creates a unique temp tree holding a.txt and sub/b.txt, copies it once without and once with
 * recursion, and checks which files arrive; the finally block deletes the whole tree even when an
 * assertion fails.
 */
using System;
using System.IO;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class DirectoryInfoExtensionsTests
    {
        [Fact]
        public void CopyToCopiesFlatOrRecursive()
        {
            // A fresh Guid folder keeps repeated runs apart.
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var source = Path.Combine(root, "source");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");
            try
            {
                new DirectoryInfo(source).CopyTo(Path.Combine(root, "flat"), false);
                new DirectoryInfo(source).CopyTo(Path.Combine(root, "deep"), true);

                Assert.Equal("a", File.ReadAllText(Path.Combine(root, "flat", "a.txt")));
                Assert.False(Directory.Exists(Path.Combine(root, "flat", "sub")));
                Assert.Equal("b", File.ReadAllText(Path.Combine(root, "deep", "sub", "b.txt")));
                // Copying from a missing source throws DirectoryNotFoundException.
                Assert.Throws<DirectoryNotFoundException>(() => new DirectoryInfo(Path.Combine(root, "none")).CopyTo(Path.Combine(root, "x"), true));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
