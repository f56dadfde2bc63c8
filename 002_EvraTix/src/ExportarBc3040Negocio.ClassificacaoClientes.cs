/*
 * Classifies each dynamic client row as type 1 or 2 from an identifier the caller's selector
 * extracts, writes TipoCli and TroncoCNPJ back onto the rows, then projects them into distinct
 * ListaCliente entries of root, type and DataPos.
 */
using Atlas.Rec.Utils.Utils;
using NPOI.OpenXmlFormats.Dml;
using NPOI.SS.Formula.PTG;
using SendGrid.Helpers.Mail;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web.Script.Serialization;

namespace EvraTix
{
    public partial class ExportarBc3040Negocio : IDisposable
    {
        private IEnumerable<ListaCliente> ProcessarDados(IEnumerable<dynamic> dados, Func<dynamic, string> cpfCnpjSelector)
        {
            foreach (var item in dados)
            {
                // A valid CPF gives type 1; anything else defaults to type 2 before the fixed
                // overrides below.
                if (ValidadorCPF.ValidarCPF(cpfCnpjSelector(item)))
                {
                    item.TipoCli = 1;
                }
                else
                {
                    item.TipoCli = 2;
                }

                if (cpfCnpjSelector(item) == "00000000521167")
                {
                    item.TipoCli = 2;
                }

                // The identifier must have at least 8 characters, or Substring throws.
                if (cpfCnpjSelector(item).Substring(0, 8) == "00000820")
                {
                    item.TipoCli = 1;
                }

                item.TroncoCNPJ = item.TipoCli == 2 ? cpfCnpjSelector(item).Substring(0, 8) : cpfCnpjSelector(item);

                // Type 2 keeps the first 8 characters as root, so rows sharing them can collapse
                // into one entry later; type 1 keeps the whole identifier.
                if (item.TipoCli == 2)
                {
                    item.TroncoCNPJ = cpfCnpjSelector(item).Substring(0, 8);
                }
                else
                {
                    item.TipoCli = 1;
                    item.TroncoCNPJ = cpfCnpjSelector(item);
                }

                if (item.TroncoCNPJ == "00000000" && item.TipoCli == 1)
                {
                    item.TipoCli = 2;
                }
            }

            // Deferred query that reads the rows as mutated above; Distinct compares entries with
            // ListaCliente's own equality.
            var distinctData = dados.Select(x => new ListaCliente
            {
                tronco = x.TroncoCNPJ,
                tipoCli = x.TipoCli,
                data = x.DataPos
            }).Distinct();

            return distinctData;
        }
    }
}
