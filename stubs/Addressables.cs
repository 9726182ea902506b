// Stand-in for Unity's Addressables so that the scripts run outside the editor: a content
// catalogue is a small JSON file, {"addresses": ["Assets/Scenes/InGame.unity"]}, read from a local
// path or an http URL on this machine; a scene address that a loaded catalogue holds is loaded
// through SceneManager by its file name without .unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    /// <summary>Finished when returned: a handler added to Completed is called at once.</summary>
    public class AsyncOperationHandle<TObject>
    {
        public AsyncOperationStatus Status { get; internal set; }
        public event Action<AsyncOperationHandle<TObject>> Completed { add => value(this); remove { } }
    }
}

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator
    {
        IEnumerable<object> Keys { get; }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private class Catalogue : IResourceLocator
        {
            public string[] addresses { get; set; } = Array.Empty<string>();
            public IEnumerable<object> Keys => addresses;
        }

        private static readonly List<IResourceLocator> catalogues = new List<IResourceLocator>();

        public static AsyncOperationHandle<IResourceLocator> LoadContentCatalogAsync(string catalogPath)
        {
            AsyncOperationHandle<IResourceLocator> handle = new AsyncOperationHandle<IResourceLocator>();
            try
            {
                string json = catalogPath.StartsWith("http://") || catalogPath.StartsWith("https://")
                    ? new HttpClient().GetStringAsync(catalogPath).GetAwaiter().GetResult()
                    : File.ReadAllText(catalogPath);
                catalogues.Add(JsonSerializer.Deserialize<Catalogue>(json));
                handle.Status = AsyncOperationStatus.Succeeded;
            }
            catch (Exception e) when (e is IOException || e is HttpRequestException || e is JsonException || e is UnauthorizedAccessException)
            {
                Debug.LogError("Unable to load content catalog at " + catalogPath + ": " + e.Message);
                handle.Status = AsyncOperationStatus.Failed;
            }
            return handle;
        }

        public static AsyncOperationHandle<Scene> LoadSceneAsync(object key)
        {
            AsyncOperationHandle<Scene> handle = new AsyncOperationHandle<Scene> { Status = AsyncOperationStatus.Failed };
            if (!catalogues.Any(c => c.Keys.Contains(key)))
            {
                Debug.LogError("InvalidKeyException: no loaded catalogue holds the address " + key);
                return handle;
            }
            SceneManager.LoadScene(Path.GetFileNameWithoutExtension(key.ToString()));
            handle.Status = AsyncOperationStatus.Succeeded;
            return handle;
        }
    }
}
