/*
 * Static helpers for the client's HTTP calls: joining relative paths onto two public, assignable
 * base addresses, fetching and deserializing JSON, reversible hex encoding of strings with a
 * repeating XOR key, and copying deserialized arrays into a DataTable. BuildRemoteUrl reads the
 * base fields at call time, so a reassignment affects every later URL.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace Wish.Utility
{
    public class HttpClientUtils
    {
        public static string gServerUrl = "http://client.example/";

        /// <summary>
        /// Sends a GET and deserializes the UTF-8 body with Json.NET; any WebException, including
        /// error statuses, yields default(T), null for reference types, while other exceptions
        /// propagate.
        /// </summary>
        public static T GetWebMethod<T>(string methodUrl)
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(methodUrl);
            request.Method = "GET";
            request.ContentType = "application/json;charset=UTF-8";
            HttpWebResponse response = null;

            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                response = (HttpWebResponse)e.Response;
                return default(T);
            }

            string rs = "";

            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                rs = reader.ReadToEnd();
            }
            var data = JsonConvert.DeserializeObject<T>(rs);
            return data;
        }

        public static string gServiceUrl = "http://client.example/ClientService.ashx";
        /// <summary>
        /// With fromRoot exactly one slash joins base and path, so a base ending in '/' plus '/a'
        /// or 'a' both give base + 'a'; without it the text is appended to gServiceUrl unchanged.
        /// Null or empty input is returned as is.
        /// </summary>
        public static string BuildRemoteUrl(string relativeUrl, bool fromRoot = false)
        {
            if (string.IsNullOrEmpty(relativeUrl))
            {
                return relativeUrl;
            }
            string retUrl = null;
            if (fromRoot)
            {
                retUrl = gServerUrl;

                if (retUrl.EndsWith("/"))
                {
                    if (relativeUrl.StartsWith("/"))
                    {
                        return (retUrl + relativeUrl.Substring(1));
                    }
                    return retUrl + relativeUrl;
                }
                else
                {
                    if (relativeUrl.StartsWith("/"))
                    {
                        return (retUrl + relativeUrl);
                    }
                    return retUrl + '/' + relativeUrl;
                }
            }
            retUrl = gServiceUrl;
            return retUrl + relativeUrl;
        }

        public static string CustomEncrypt(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return "";
            }
            // Each UTF-8 byte is XORed with the key byte at its position modulo the key length,
            // then written as two lowercase hex digits, so 3 input bytes give 6 characters.
            byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER");
            byte[] data = Encoding.UTF8.GetBytes(source);

            int i = 0;
            for (int j = 0; j < data.Length; j++)
            {
                data[j] = (byte)(data[j] ^ key[i++]);
                if (i == key.Length)
                {
                    i = 0;
                }
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.AppendFormat("{0:x02}", b);
            }
            return sb.ToString();
        }

        public static string CustomDecrypt(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return "";
            }
            // Undoes CustomEncrypt: each hex pair becomes one byte, XORed with the same cycling
            // key and read back as UTF-8. An odd length throws here, and a non-hex pair throws
            // from byte.Parse.
            if (source.Length % 2 != 0)
            {
                throw new Exception("解密字符串不合法");
            }
            byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER");
            byte[] data = new byte[source.Length / 2];
            int start = 0;
            int keyIndex = 0;
            for (int i = 0; i < source.Length / 2; i++)
            {
                data[i] = (byte)(byte.Parse(source.Substring(start, 2), System.Globalization.NumberStyles.HexNumber) ^ key[keyIndex++]);
                if (keyIndex == key.Length)
                {
                    keyIndex = 0;
                }
                start += 2;
            }
            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// JSON查询结果转换为DataTable
        /// </summary>
        public static void JsonResult2DataTable(Array json, DataTable table)
        {
            // Existing rows are cleared first. Each element is read by reflection, so every column
            // needs a public property of the same name on the element's runtime type: GetProperty
            // returns null otherwise and the GetValue call fails.
            table.Rows.Clear();
            for (int i = 0; i < json.Length; i++)
            {
                object obj = json.GetValue(i);
                Type t = obj.GetType();
                var newRow = table.NewRow();
                foreach (DataColumn c in table.Columns)
                {
                    object val = t.GetProperty(c.ColumnName).GetValue(obj, null);
                    newRow[c] = val;
                }
                table.Rows.Add(newRow);
            }
        }
    }

}
