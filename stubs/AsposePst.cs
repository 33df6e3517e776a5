// Stand-in for the paid mail library's PST storage (no served package writes PST files).
using System;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public class MessageStore
    {
        public void ChangeDisplayName(string name) => throw new NotImplementedException("Back up the checked folders (StartProcess, Local route)");
    }

    public class FolderInfo
    {
        public FolderInfo GetSubFolder(string name) => throw new NotImplementedException("Back up the checked folders (StartProcess, Local route)");

        public FolderInfo AddSubFolder(string name) => throw new NotImplementedException("Back up the checked folders (StartProcess, Local route)");
    }

    public class PersonalStorage : IDisposable
    {
        public MessageStore Store { get; set; }
        public FolderInfo RootFolder { get; set; }

        public static PersonalStorage Create(string path, FileFormatVersion version) => throw new NotImplementedException("Back up the checked folders (StartProcess, Local route)");

        public void Dispose() => throw new NotImplementedException("Back up the checked folders (StartProcess, Local route)");
    }
}
