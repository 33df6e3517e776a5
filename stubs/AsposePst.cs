// Stand-in for the paid mail library's PST storage (no served package writes PST files): a zip at
// the given path, written entry by entry as items are added, so that its size grows. A folder is
// the entry "Folder/Sub/", a message "Folder/Sub/NNN.eml" (the root folder's at the top), and the
// store's display name is the text of the entry ".displayname". FromFile opens such a zip to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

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

        // The last name of the path; "" for the root folder.
        public string DisplayName => path.TrimEnd('/').Split('/').Last();

        // Of a store opened by FromFile: the folders directly below, in the order written.
        public List<FolderInfo> GetSubFolders() =>
            storage.Entries(path).Where(name => name.EndsWith("/")).Select(name => new FolderInfo(storage, name)).ToList();

        // Of a store opened by FromFile: the messages of this folder, in the order written.
        public List<MessageInfo> GetContents() =>
            storage.Entries(path).Where(name => name.EndsWith(".eml")).Select(name => new MessageInfo(name)).ToList();
    }

    public class MessageInfo
    {
        // The message's entry.
        internal readonly string Name;

        internal MessageInfo(string name)
        {
            Name = name;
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

        // An existing store, to read.
        private PersonalStorage(FileStream stream)
        {
            file = stream;
            archive = new ZipArchive(file, ZipArchiveMode.Read, true);
            RootFolder = new FolderInfo(this, string.Empty);
        }

        public MessageStore Store { get; }
        public FolderInfo RootFolder { get; }

        public static PersonalStorage FromFile(string path) => new PersonalStorage(File.OpenRead(path));

        public MapiMessage ExtractMessage(MessageInfo info)
        {
            using (Stream stream = archive.GetEntry(info.Name).Open())
                return new MapiMessage { Mime = MimeKit.MimeMessage.Load(stream) };
        }

        // The entries directly below the folder path ("" or "Folder/Sub/"), not counting the folder's own.
        internal IEnumerable<string> Entries(string path) =>
            archive.Entries.Select(entry => entry.FullName)
                .Where(name => name.Length > path.Length && name.StartsWith(path, StringComparison.Ordinal) && name.Substring(path.Length).TrimEnd('/').IndexOf('/') < 0);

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
