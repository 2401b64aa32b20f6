// Stand-in for the Syroot.Windows.IO package, which is not served here.
// Only the members that ORICopyUtility.DownloadExternal calls: the Downloads
// folder resolves to the user's home folder + Downloads.
using System;

namespace Syroot.Windows.IO
{
    public enum KnownFolderType
    {
        Downloads
    }

    public class KnownFolder
    {
        public KnownFolder(KnownFolderType type)
        {
        }

        public string Path
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads"); }
        }
    }
}
