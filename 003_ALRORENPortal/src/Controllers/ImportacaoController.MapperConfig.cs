/*
 * Converts imported file records, one source type per bank or partner layout and per kind of file
 * (remittance, return, settlement, assignment), into their matching Consulta row types through a
 * single AutoMapper configuration. A caller reads MapperConfig, gets a configuration holding every
 * map below, creates a mapper from it and maps each source object to its Consulta counterpart.
 * Dates go through the ATL_Utils date helpers: ConvertBrazilDate in general, and
 * ConvertBrazilDateWithNull for every DataExclusao and for DataReportado. Most amounts go through
 * ConvertToNumberFormat. Several rates use fixed "N" format strings, and identifiers and counts
 * use ToString(). Members not named in a ForMember are filled by AutoMapper's name matching.
 */
using AutoMapper;
using ALROREN.Model.BaseConsultas;
using ALROREN.Model.BaseConsultas.RetornoSantander;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using ALROREN.Portal.Models;
using ALROREN.Portal.Utils;
using System.Collections.Generic;
using ATL_Utils = Atlas.Rec.Utils.Utils;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        /// <summary>
        /// Expression-bodied property, so every read runs the lambda again and returns a new
        /// MapperConfiguration with all maps below rebuilt and compiled. A caller that maps many
        /// rows or several layouts in one request can read it once and keep the instance. Every
        /// CreateMap below registers a distinct source/destination pair, so reordering them does
        /// not change any result. A new layout needs its own CreateMap here, plus a using directive
        /// for its model namespace at the top. Each MapFrom lambda runs once per mapped object, so
        /// a converter that throws on one row stops the mapping of that row.
        /// </summary>
        private MapperConfiguration MapperConfig => new MapperConfiguration(cfg =>
        {
            // Banco do Brasil settlement rows: IdRegistro becomes text, the liquidation, due and
            // credit dates use ConvertBrazilDate, and DataExclusao uses the WithNull converter.
            // Thirteen amounts, from ValorBoleto through ValorAjuste, all share
            // ConvertToNumberFormat, so they display in one consistent style. The destination
            // member OutrasDepesas is spelled that way on both sides, so it has to stay in step
            // with the source model. Any other member with a matching name on both types, such as
            // a code or a document number, is copied as is without conversion.
            cfg.CreateMap<ArquivoBaixaBancoBrasil, BaixaBancoBrasilConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataCredito, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataCredito)))
                .ForMember(dest => dest.ValorBoleto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorBoleto)))
                .ForMember(dest => dest.ValorTarifa, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTarifa)))
                .ForMember(dest => dest.OutrasDepesas, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.OutrasDepesas)))
                .ForMember(dest => dest.JurosDesconto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.JurosDesconto)))
                .ForMember(dest => dest.IofDesconto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.IofDesconto)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                .ForMember(dest => dest.DescontoConcedido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.DescontoConcedido)))
                .ForMember(dest => dest.ValorRecebido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorRecebido)))
                .ForMember(dest => dest.JurosMora, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.JurosMora)))
                .ForMember(dest => dest.OutrosRecebimentos, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.OutrosRecebimentos)))
                .ForMember(dest => dest.AbatimentoNaoAproveitado, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.AbatimentoNaoAproveitado)))
                .ForMember(dest => dest.ValorLancamento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorLancamento)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.ValorAjuste, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAjuste)));
            // Itaú settlement rows follow the same pattern as the Banco do Brasil map above.
            // IdRegistro becomes text. The bank occurrence, title due and credit/liquidation dates
            // use ConvertBrazilDate, and DataExclusao uses the WithNull converter. Eight amounts,
            // from ValorNominalTitulo to ValorOutrosCreditos, go through ConvertToNumberFormat.
            // The ForMember calls can appear in any order, so DataExclusao sitting between two
            // amounts has no effect. Adding an amount column to this grid means adding a ForMember
            // here, or the raw source value is copied by name.
            cfg.CreateMap<ArquivoBaixaItau, BaixaItauConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataOcorrenciaBanco, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrenciaBanco)))
                .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                .ForMember(dest => dest.DataCreditoLiquidacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataCreditoLiquidacao)))
                .ForMember(dest => dest.ValorNominalTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominalTitulo)))
                .ForMember(dest => dest.ValorDespesaCobranca, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorDespesaCobranca)))
                .ForMember(dest => dest.ValorIofRecolhido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorIofRecolhido)))
                .ForMember(dest => dest.ValorAbatimentoConcedido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimentoConcedido)))
                .ForMember(dest => dest.ValorDescontoConcedido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorDescontoConcedido)))
                .ForMember(dest => dest.ValorLancadoContaCorrente, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorLancadoContaCorrente)))
                .ForMember(dest => dest.ValorMoraMulta, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorMoraMulta)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.ValorOutrosCreditos, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorOutrosCreditos)));
            // Norrevia remittance rows. DataNascimento is converted with the plain
            // ConvertBrazilDate, not the WithNull variant. TaxaMultaBoleto is a rate, yet it uses
            // the same ConvertToNumberFormat as the money fields, so it is displayed with that
            // helper's formatting rather than a fixed N4.
            cfg.CreateMap<ArquivoRemessaNorrevia, RemessaNorreviaConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataEmissaoNF, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoNF)))
                .ForMember(dest => dest.DataNascimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataNascimento)))
                .ForMember(dest => dest.ValorPresenteTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteTitulo)))
                .ForMember(dest => dest.TaxaMultaBoleto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.TaxaMultaBoleto)))
                .ForMember(dest => dest.ValorNominalSacado, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominalSacado)))
                .ForMember(dest => dest.MoraAtraso, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.MoraAtraso)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                .ForMember(dest => dest.ValorSeguro, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorSeguro)))
                .ForMember(dest => dest.Desconto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Desconto)));
            // This Norrevia "L" remittance map has no IdRegistro conversion, unlike the other
            // Norrevia maps. Any IdRegistro on the destination is filled by name convention only.
            cfg.CreateMap<ArquivoRemessaNorreviaL, RemessaNorreviaLConsulta>()
                .ForMember(dest => dest.DataEmissao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissao)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.ValorNominal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominal)))
                .ForMember(dest => dest.ValorTotal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTotal)))
                .ForMember(dest => dest.ValorNF, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorNF)));
            // Norrevia return rows. They carry three dates (occurrence, due and settlement) and
            // eleven amounts, all shown through the shared converters.
            cfg.CreateMap<ArquivoRetornoNorrevia, RetornoNorreviaConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataOcorrencia, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrencia)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                .ForMember(dest => dest.DespesaCobranca, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.DespesaCobranca)))
                .ForMember(dest => dest.OutrasDespesas, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.OutrasDespesas)))
                .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                .ForMember(dest => dest.ValorPresenteTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteTitulo)))
                .ForMember(dest => dest.Abatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Abatimento)))
                .ForMember(dest => dest.Desconto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Desconto)))
                .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                .ForMember(dest => dest.JurosPagos, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.JurosPagos)))
                .ForMember(dest => dest.OutrosCreditos, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.OutrosCreditos)));
            // Ralrotro settlement rows. ValorPresenteParcela is configured twice with the same
            // converter, so the row shows one formatted value either way. DataExclusao uses the
            // WithNull converter.
            cfg.CreateMap<ArquivoBaixaRalrotro, BaixaRalrotroConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)));
            // Ralrotro return rows use only the non-null date converter. Every date here is
            // therefore passed to ConvertBrazilDate as it stands.
            cfg.CreateMap<ArquivoRetornoRalrotro, RetornoRalrotroConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataOcorrencia, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrencia)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataCredito, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataCredito)))
                .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                .ForMember(dest => dest.DespesasCobranca, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.DespesasCobranca)))
                .ForMember(dest => dest.OutrasDespesas, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.OutrasDespesas)))
                .ForMember(dest => dest.JurosOperacaoAtraso, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.JurosOperacaoAtraso)))
                .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                .ForMember(dest => dest.AbatimentoConcedido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.AbatimentoConcedido)))
                .ForMember(dest => dest.DescontoConcedido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.DescontoConcedido)))
                .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                .ForMember(dest => dest.JurosMora, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.JurosMora)))
                .ForMember(dest => dest.OutrosCreditos, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.OutrosCreditos)));
            // Ralrotro remittance rows carry the same field set as the Ralrotro settlement map,
            // minus DataExclusao. ValorPresenteParcela is again listed twice with an identical
            // mapping.
            cfg.CreateMap<ArquivoRemessaRalrotro, RemessaRalrotroConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)));
            // Norrevia settlement rows. Only one business date is mapped here, the title due date,
            // plus the nullable exclusion date.
            cfg.CreateMap<ArquivoBaixaNorrevia, BaixaNorreviaConsulta>()
                .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                .ForMember(dest => dest.ValorEfetivoOperacao, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorEfetivoOperacao)))
                .ForMember(dest => dest.ValorNominal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominal)))
                .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)));
            // Garretix settlement rows. Parcela and IdCarteira are turned into text with plain
            // ToString(), so they appear without grouping or decimals. For example, an installment
            // 12 shows as "12".
            cfg.CreateMap<ArquivoBaixaGarretix, BaixaGarretixConsulta>()
                .ForMember(dest => dest.Parcela, opt => opt.MapFrom(src => src.Parcela.ToString()))
                .ForMember(dest => dest.DataPagamento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataPagamento)))
                .ForMember(dest => dest.Valor, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Valor)))
                .ForMember(dest => dest.Principal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Principal)))
                .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                .ForMember(dest => dest.MultaMora, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.MultaMora)))
                .ForMember(dest => dest.Desconto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Desconto)))
                .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.IdCarteira, opt => opt.MapFrom(src => src.IdCarteira.ToString()));
            // Garretix remittance rows. The rates TaxaJuros, Comissao and TaxaAjustada use
            // ToString("N4") under the current thread culture: group separators and exactly four
            // decimals. For example, 1.5 becomes "1,5000" under pt-BR and "1.5000" under en-US.
            // Parcela here is an amount and goes through ConvertToNumberFormat, whereas Parcela2
            // is a count. TotalParcelas and Parcela2 are nullable: GetValueOrDefault(0) shows a
            // missing value as "0", so an absent count cannot be told apart from a real zero in
            // the grid.
            cfg.CreateMap<ArquivoRemessaGarretix, RemessaGarretixConsulta>()
                .ForMember(dest => dest.ValorEmprestimo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorEmprestimo)))
                .ForMember(dest => dest.TaxaJuros, opt => opt.MapFrom(src => src.TaxaJuros.ToString("N4")))
                .ForMember(dest => dest.Parcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Parcela)))
                .ForMember(dest => dest.Principal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Principal)))
                .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                .ForMember(dest => dest.Iof, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.Iof)))
                .ForMember(dest => dest.Comissao, opt => opt.MapFrom(src => src.Comissao.ToString("N4")))
                .ForMember(dest => dest.TotalParcelas, opt => opt.MapFrom(src => src.TotalParcelas.GetValueOrDefault(0).ToString()))
                .ForMember(dest => dest.Parcela2, opt => opt.MapFrom(src => src.Parcela2.GetValueOrDefault(0).ToString()))
                .ForMember(dest => dest.DataEmissao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissao)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataCompraCCB, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataCompraCCB)))
                .ForMember(dest => dest.Carencia, opt => opt.MapFrom(src => src.Carencia.ToString()))
                .ForMember(dest => dest.TaxaAjustada, opt => opt.MapFrom(src => src.TaxaAjustada.ToString("N4")))
                .ForMember(dest => dest.IdCarteira, opt => opt.MapFrom(src => src.IdCarteira.ToString()))
                .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)));
            // Standard-layout assignment rows have no IdRegistro conversion, so any identifier is
            // copied by name. All five dates, the import date included, use the non-null
            // ConvertBrazilDate. DataPagamento therefore goes through the same converter as the
            // others, even though an assignment row may not be paid yet. Only the nominal and
            // acquisition amounts are formatted with ConvertToNumberFormat. Any other numeric
            // member on the source stays unformatted unless a ForMember is added.
            cfg.CreateMap<ArquivoPadraoRecCessao, CessaoRecPadraoConsulta>()
                .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                .ForMember(dest => dest.DataAquisicaoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataAquisicaoTitulo)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataPagamento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataPagamento)))
                .ForMember(dest => dest.ValorNominal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominal)))
                .ForMember(dest => dest.ValorAquisicao, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAquisicao)));
            // Standard-layout settlement rows map the import, due and payment dates with
            // ConvertBrazilDate and the exclusion date with the WithNull converter. This matches
            // the DataExclusao handling used across the settlement maps in this configuration.
            // ValorPago is the only amount formatted here. As in the assignment map above, there
            // is no IdRegistro conversion, so any identifier is matched by name.
            cfg.CreateMap<ArquivoPadraoRecBaixa, BaixaRecPadraoConsulta>()
                .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataPagamento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataPagamento)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)));
            // Ralrotro CNAB 500 remittance rows. The rates do not share one precision. TaxaJuros
            // and JurosMora use "N7", so 0.0123 becomes "0,0123000" in pt-BR. JurosdeMora and
            // Multa use "N4". TaxaJurosMensal goes through ConvertToNumberFormat like the amounts.
            // Changing any of these formats changes how many decimals the user sees for that rate.
            cfg.CreateMap<ArquivoCnab500RemessaRalrotro, RemessaRalrotroCnab500Consulta>()
                .ForMember(dest => dest.DataCarencia, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataCarencia)))
                .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.TaxaJuros, opt => opt.MapFrom(src => src.TaxaJuros.ToString("N7")))
                .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                .ForMember(dest => dest.JurosMora, opt => opt.MapFrom(src => src.JurosMora.ToString("N7")))
                .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                .ForMember(dest => dest.TaxaJurosMensal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.TaxaJurosMensal)))
                .ForMember(dest => dest.JurosdeMora, opt => opt.MapFrom(src => src.JurosdeMora.ToString("N4")))
                .ForMember(dest => dest.Multa, opt => opt.MapFrom(src => src.Multa.ToString("N4")));
            // Itaú return header-style rows convert a single date, the due date, and two amounts,
            // the title value and the fees/costs. Everything else, such as occurrence codes or
            // our-number fields, is copied by name unchanged. The Santander return map further
            // down has the same shape, with a due date, a nominal amount and a fee amount.
            cfg.CreateMap<ArquivoRetornoItau, RetornoItauConsulta>()
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                .ForMember(dest => dest.TarifasCustas, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.TarifasCustas)));
            // Itaú segment U rows hold the occurrence and credit dates and seven amounts.
            // ValorCreditado and ValorCreditado2 are separate source members with their own
            // ForMember each, so each shows its own source value. There is no IdRegistro
            // conversion in this map.
            cfg.CreateMap<ArquivoRetornoItauTipoU, RetornoItauTipoUConsulta>()
                .ForMember(dest => dest.DataOcorrencia, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrencia)))
                .ForMember(dest => dest.DataCredito, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataCredito)))
                .ForMember(dest => dest.JurosMulta, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.JurosMulta)))
                .ForMember(dest => dest.ValorDesconto, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorDesconto)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                .ForMember(dest => dest.ValorIof, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorIof)))
                .ForMember(dest => dest.ValorCreditado, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorCreditado)))
                .ForMember(dest => dest.ValorCreditado2, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorCreditado2)))
                .ForMember(dest => dest.ValorOcorrencia, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorOcorrencia)));
            // Santander segment U rows convert three dates: occurrence, effective date and the
            // payer's occurrence date. Eight amounts, from discount granted through the payer
            // occurrence value, all go through ConvertToNumberFormat. Compared with the Itaú
            // segment U map, this one adds payer-occurrence fields and net, other-expense and
            // other-credit amounts. Because these are separate maps with different member lists, a
            // column added to one bank's grid does not affect the other.
            cfg.CreateMap<ArquivoRetornoSantanderTipoU, RetornoSantanderTipoUConsulta>()
                .ForMember(dest => dest.DataOcorrencia, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrencia)))
                .ForMember(dest => dest.DataEfetivacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataEfetivacao)))
                .ForMember(dest => dest.DataOcorrenciaPagador, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrenciaPagador)))
                .ForMember(dest => dest.ValorDescontoConcedido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorDescontoConcedido)))
                .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                .ForMember(dest => dest.ValorIof, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorIof)))
                .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                .ForMember(dest => dest.ValorLiquido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorLiquido)))
                .ForMember(dest => dest.ValorOutrasDespesas, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorOutrasDespesas)))
                .ForMember(dest => dest.ValorOutrosCreditos, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorOutrosCreditos)))
                .ForMember(dest => dest.ValorOcorrenciaPagador, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorOcorrenciaPagador)));
            // Santander return rows mirror the Itaú return map. The due date goes through
            // ConvertBrazilDate, the nominal value and the fee/cost amount go through
            // ConvertToNumberFormat, and all remaining members are copied by name.
            cfg.CreateMap<ArquivoRetornoSantander, RetornoSantanderConsulta>()
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.ValorNominal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominal)))
                .ForMember(dest => dest.ValorTarifaCustas, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTarifaCustas)));
            // Evrilin remittance rows. TaxaAno and TaxaMes are rates but use ConvertToNumberFormat
            // like the money fields, not a fixed "N" precision.
            cfg.CreateMap<ArquivoRemessaEvrilin, RemessaEvrilinConsulta>()
                .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.DataBase, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataBase)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataNascimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataNascimento)))
                .ForMember(dest => dest.ValorParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorParcela)))
                .ForMember(dest => dest.ValorLiquido, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorLiquido)))
                .ForMember(dest => dest.ValorTaxaOperacao, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorTaxaOperacao)))
                .ForMember(dest => dest.TaxaAno, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.TaxaAno)))
                .ForMember(dest => dest.TaxaMes, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.TaxaMes)))
                .ForMember(dest => dest.CustoEmissaoCCB, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.CustoEmissaoCCB)))
                .ForMember(dest => dest.ValorIof, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorIof)))
                .ForMember(dest => dest.CustoEfetivoTotal, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.CustoEfetivoTotal)));
            // Evrilin settlement rows. Both DataExclusao and DataReportado use the WithNull
            // converter. Iof alone uses ConvertToNumberFormatNull, so it is the only amount in
            // this map routed through the nullable number converter.
            cfg.CreateMap<ArquivoBaixaEvrilin, BaixaEvrilinConsulta>()
                .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                .ForMember(dest => dest.DataReportado, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataReportado)))
                .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                .ForMember(dest => dest.DataAquisicao, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataAquisicao)))
                .ForMember(dest => dest.ValorParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorParcela)))
                .ForMember(dest => dest.QuantiaPaga, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.QuantiaPaga)))
                .ForMember(dest => dest.Iof, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormatNull(src.Iof)))
                .ForMember(dest => dest.TotalBaixado, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.TotalBaixado)))
                .ForMember(dest => dest.ValorAquisicaoEstoque, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAquisicaoEstoque)));
            // Elvolix remittance main rows have two dates and one amount. The Q, R and S segment
            // maps below are configured separately.
            cfg.CreateMap<ArquivoRemessaElvolix, RemessaElvolixConsulta>()
                .ForMember(dest => dest.DataVencimentoFundo, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoFundo)))
                .ForMember(dest => dest.DataLiberacaoContrato, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiberacaoContrato)))
                .ForMember(dest => dest.ValorParcela, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorParcela)));
            // Elvolix segment Q rows convert only the customer birth date. All other members are
            // copied by name.
            cfg.CreateMap<ArquivoRemessaElvolixTipoQ, RemessaElvolixTipoQConsulta>()
                .ForMember(dest => dest.DataNascimentoCliente, opt => opt.MapFrom(src => ATL_Utils.DateTimeUtils.ConvertBrazilDate(src.DataNascimentoCliente)));
            // Elvolix segment R rows. TaxaJurosMensal uses "N4" here, while segment S below uses
            // "N6" for a member of the same name. Keep each precision tied to its own segment.
            cfg.CreateMap<ArquivoRemessaElvolixTipoR, RemessaElvolixTipoRConsulta>()
                .ForMember(dest => dest.ValorAf, opt => opt.MapFrom(src => ATL_Utils.NumberUtils.ConvertToNumberFormat(src.ValorAf)))
                .ForMember(dest => dest.TaxaJurosMensal, opt => opt.MapFrom(src => src.TaxaJurosMensal.ToString("N4")));
            // Elvolix segment S rows show TaxaJurosMensal with six decimals. For example, 1.234567
            // becomes "1,234567" under pt-BR.
            cfg.CreateMap<ArquivoRemessaElvolixTipoS, RemessaElvolixTipoSConsulta>()
                .ForMember(dest => dest.TaxaJurosMensal, opt => opt.MapFrom(src => src.TaxaJurosMensal.ToString("N6")));
        });
    }
}
