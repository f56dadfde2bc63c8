using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Atlas.Rec.Utils.Enums
{
    public static class EnumDisplayExtensions
    {
        /// <summary>The [Display] name of the value, or its name when it has none.</summary>
        public static string GetDisplayString(this System.Enum valor)
        {
            var campo = valor.GetType().GetField(valor.ToString());
            var display = campo?.GetCustomAttributes<DisplayAttribute>(false).FirstOrDefault();
            return display?.GetName() ?? valor.ToString();
        }
    }
}
