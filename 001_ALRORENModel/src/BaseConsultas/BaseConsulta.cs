/*
 * Turns a list of objects into a table of strings by reflection: headers come from each property's
 * Display name, and each row holds the property values as text. Only properties that carry
 * DisplayAttribute are used, sorted by its Order, so ObterNomesColunas and ObterValorLinhas line
 * up cell for cell. ObterNomesPropriedades instead lists every public property name, whether
 * marked or not.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace ALROREN.Model.BaseConsultas
{
    public abstract class BaseConsulta
    {
        /// <summary>
        /// The list is never read, since the headers depend only on T, so an empty list still gives
        /// the full header.
        /// </summary>
        public virtual List<string> ObterNomesColunas<T>(List<T> valores)
        {
            var cabecalho = new List<string>();

            var properties = typeof(T).GetProperties().Select(p => new
            {
                p,
                orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault()
            })
            .Where(p => p.orderAtribute != null)
            .OrderBy(p => p.orderAtribute.Order)
            .Select(p => p.p);

            foreach (var prop in properties)
            {
                var attr = (DisplayAttribute)System.Attribute.GetCustomAttribute(prop, typeof(DisplayAttribute));
                cabecalho.Add(attr.Name);
            }

            return cabecalho;
        }

        public virtual List<string> ObterNomesPropriedades<T>(List<T> valores)
        {
            return typeof(T).GetProperties().Select(p => p.Name).ToList();
        }

        public virtual List<List<string>> ObterValorLinhas<T>(List<T> valores)
        {
            List<List<string>> linhasvalores = new List<List<string>>();

            var properties = typeof(T).GetProperties().Select(p => new
            {
                p,
                orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault()
            })
            .Where(p => p.orderAtribute != null)
            .OrderBy(p => p.orderAtribute.Order)
            .Select(p => p.p);

            // A null list throws at Count. A null item makes GetValue fail, and that failure is
            // rewrapped below with the zero-based row index.
            for (int i = 0; i < valores.Count; i++)
            {
                var valor = valores[i];

                var valorslinha = new List<string>();
                // properties is a deferred query, so the reflection and sorting run again for
                // every row.
                foreach (var prop in properties)
                {
                    try
                    {
                        valorslinha.Add(prop.GetValue(valor, null)?.ToString());
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.ArgumentException($"Erro ao atribuir valor na coluna '{prop.Name}' e linha '{i}'.", ex);
                    }
                }
                linhasvalores.Add(valorslinha);
            }

            return linhasvalores;
        }
    }
}
