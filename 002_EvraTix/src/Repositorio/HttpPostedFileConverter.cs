/*
 * Serializes any Stream-derived value as a JSON string holding the Base64 of its bytes; it is
 * write-only and never deserializes.
 */
using System;
using  Newtonsoft.Json;
using System.IO;

namespace EvraTix.Repositorio
{
    public class HttpPostedFileConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var stream = (Stream)value;
            // Disposing the BinaryReader also closes the wrapped stream, so the stream cannot be
            // read again after serialization.
            using (var reader = new BinaryReader(stream))
            {
                // Reading starts at the stream's current position, so a stream not at position
                // zero yields fewer bytes than Length.
                var content = reader.ReadBytes((int)stream.Length);
                writer.WriteValue(Convert.ToBase64String(content));
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType.IsSubclassOf(typeof(Stream));
        }
    }
}
