// Stand-in for the outside ZalmerelSDK: the stored login, kept as credentials.json in the stand-in's folder.
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using Newtonsoft.Json;

namespace ZalmerelSDK
{
    public static class Utils
    {
        private static string CredentialsPath
        {
            get { return Path.Combine(Store.Folder, "credentials.json"); }
        }

        /// <summary>
        /// The stored credentials, whose members read as plain strings through dynamic, or null.
        /// </summary>
        public static object getGredentials()
        {
            return File.Exists(CredentialsPath) ? JsonConvert.DeserializeObject<ExpandoObject>(File.ReadAllText(CredentialsPath)) : null;
        }

        public static void saveCredentials(object credentials)
        {
            File.WriteAllText(CredentialsPath, JsonConvert.SerializeObject(credentials));
        }

        public static object formatCredentials(string refresh, string bearer, string guid)
        {
            IDictionary<string, object> credentials = new ExpandoObject();
            credentials["refreshToken"] = refresh;
            credentials["sessionToken"] = bearer;
            credentials["uuid"] = guid;
            return credentials;
        }
    }
}
