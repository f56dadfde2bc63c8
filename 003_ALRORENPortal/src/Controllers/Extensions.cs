using System;
using System.ComponentModel;
using System.Linq;

namespace ALROREN.Portal.Controllers
{
    public static class Extensions
    {
        /// <summary>
        /// O valor do enum cujo [Description] (ou nome) é o texto dado.
        /// </summary>
        public static T GetValueFromDescription<T>(string descricao) where T : struct, Enum
        {
            // Enums also have a non-static field holding the value. Keeping static fields leaves
            // only the declared members.
            foreach (var campo in typeof(T).GetFields().Where(f => f.IsStatic))
            {
                var atributo = (DescriptionAttribute)Attribute.GetCustomAttribute(campo, typeof(DescriptionAttribute));
                // The first member in declaration order whose description or name equals the text
                // wins. The comparison is case-sensitive.
                if ((atributo != null && atributo.Description == descricao) || campo.Name == descricao)
                    return (T)campo.GetValue(null);
            }

            // Text that matches nothing throws rather than falling back to default(T).
            throw new ArgumentException("Valor não encontrado: " + descricao, nameof(descricao));
        }
    }
}
