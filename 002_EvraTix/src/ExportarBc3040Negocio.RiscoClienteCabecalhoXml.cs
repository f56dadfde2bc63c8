/*
 * Supplies two helpers of the export class: one derives a client's risk letter from the highest
 * PDD band among its positions, the other opens the XML root element and writes its header
 * attributes. The header method leaves the root element open, so the caller must write the body
 * after it and close the element later. Both read shared fields of the class, such as
 * _faixaPDDModel, _xml, _carteira and _tpEmissao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using System.Web;
using NPOI.OpenXmlFormats.Dml;

namespace EvraTix
{
    public partial class ExportarBc3040Negocio : IDisposable
    {

        private string ApurarRiscoCliente(List<DadosRecCalculadoModel> dadosClientePosicao, string risco)
        {
            // A risk passed in is returned unchanged; only a null or empty one is derived here.
            if (string.IsNullOrEmpty(risco))
            {
                risco = "A";

                var maxRisco = dadosClientePosicao.Max(x => x.FaixaPDD);
                var count = 1;

                // Bands are checked in stored order, and the first band whose Ate the maximum
                // reaches picks the letter by its position: the first band gives B and the seventh
                // gives H. For example, with Ate values 30, 60, 90 and a maximum of 70, the first
                // band already matches, giving B. If no band matches, A stays.
                foreach (var d in _faixaPDDModel)
                {
                    if (maxRisco >= d.Ate && count == 1)
                    {
                        risco = "B";
                        break;
                    }
                    else if (maxRisco >= d.Ate && count == 2)
                    {
                        risco = "C";
                        break;
                    }
                    else if (maxRisco >= d.Ate && count == 3)
                    {
                        risco = "D";
                        break;
                    }
                    else if (maxRisco >= d.Ate && count == 4)
                    {
                        risco = "E";
                        break;
                    }
                    else if (maxRisco >= d.Ate && count == 5)
                    {
                        risco = "F";
                        break;
                    }
                    else if (maxRisco >= d.Ate && count == 6)
                    {
                        risco = "G";
                        break;
                    }
                    else if (maxRisco >= d.Ate && count == 7)
                    {
                        risco = "H";
                        break;
                    }
                    count++;
                }
            }

            return risco;
        }

        private void EscreverCabecalhoXML()
        {
            var totalClientes = _listaClientesUnica.Count();
            // Methodology 1 or unset maps to S; any other value maps to C.
            var metodologiaApuracaoPerdas = (_carteira.MetodologiaApuracaoPerdas.GetValueOrDefault(1) == 1 ? "S" : "C");

            // Emission type 1 writes Doc3040 with the extra TpArq, Remessa, Parte, TpFundo and
            // TotalCli attributes; any other type writes Doc3042 without them.
            _xml.WriteStartElement(_tpEmissao == 1 ? "Doc3040" : "Doc3042");
            // Only the first eight characters of the cleaned CNPJ are written; Substring throws if
            // fewer than eight remain.
            _xml.WriteAttributeString("CNPJ", _carteira.Cnpj.LimparCnpj().Substring(0, 8));
            _xml.WriteAttributeString("DtBase", _dataBase.ToString("yyyy-MM"));
            if (_tpEmissao == 1)
                _xml.WriteAttributeString("TpArq", "F");
            if (_tpEmissao == 1)
                _xml.WriteAttributeString("Remessa", !_carteira.Seq3040.HasValue ? "1" : _carteira.Seq3040.ToString());
            if (_tpEmissao == 1)
                _xml.WriteAttributeString("Parte", "1");
            _xml.WriteAttributeString("NomeResp", _dadosConfiguracoes.Nome);
            _xml.WriteAttributeString("EmailResp", _dadosConfiguracoes.Email);
            _xml.WriteAttributeString("TelResp", LimparTelefone(_dadosConfiguracoes.Telefone));
            _xml.WriteAttributeString("MetodDifTJE", "N");
            _xml.WriteAttributeString("MetodApPE", metodologiaApuracaoPerdas);
            if (_tpEmissao == 1)
                _xml.WriteAttributeString("TpFundo", _carteira.TipoFundoBC.ToString());
            if (_tpEmissao == 1)
                _xml.WriteAttributeString("TotalCli", totalClientes.ToString());
        }

    }
}
