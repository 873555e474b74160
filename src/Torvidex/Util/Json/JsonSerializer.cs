/*
 * Converts between JSON and objects with DataContractJsonSerializer, so target types follow
 * data-contract rules. Deserialize works on bytes, with the string overload encoding first, and
 * wraps SerializationException in JsonSerializerException together with the source bytes.
 * Serialize writes to a memory stream and reads it back as text.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Torvidex.Util.Json
{
    public class JsonSerializerException : Exception
    {
        public JsonSerializerException(string message, Exception innerException, byte[] b)
            : base(message, innerException)
        {
            // Keeps the raw input so a caller can inspect the JSON that failed to parse.
            SrcData = b;
        }

        public byte[] SrcData { get; private set; }
    }

    public class JsonSerializer
    {
        /// <summary>
        /// Inside these methods Type is the generic parameter, not System.Type, so typeof(Type)
        /// gives the caller's target type.
        /// </summary>
        public static Type Deserialize<Type>(string str, Encoding encoding)
        {
            return Deserialize<Type>(encoding.GetBytes(str));
        }

        public static Type Deserialize<Type>(byte[] b)
        {
            using (MemoryStream ms = new MemoryStream(b))
            {
                DataContractJsonSerializer dcjs = new DataContractJsonSerializer(typeof(Type));
                try
                {
                    return (Type)dcjs.ReadObject(ms);
                }
                catch (System.Runtime.Serialization.SerializationException sex)
                {
                    // The message is empty, and the details live in the inner exception; other
                    // exception types pass through unwrapped.
                    throw new JsonSerializerException(string.Empty, sex, b);
                }
            }
        }

        public static string Serialize<Type>(Type obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Type));
                serializer.WriteObject(ms, obj);
                // Rewinds so the reader starts at the first byte; the serializer writes UTF-8,
                // which StreamReader reads by default.
                ms.Position = 0;

                using (StreamReader sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
