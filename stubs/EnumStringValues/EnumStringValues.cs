// Stand-in for the NuGet package EnumStringValues (not served here): the [StringValue] attribute
// and GetStringValue() that the program calls on its enums.
using System;
using System.Linq;
using System.Reflection;

namespace EnumStringValues
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class StringValueAttribute : Attribute
    {
        public string Value { get; }

        public StringValueAttribute(string value)
        {
            Value = value;
        }
    }

    public static class EnumExtensions
    {
        /// <summary>The text of the value's first [StringValue], or its name when it has none.</summary>
        public static string GetStringValue(this Enum value)
        {
            var campo = value.GetType().GetField(value.ToString());
            var atributo = campo?.GetCustomAttributes<StringValueAttribute>(false).FirstOrDefault();
            return atributo?.Value ?? value.ToString();
        }
    }
}
