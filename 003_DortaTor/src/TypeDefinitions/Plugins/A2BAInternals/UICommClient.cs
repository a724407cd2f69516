using System;
using Newtonsoft.Json;
using RestSharp;
using System.Diagnostics;
using System.IO;

namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    public class UICommClient
    {
        public string baseURL;
        public RestClient client;
        /// <summary>
        /// Used as the REST timeout, in milliseconds, for connect, disconnect and discovery calls.
        /// Peripheral read and write requests do not set it.
        /// </summary>
        public const int RestApiTimeOutMs = 10000;
        public UICommClient(string _baseURL)
        {
            baseURL = _baseURL;
            client = new RestClient(baseURL);
        }

        public UICommClient()
        {
        }

        /// <summary>
        /// Reads a reply of the analyzer. A body that is not JSON, such as a plain-text error, gives
        /// null, as an empty body does.
        /// </summary>
        public static T ParseReply<T>(string content) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(content);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class AnalyzerPlatformCommon
    {
        public Process _newProcess;
        public bool _createA2baUiproj = false;

        /// <summary>
        /// The trailing backslash lets callers append file names directly. It resolves under the
        /// current user's roaming AppData.
        /// </summary>
        public static string _appDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"DortaTor\A2BAnalyzer\");
    }
}
