/*
 * Pairs two FileInfo objects, a source and a destination, behind plain read-write properties; the
 * constructor sets both without checking them for null or for existence.
 */
using System.Windows.Forms;
using System.IO;

namespace PaperManagementApplication
{
    public class FilePair
    {
        private FileInfo source;
        private FileInfo dest;

        public FileInfo Source
        {
            get { return source; }
            set { source = value; }
        }


        public FileInfo Dest
        {
            get { return dest; }
            set { dest = value; }
        }

        public FilePair(FileInfo sourceIn, FileInfo destIn)
        {
            this.Source = sourceIn;
            this.Dest = destIn;
        }
    }
}
