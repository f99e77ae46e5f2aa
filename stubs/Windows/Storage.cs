// Stand-in for the phone's Windows Runtime: Windows.Storage. LocalFolder is the folder LocalState
// under the working directory; LocalSettings are kept in a file there, each value with its type,
// so that they survive a new launch. The work is done before the returned task is.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using IOPath = System.IO.Path;

namespace Windows.Storage
{
    public enum CreationCollisionOption
    {
        ReplaceExisting = 1,
        OpenIfExists = 3
    }

    public sealed class ApplicationData
    {
        private static readonly ApplicationData current = new ApplicationData();

        private ApplicationData()
        {
            LocalFolder = new StorageFolder(IOPath.Combine(Directory.GetCurrentDirectory(), "LocalState"));
            LocalSettings = new ApplicationDataContainer(IOPath.Combine(LocalFolder.Path, "settings.json"));
        }

        public static ApplicationData Current
        {
            get { return current; }
        }

        public StorageFolder LocalFolder { get; private set; }

        public ApplicationDataContainer LocalSettings { get; private set; }
    }

    public sealed class StorageFolder
    {
        internal StorageFolder(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        /// <summary>
        /// The option is ignored: an existing folder is always kept with its contents, as with
        /// OpenIfExists, even for ReplaceExisting, which on the phone replaces the existing folder.
        /// </summary>
        public Task<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options)
        {
            var folder = new StorageFolder(Combine(desiredName));
            Directory.CreateDirectory(folder.Path);
            return Task.FromResult(folder);
        }

        public Task<StorageFile> GetFileAsync(string name)
        {
            var path = Combine(name);
            // In this stub, a missing file throws when the method is called; on the phone the
            // returned operation fails and the FileNotFoundException comes from awaiting it.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file does not exist.", path);
            }
            return Task.FromResult(new StorageFile(path));
        }

        public Task<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            var path = Combine(desiredName);
            if (options == CreationCollisionOption.ReplaceExisting || !File.Exists(path))
            {
                File.WriteAllText(path, string.Empty);
            }
            return Task.FromResult(new StorageFile(path));
        }

        // A backslash separates folders, as on the phone.
        private string Combine(string relativePath)
        {
            return IOPath.Combine(Path, relativePath.Replace('\\', '/'));
        }
    }

    public sealed class StorageFile
    {
        internal StorageFile(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public static class FileIO
    {
        public static Task<string> ReadTextAsync(StorageFile file)
        {
            return Task.FromResult(File.ReadAllText(file.Path));
        }

        public static Task WriteTextAsync(StorageFile file, string contents)
        {
            File.WriteAllText(file.Path, contents);
            return Task.CompletedTask;
        }
    }

    public sealed class ApplicationDataContainer
    {
        internal ApplicationDataContainer(string path)
        {
            Values = new ApplicationDataContainerSettings(path);
        }

        public ApplicationDataContainerSettings Values { get; private set; }
    }

    /// <summary>
    /// Takes only the simple types that the phone's settings take, and writes each change to its
    /// file.
    /// </summary>
    public sealed class ApplicationDataContainerSettings
    {
        private static readonly Type[] simpleTypes =
        {
            typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong),
            typeof(float), typeof(double), typeof(bool), typeof(char), typeof(string),
            typeof(DateTimeOffset), typeof(TimeSpan), typeof(Guid)
        };

        private readonly string path;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal ApplicationDataContainerSettings(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)))
                {
                    var type = simpleTypes.First(simpleType => simpleType.FullName == entry.Value[0]);
                    values[entry.Key] = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(entry.Value[1]);
                }
            }
        }

        /// <summary>
        /// A missing key reads as null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                lock (values)
                {
                    object value;
                    values.TryGetValue(key, out value);
                    return value;
                }
            }
            set
            {
                if (value == null || Array.IndexOf(simpleTypes, value.GetType()) < 0)
                {
                    throw new ArgumentException("The settings cannot hold this value.", "value");
                }
                lock (values)
                {
                    values[key] = value;
                    Save();
                }
            }
        }

        public bool ContainsKey(string key)
        {
            lock (values)
            {
                return values.ContainsKey(key);
            }
        }

        public bool Remove(string key)
        {
            lock (values)
            {
                var removed = values.Remove(key);
                Save();
                return removed;
            }
        }

        public void Clear()
        {
            lock (values)
            {
                values.Clear();
                Save();
            }
        }

        private void Save()
        {
            Directory.CreateDirectory(IOPath.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(values.ToDictionary(entry => entry.Key,
                entry => new[] { entry.Value.GetType().FullName, TypeDescriptor.GetConverter(entry.Value).ConvertToInvariantString(entry.Value) })));
        }
    }
}
