// Stands in for the Microsoft Scripting Runtime's interop types (scrrun.dll: FileSystemObject, TextStream,
// Dictionary) that 019's tax and trial balance summary code uses. File work is done through System.IO; the
// Dictionary keeps its items in insertion order with keys compared by Equals, as the runtime compares variants.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Scripting
{
    public enum IOMode
    {
        ForReading = 1,
        ForWriting = 2,
        ForAppending = 8
    }

    public enum Tristate
    {
        TristateTrue = -1,
        TristateFalse = 0,
        TristateUseDefault = -2,
        TristateMixed = -2
    }

    public interface IFileSystem3
    {
        TextStream OpenTextFile(string FileName, IOMode IOMode = IOMode.ForReading, bool Create = false, Tristate Format = Tristate.TristateFalse);
        bool FileExists(string FileSpec);
        void CopyFile(string Source, string Destination, bool OverWriteFiles = true);
        object CreateFolder(string Path);
        bool FolderExists(string FolderSpec);
        void DeleteFolder(string FolderSpec, bool Force = false);
    }

    public partial class FileSystemObject : IFileSystem3
    {
        public TextStream OpenTextFile(string FileName, IOMode IOMode = IOMode.ForReading, bool Create = false, Tristate Format = Tristate.TristateFalse)
        {
            if (!Create && !File.Exists(FileName))
                throw new FileNotFoundException("File not found", FileName);
            // TristateTrue opens the file as Unicode, anything else as ASCII.
            var encoding = Format == Tristate.TristateTrue ? Encoding.Unicode : Encoding.ASCII;
            if (IOMode == IOMode.ForReading)
                return new TextStream(new StreamReader(FileName, encoding));
            return new TextStream(new StreamWriter(FileName, IOMode == IOMode.ForAppending, encoding));
        }

        public bool FileExists(string FileSpec)
        {
            return File.Exists(FileSpec);
        }

        public void CopyFile(string Source, string Destination, bool OverWriteFiles = true)
        {
            File.Copy(Source, Destination, OverWriteFiles);
        }

        /// <summary>Creates the folder; as in the runtime, it fails where it exists already.</summary>
        public object CreateFolder(string Path)
        {
            if (Directory.Exists(Path))
                throw new IOException("File already exists: " + Path);
            return Directory.CreateDirectory(Path);
        }

        public bool FolderExists(string FolderSpec)
        {
            return Directory.Exists(FolderSpec);
        }

        /// <summary>
        /// Force is ignored and the delete is always recursive, while the runtime uses Force to
        /// decide whether read-only folders may be deleted.
        /// </summary>
        public void DeleteFolder(string FolderSpec, bool Force = false)
        {
            Directory.Delete(FolderSpec, true);
        }
    }

    public class TextStream
    {
        private readonly TextReader _reader;
        private readonly TextWriter _writer;

        internal TextStream(TextReader reader) { _reader = reader; }
        internal TextStream(TextWriter writer) { _writer = writer; }

        public void Write(string Text) { _writer.Write(Text); }
        public string ReadAll() { return _reader.ReadToEnd(); }

        public void Close()
        {
            if (_writer != null) _writer.Dispose();
            if (_reader != null) _reader.Dispose();
        }
    }

    public partial class Dictionary
    {
        private readonly List<KeyValuePair<object, object>> _items = new List<KeyValuePair<object, object>>();

        public int Count { get { return _items.Count; } }

        public void Add(object Key, object Item)
        {
            if (Exists(Key))
                throw new ArgumentException("This key is already associated with an element of this collection");
            _items.Add(new KeyValuePair<object, object>(Key, Item));
        }

        public bool Exists(object Key)
        {
            return _items.Exists(i => Equals(i.Key, Key));
        }
    }
}
