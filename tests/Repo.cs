using System;
using System.IO;

namespace Tests
{
    static class Repo
    {
        /// <summary>
        /// A folder of the checkout the tests were built from, found by walking up from the tests' binaries.
        /// </summary>
        public static string Dir(string path)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, path)))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(dir, path);
        }
    }
}
