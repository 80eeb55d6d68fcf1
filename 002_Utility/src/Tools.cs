using System;
using System.IO;
using System.Runtime.Serialization;

namespace Utility
{
    public static class Tools
    {
        /// <summary>
        /// Deep copy through DataContractSerializer. The type must be serializable by it
        /// ([DataContract], [Serializable] or a public parameterless constructor).
        /// </summary>
        public static T CloneObject<T>(this T source)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, source);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
