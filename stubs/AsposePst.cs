// Stand-in for the paid mail library's PST storage (no served package writes PST files): a zip at
// the given path, written entry by entry as items are added, so that its size grows. A folder is
// the entry "Folder/Sub/", a message "Folder/Sub/NNN.eml" (the root folder's at the top), and the
// store's display name is the text of the entry ".displayname".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public class MessageStore
    {
        private readonly PersonalStorage storage;

        internal MessageStore(PersonalStorage storage)
        {
            this.storage = storage;
        }

        public void ChangeDisplayName(string name)
        {
            byte[] text = Encoding.UTF8.GetBytes(name);
            storage.Write(".displayname", stream => stream.Write(text, 0, text.Length));
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage storage;
        private readonly string path;
        private readonly Dictionary<string, FolderInfo> subFolders = new Dictionary<string, FolderInfo>(StringComparer.OrdinalIgnoreCase);
        private int messageCount;

        // path: "" for the root folder, else "Folder/Sub/".
        internal FolderInfo(PersonalStorage storage, string path)
        {
            this.storage = storage;
            this.path = path;
        }

        public FolderInfo GetSubFolder(string name) => subFolders.TryGetValue(name, out FolderInfo folder) ? folder : null;

        public FolderInfo AddSubFolder(string name)
        {
            FolderInfo folder = new FolderInfo(storage, path + name + "/");
            storage.Write(folder.path, stream => { });
            subFolders.Add(name, folder);
            return folder;
        }

        public void AddMessage(MailMessage message)
        {
            storage.Write(path + (++messageCount).ToString("D3") + ".eml", stream => message.Save(stream, SaveOptions.DefaultEml));
        }
    }

    public class PersonalStorage : IDisposable
    {
        private readonly FileStream file;
        private readonly ZipArchive archive;

        private PersonalStorage(string path)
        {
            file = File.Create(path);
            archive = new ZipArchive(file, ZipArchiveMode.Create, true);
            Store = new MessageStore(this);
            RootFolder = new FolderInfo(this, string.Empty);
        }

        public MessageStore Store { get; }
        public FolderInfo RootFolder { get; }

        // A new store; a file already at the path is replaced.
        public static PersonalStorage Create(string path, FileFormatVersion version) => new PersonalStorage(path);

        // Each entry is in the file once written.
        internal void Write(string name, Action<Stream> content)
        {
            using (Stream stream = archive.CreateEntry(name).Open())
                content(stream);
            file.Flush();
        }

        public void Dispose()
        {
            archive.Dispose();
            file.Dispose();
        }
    }
}
