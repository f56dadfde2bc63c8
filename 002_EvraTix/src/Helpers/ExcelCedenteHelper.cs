/*
 * Writes an assignor registration sheet into .xlsx workbooks anywhere under the kit folder,
 * preferring those whose file name contains "ficha". Each chosen workbook gets a freshly recreated
 * tab with label/value pairs in columns A and B. The fund data and the assignor's fields come
 * first, then a section of representatives and a section of bank accounts, each after a blank row
 * and a header row. Every workbook is saved in place, so the files in the folder are overwritten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ClosedXML.Excel;

namespace EvraTix
{
    /// <summary>
    /// Preenche a ficha cadastral do cedente nas planilhas do kit copiado para a pasta temporária.
    /// </summary>
    public static class ExcelCedenteHelper
    {
        private const string NomeAba = "Ficha Cedente";

        public static void PreencherFichaCedente(CarteiraModel carteira, CedenteModel cedente, string pastaKit,
            IEnumerable<RepresentanteCedenteModel> representantes, IEnumerable<ContaBancariaCedenteModel> contasBancarias)
        {
            var planilhas = Directory.GetFiles(pastaKit, "*.xlsx", SearchOption.AllDirectories);
            // Only the file name is matched, ignoring case, so a folder named "ficha" does not
            // count. For example, "Ficha_Cadastral.xlsx" matches and "Kit.xlsx" does not.
            var fichas = planilhas.Where(x => Path.GetFileName(x).IndexOf("ficha", StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
            // When no file name matches, every workbook in the kit is filled rather than none.
            if (!fichas.Any()) fichas = planilhas;

            foreach (var arquivo in fichas)
            {
                using (var workbook = new XLWorkbook(arquivo))
                {
                    // Removing an existing tab first makes a rerun replace the sheet instead of
                    // colliding with the tab name in Add.
                    if (workbook.Worksheets.Contains(NomeAba))
                        workbook.Worksheet(NomeAba).Delete();
                    var aba = workbook.Worksheets.Add(NomeAba);

                    var linha = 1;
                    // Each call writes one row and advances linha, so the order of the calls below
                    // is the row order. A null value becomes an empty cell.
                    Action<string, object> escrever = (campo, valor) =>
                    {
                        aba.Cell(linha, 1).Value = campo;
                        aba.Cell(linha, 2).Value = valor?.ToString() ?? string.Empty;
                        linha++;
                    };

                    // carteira may be null and yields empty values, but cedente is dereferenced
                    // without a check and must be non-null.
                    escrever("Fundo", carteira?.Nome);
                    escrever("CNPJ do Fundo", carteira?.Cnpj);
                    escrever("Razão Social", cedente.Nome);
                    escrever("CPF/CNPJ", cedente.CpfCnpj);
                    escrever("Tipo de Pessoa", cedente.TipoPessoaString);
                    escrever("Data de Constituição", cedente.DataConstituicao.ToString("dd/MM/yyyy"));
                    escrever("CNAE", cedente.Cnae);
                    escrever("Atividade Principal", cedente.AtividadePrincipal);
                    escrever("Endereço", cedente.Endereco);
                    escrever("Número", cedente.Numero);
                    escrever("Complemento", cedente.Complemento);
                    escrever("Bairro", cedente.Bairro);
                    escrever("Cidade", cedente.Cidade);
                    escrever("UF", cedente.UF);
                    escrever("CEP", cedente.Cep);
                    escrever("País", cedente.Pais);
                    escrever("E-mail", cedente.Email);
                    escrever("Inscrição Estadual", cedente.InscricaoEstadual);
                    escrever("Inscrição Municipal", cedente.InscricaoMunicipal);
                    escrever("Faturamento Anual", cedente.FaturamentoAnualFormatada);

                    // Incrementing linha without writing leaves a blank separator row before the
                    // section.
                    linha++;
                    escrever("Representantes", null);
                    // A null list yields only the section header. Each representative's name goes
                    // in column A and the other fields go in column B, joined by " | ".
                    foreach (var representante in representantes ?? Enumerable.Empty<RepresentanteCedenteModel>())
                        escrever(representante.Nome, $"{representante.Cpf} | {representante.Email} | {representante.Telefone} | {representante.TipoString}");

                    linha++;
                    escrever("Contas Bancárias", null);
                    // Each account is one row: the bank in column A and the agency, account and
                    // main flag in column B.
                    foreach (var conta in contasBancarias ?? Enumerable.Empty<ContaBancariaCedenteModel>())
                        escrever(conta.Banco, $"Agência {conta.Agencia} | Conta {conta.NumeroConta} | Principal: {conta.ContaPrincipalString}");

                    aba.Columns(1, 2).AdjustToContents();
                    workbook.Save();
                }
            }
        }
    }
}
