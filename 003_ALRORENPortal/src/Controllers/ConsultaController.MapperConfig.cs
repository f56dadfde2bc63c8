/*
 * Registers, in one AutoMapper configuration, how each kind of imported row type from the
 * Model.Importacao namespace becomes its matching row type in Model.BaseConsultas, with dates,
 * amounts and identifiers turned into formatted values on the way. Data flows one way, from source
 * to destination. Dates go through DateTimeUtils.ConvertBrazilDate or its WithNull variant, money
 * amounts through NumberUtils.ConvertToNumberFormat, identifiers through ToString, and some rates
 * through fixed "N" format strings. Members that no ForMember names are left to AutoMapper's name
 * matching. No state is kept: the MapperConfig property builds a fresh configuration on each read.
 */
using AutoMapper;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class ConsultaController : BaseController
    {

        /// <summary>
        /// Private and computed, with no backing field, so every read of this property runs the
        /// constructor below and returns a separate MapperConfiguration. Two reads in one request
        /// give two instances that hold equal maps but share nothing. A caller that builds a mapper
        /// from one instance and later reads the property again gets a new object, not the one it
        /// used before. Being private, it is reachable only from code inside ConsultaController.
        /// </summary>
        private MapperConfiguration MapperConfig
        {
            // The getter does no caching and has no side effects beyond building the object. It
            // cannot return null, because its only statement returns the result of a constructor
            // call.
            get
            {
                // The constructor runs this lambda while the object is built. Each CreateMap call
                // inside registers one source-to-destination pair. A pair not registered here
                // cannot be mapped with this configuration, and AutoMapper reports a missing type
                // map if asked to. Within a map, each ForMember replaces the name-based default
                // for one destination member with the value from its MapFrom expression. The
                // #region blocks only group the maps for reading. Each pair stands alone, so the
                // maps can be listed in any order.
                return new MapperConfiguration(cfg =>
                   {
                       #region Banco do Brasil

                       // Banco do Brasil settlement rows, with eighteen members set explicitly.
                       // IdRegistro becomes text through ToString. DataLiquidacao, DataVencimento
                       // and DataCredito use ConvertBrazilDate, while DataExclusao uses
                       // ConvertBrazilDateWithNull, a split that every map here with a
                       // DataExclusao member keeps. The other thirteen members, from ValorBoleto
                       // to ValorAjuste, pass through ConvertToNumberFormat, so their text depends
                       // on that helper alone. OutrasDepesas is read from a source member with the
                       // same spelling, so renaming either side breaks the compile at this line
                       // until both agree.
                       cfg.CreateMap<Model.Importacao.ArquivoBaixaBancoBrasil, Model.BaseConsultas.BaixaBancoBrasilConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataCredito, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataCredito)))
                       .ForMember(dest => dest.ValorBoleto, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorBoleto)))
                       .ForMember(dest => dest.ValorTarifa, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTarifa)))
                       .ForMember(dest => dest.OutrasDepesas, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.OutrasDepesas)))
                       .ForMember(dest => dest.JurosDesconto, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.JurosDesconto)))
                       .ForMember(dest => dest.IofDesconto, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.IofDesconto)))
                       .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                       .ForMember(dest => dest.DescontoConcedido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.DescontoConcedido)))
                       .ForMember(dest => dest.ValorRecebido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorRecebido)))
                       .ForMember(dest => dest.JurosMora, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.JurosMora)))
                       .ForMember(dest => dest.OutrosRecebimentos, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.OutrosRecebimentos)))
                       .ForMember(dest => dest.AbatimentoNaoAproveitado, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.AbatimentoNaoAproveitado)))
                       .ForMember(dest => dest.ValorLancamento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorLancamento)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.ValorAjuste, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAjuste)));

                       #endregion

                       #region Itau

                       // Itau settlement rows follow the same pattern with thirteen explicit
                       // members. IdRegistro goes through ToString. The three dates
                       // DataOcorrenciaBanco, DataVencimentoTitulo and DataCreditoLiquidacao go
                       // through ConvertBrazilDate, and DataExclusao through the WithNull variant.
                       // The eight amounts, ValorNominalTitulo through ValorOutrosCreditos, go
                       // through ConvertToNumberFormat. Any source member not named here that has
                       // a same-named destination member is copied by AutoMapper's conventions, so
                       // none of these helpers touch its value.
                       cfg.CreateMap<Model.Importacao.ArquivoBaixaItau, Model.BaseConsultas.BaixaItauConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataOcorrenciaBanco, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrenciaBanco)))
                       .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                       .ForMember(dest => dest.DataCreditoLiquidacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataCreditoLiquidacao)))
                       .ForMember(dest => dest.ValorNominalTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominalTitulo)))
                       .ForMember(dest => dest.ValorDespesaCobranca, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorDespesaCobranca)))
                       .ForMember(dest => dest.ValorIofRecolhido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorIofRecolhido)))
                       .ForMember(dest => dest.ValorAbatimentoConcedido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimentoConcedido)))
                       .ForMember(dest => dest.ValorDescontoConcedido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorDescontoConcedido)))
                       .ForMember(dest => dest.ValorLancadoContaCorrente, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorLancadoContaCorrente)))
                       .ForMember(dest => dest.ValorMoraMulta, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorMoraMulta)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.ValorOutrosCreditos, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorOutrosCreditos)));

                       #endregion

                       #region Norrevia

                       // Norrevia remittance rows, with twelve explicit members. DataNascimento
                       // uses the same ConvertBrazilDate helper as DataVencimento and
                       // DataEmissaoNF. TaxaMultaBoleto goes through ConvertToNumberFormat
                       // together with the amounts, unlike the rates in the Garretix, Ralrotro 500
                       // and Elvolix maps that use fixed "N" formats. Its decimal places therefore
                       // follow the amount helper, not a fixed precision. IdRegistro goes through
                       // ToString, and DataExclusao uses the WithNull variant as elsewhere.
                       cfg.CreateMap<Model.Importacao.ArquivoRemessaNorrevia, Model.BaseConsultas.RemessaNorreviaConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataEmissaoNF, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoNF)))
                       .ForMember(dest => dest.DataNascimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataNascimento)))
                       .ForMember(dest => dest.ValorPresenteTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteTitulo)))
                       .ForMember(dest => dest.TaxaMultaBoleto, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.TaxaMultaBoleto)))
                       .ForMember(dest => dest.ValorNominalSacado, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominalSacado)))
                       .ForMember(dest => dest.MoraAtraso, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.MoraAtraso)))
                       .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                       .ForMember(dest => dest.ValorSeguro, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorSeguro)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.Desconto, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Desconto)));

                       // The L variant of Norrevia rows configures six members: DataEmissao and
                       // DataVencimento through ConvertBrazilDate, ValorNominal, ValorTotal and
                       // ValorNF through ConvertToNumberFormat, and DataExclusao through the
                       // WithNull variant. Unlike the neighbouring Norrevia maps, it writes no
                       // IdRegistro conversion. Any member of that name on these types is
                       // therefore filled only by name matching, with no ToString step.
                       cfg.CreateMap<Model.Importacao.ArquivoRemessaNorreviaL, Model.BaseConsultas.RemessaNorreviaLConsulta>()
                       .ForMember(dest => dest.DataEmissao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissao)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.ValorNominal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominal)))
                       .ForMember(dest => dest.ValorTotal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTotal)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.ValorNF, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorNF)));

                       // Norrevia return rows, with fourteen explicit members: IdRegistro through
                       // ToString, the three dates DataOcorrencia, DataVencimento and
                       // DataLiquidacao through ConvertBrazilDate, and ten amounts through
                       // ConvertToNumberFormat. This map configures no DataExclusao member. Adding
                       // one means choosing a date helper, and the other maps use
                       // ConvertBrazilDateWithNull for that column.
                       cfg.CreateMap<Model.Importacao.ArquivoRetornoNorrevia, Model.BaseConsultas.RetornoNorreviaConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataOcorrencia, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrencia)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                       .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                       .ForMember(dest => dest.DespesaCobranca, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.DespesaCobranca)))
                       .ForMember(dest => dest.OutrasDespesas, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.OutrasDespesas)))
                       .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                       .ForMember(dest => dest.ValorPresenteTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteTitulo)))
                       .ForMember(dest => dest.Abatimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Abatimento)))
                       .ForMember(dest => dest.Desconto, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Desconto)))
                       .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                       .ForMember(dest => dest.JurosPagos, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.JurosPagos)))
                       .ForMember(dest => dest.OutrosCreditos, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.OutrosCreditos)));


                       #endregion

                       #region Ralrotro

                       // Ralrotro settlement rows. IdRegistro goes through ToString. The three
                       // title dates DataLiquidacao, DataVencimentoTitulo and DataEmissaoTitulo go
                       // through ConvertBrazilDate, and DataExclusao through the WithNull variant.
                       // ValorPago, ValorTitulo, ValorPresenteParcela and ValorAbatimento go
                       // through ConvertToNumberFormat. Every configured member here has a twin
                       // line in the remittance map further down.
                       cfg.CreateMap<Model.Importacao.ArquivoBaixaRalrotro, Model.BaseConsultas.BaixaRalrotroConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                       .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                       .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                       .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                       .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                       .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                       .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)));

                       // Ralrotro return rows, with fourteen explicit members: IdRegistro through
                       // ToString, DataOcorrencia, DataVencimento and DataCredito through
                       // ConvertBrazilDate, and ten amounts through ConvertToNumberFormat.
                       // JurosMora here is treated as an amount. In the Ralrotro 500 map, a member
                       // named JurosMora is instead written with the fixed "N7" format, so the
                       // same name can show different decimal places depending on which row type
                       // is displayed. This map configures no DataExclusao member.
                       cfg.CreateMap<Model.Importacao.ArquivoRetornoRalrotro, Model.BaseConsultas.RetornoRalrotroConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataOcorrencia, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataOcorrencia)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataCredito, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataCredito)))
                       .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                       .ForMember(dest => dest.DespesasCobranca, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.DespesasCobranca)))
                       .ForMember(dest => dest.OutrasDespesas, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.OutrasDespesas)))
                       .ForMember(dest => dest.JurosOperacaoAtraso, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.JurosOperacaoAtraso)))
                       .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                       .ForMember(dest => dest.AbatimentoConcedido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.AbatimentoConcedido)))
                       .ForMember(dest => dest.DescontoConcedido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.DescontoConcedido)))
                       .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                       .ForMember(dest => dest.JurosMora, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.JurosMora)))
                       .ForMember(dest => dest.OutrosCreditos, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.OutrosCreditos)));

                       // This map has the same member list as the Baixa Ralrotro map above,
                       // including the repeated ValorPresenteParcela line. When a column is added,
                       // both maps need the same change if the two grids are meant to stay alike.
                       cfg.CreateMap<Model.Importacao.ArquivoRemessaRalrotro, Model.BaseConsultas.RemessaRalrotroConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                       .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                       .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                       .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                       .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                       .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                       .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)));

                       #endregion

                       #region Baixa Norrevia

                       // Norrevia settlement rows, the shortest of the file-row maps that carry an
                       // IdRegistro, with seven members. DataVencimentoTitulo is the only date
                       // besides DataExclusao, and ValorEfetivoOperacao, ValorNominal, Juros and
                       // ValorAbatimento go through ConvertToNumberFormat. Columns of these rows
                       // that are not listed reach the destination by name matching, unformatted.
                       cfg.CreateMap<Model.Importacao.ArquivoBaixaNorrevia, Model.BaseConsultas.BaixaNorreviaConsulta>()
                       .ForMember(dest => dest.IdRegistro, opt => opt.MapFrom(src => src.IdRegistro.ToString()))
                       .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                       .ForMember(dest => dest.ValorEfetivoOperacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorEfetivoOperacao)))
                       .ForMember(dest => dest.ValorNominal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominal)))
                       .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)));

                       #endregion

                       #region Garretix

                       // Garretix settlement rows. Parcela and IdCarteira use plain ToString,
                       // which adds no group separators: a value of 1234 becomes "1234", never
                       // "1,234". DataPagamento and DataImportacao use ConvertBrazilDate, not the
                       // WithNull variant used for DataExclusao. Valor, Principal, Juros,
                       // MultaMora and Desconto go through ConvertToNumberFormat, so these are the
                       // only members of this map whose text depends on that helper.
                       cfg.CreateMap<Model.Importacao.Garretix.ArquivoBaixaGarretix, Model.BaseConsultas.BaixaGarretixConsulta>()
                       .ForMember(dest => dest.Parcela, opt => opt.MapFrom(src => src.Parcela.ToString()))
                       .ForMember(dest => dest.DataPagamento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataPagamento)))
                       .ForMember(dest => dest.Valor, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Valor)))
                       .ForMember(dest => dest.Principal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Principal)))
                       .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                       .ForMember(dest => dest.MultaMora, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.MultaMora)))
                       .ForMember(dest => dest.Desconto, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Desconto)))
                       .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.IdCarteira, opt => opt.MapFrom(src => src.IdCarteira.ToString()));


                       // TaxaJuros, Comissao and TaxaAjustada are formatted here with the standard
                       // "N4" format string instead of the shared number helper, so they always
                       // show exactly four decimals with group separators taken from the thread's
                       // current culture. For example, 1234.56789 becomes "1,234.5679" under an
                       // invariant culture and "1.234,5679" under pt-BR. The output therefore
                       // depends on the culture the request runs under, not on the helper.
                       // TotalParcelas and Parcela2 use GetValueOrDefault(0), so a missing value
                       // is shown as "0" and never as an empty cell. Keep that in mind if a blank
                       // must be told apart from zero. Parcela goes through the amount helper
                       // rather than ToString, so here it is treated as a money value, unlike
                       // Parcela in the Baixa Garretix map.
                       cfg.CreateMap<Model.Importacao.Garretix.ArquivoRemessaGarretix, Model.BaseConsultas.RemessaGarretixConsulta>()
                        .ForMember(dest => dest.ValorEmprestimo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorEmprestimo)))
                        .ForMember(dest => dest.TaxaJuros, opt => opt.MapFrom(src => src.TaxaJuros.ToString("N4")))
                        .ForMember(dest => dest.Parcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Parcela)))
                        .ForMember(dest => dest.Principal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Principal)))
                        .ForMember(dest => dest.Juros, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Juros)))
                        .ForMember(dest => dest.Iof, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.Iof)))
                        .ForMember(dest => dest.Comissao, opt => opt.MapFrom(src => src.Comissao.ToString("N4")))
                        .ForMember(dest => dest.TotalParcelas, opt => opt.MapFrom(src => src.TotalParcelas.GetValueOrDefault(0).ToString()))
                        .ForMember(dest => dest.Parcela2, opt => opt.MapFrom(src => src.Parcela2.GetValueOrDefault(0).ToString()))
                        .ForMember(dest => dest.DataEmissao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissao)))
                        .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                        .ForMember(dest => dest.DataCompraCCB, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataCompraCCB)))
                        .ForMember(dest => dest.Carencia, opt => opt.MapFrom(src => src.Carencia.ToString()))
                        .ForMember(dest => dest.TaxaAjustada, opt => opt.MapFrom(src => src.TaxaAjustada.ToString("N4")))
                        .ForMember(dest => dest.IdCarteira, opt => opt.MapFrom(src => src.IdCarteira.ToString()))
                        .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                        .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)));

                       #endregion

                       #region Padrao REC

                       // Standard-layout assignment rows. Five dates go through ConvertBrazilDate:
                       // DataImportacao, DataEmissaoTitulo, DataAquisicaoTitulo, DataVencimento
                       // and DataPagamento. The two amounts ValorNominal and ValorAquisicao go
                       // through ConvertToNumberFormat. No IdRegistro or DataExclusao conversion
                       // is written here, so members with those names, if the types have them,
                       // fall to name matching.
                       cfg.CreateMap<Model.Importacao.PadraoRec.ArquivoPadraoRecCessao, Model.BaseConsultas.CessaoRecPadraoConsulta>()
                       .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                       .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                       .ForMember(dest => dest.DataAquisicaoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataAquisicaoTitulo)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataPagamento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataPagamento)))
                       .ForMember(dest => dest.ValorNominal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorNominal)))
                       .ForMember(dest => dest.ValorAquisicao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAquisicao)));
                       
                       // Standard-layout settlement rows, with five members. DataPagamento uses
                       // the plain ConvertBrazilDate, as in the assignment map above, while
                       // DataExclusao uses the WithNull variant. ValorPago is the only amount
                       // formatted here. If a value from these rows is to be formatted, it needs
                       // its own ForMember line, because name matching copies values as they are.
                       cfg.CreateMap<Model.Importacao.PadraoRec.ArquivoPadraoRecBaixa, Model.BaseConsultas.BaixaRecPadraoConsulta>()
                       .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.DataPagamento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataPagamento)))
                       .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)));
                       
                       #endregion

                       #region Ralrotro 500

                       // Ralrotro 500 remittance rows mix three precisions. TaxaJuros and
                       // JurosMora use "N7": 0.12345678 becomes "0.1234568" under an invariant
                       // culture. JurosdeMora and Multa use "N4": 2.5 becomes "2.5000".
                       // TaxaJurosMensal goes through ConvertToNumberFormat instead.
                       // ToString(string) is called directly on these four members, so they are
                       // non-nullable numbers here. Nullable types offer no ToString(string), so
                       // if one of these became nullable, its line would no longer compile.
                       cfg.CreateMap<Model.Importacao.ArquivoCnab500RemessaRalrotro, Model.BaseConsultas.RemessaRalrotroCnab500Consulta>()
                       .ForMember(dest => dest.DataCarencia, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataCarencia)))
                       .ForMember(dest => dest.DataLiquidacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiquidacao)))
                       .ForMember(dest => dest.DataVencimentoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoTitulo)))
                       .ForMember(dest => dest.DataEmissaoTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataEmissaoTitulo)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.TaxaJuros, opt => opt.MapFrom(src => src.TaxaJuros.ToString("N7")))
                       .ForMember(dest => dest.ValorPago, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPago)))
                       .ForMember(dest => dest.ValorTitulo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTitulo)))
                       .ForMember(dest => dest.JurosMora, opt => opt.MapFrom(src => src.JurosMora.ToString("N7")))
                       .ForMember(dest => dest.ValorPresenteParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorPresenteParcela)))
                       .ForMember(dest => dest.ValorAbatimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAbatimento)))
                       .ForMember(dest => dest.TaxaJurosMensal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.TaxaJurosMensal)))
                       .ForMember(dest => dest.JurosdeMora, opt => opt.MapFrom(src => src.JurosdeMora.ToString("N4")))
                       .ForMember(dest => dest.Multa, opt => opt.MapFrom(src => src.Multa.ToString("N4")));


                       #endregion

                       #region Evrilin

                       // TaxaAno and TaxaMes use the shared amount helper rather than a fixed "N"
                       // format, so their decimal places follow that helper and not the rate
                       // formats used in the Garretix and Ralrotro 500 maps.
                       cfg.CreateMap<Model.Importacao.Evrilin.ArquivoRemessaEvrilin, Model.BaseConsultas.RemessaEvrilinConsulta>()
                       .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.DataBase, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataBase)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataNascimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataNascimento)))
                       .ForMember(dest => dest.ValorParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorParcela)))
                       .ForMember(dest => dest.ValorLiquido, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorLiquido)))
                       .ForMember(dest => dest.ValorTaxaOperacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorTaxaOperacao)))
                       .ForMember(dest => dest.TaxaAno, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.TaxaAno)))
                       .ForMember(dest => dest.TaxaMes, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.TaxaMes)))
                       .ForMember(dest => dest.CustoEmissaoCCB, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.CustoEmissaoCCB)))
                       .ForMember(dest => dest.ValorIof, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorIof)))
                       .ForMember(dest => dest.CustoEfetivoTotal, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.CustoEfetivoTotal)));

                       // Evrilin settlement rows. Both DataExclusao and DataReportado go through
                       // ConvertBrazilDateWithNull, and the other three dates through the plain
                       // helper. Iof is the only member in this configuration formatted with
                       // ConvertToNumberFormatNull, while ValorParcela, QuantiaPaga, TotalBaixado
                       // and ValorAquisicaoEstoque use ConvertToNumberFormat. The choice of helper
                       // is made per member, so a new nullable column should follow the variant
                       // used by its neighbours.
                       cfg.CreateMap<Model.Importacao.Evrilin.ArquivoBaixaEvrilin, Model.BaseConsultas.BaixaEvrilinConsulta>()
                       .ForMember(dest => dest.DataImportacao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataImportacao)))
                       .ForMember(dest => dest.DataExclusao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataExclusao)))
                       .ForMember(dest => dest.DataReportado, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDateWithNull(src.DataReportado)))
                       .ForMember(dest => dest.DataVencimento, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimento)))
                       .ForMember(dest => dest.DataAquisicao, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataAquisicao)))
                       .ForMember(dest => dest.ValorParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorParcela)))
                       .ForMember(dest => dest.QuantiaPaga, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.QuantiaPaga)))
                       .ForMember(dest => dest.Iof, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormatNull(src.Iof)))
                       .ForMember(dest => dest.TotalBaixado, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.TotalBaixado)))
                       .ForMember(dest => dest.ValorAquisicaoEstoque, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAquisicaoEstoque)));

                       #endregion

                       #region Elvolix

                       // Only three members are formatted in this map. The remaining columns of a
                       // Elvolix row reach the display model by name convention, in their raw form.
                       cfg.CreateMap<Model.Importacao.Elvolix.ArquivoRemessaElvolix, Model.BaseConsultas.RemessaElvolixConsulta>()
                       .ForMember(dest => dest.DataVencimentoFundo, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataVencimentoFundo)))
                       .ForMember(dest => dest.DataLiberacaoContrato, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataLiberacaoContrato)))
                       .ForMember(dest => dest.ValorParcela, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorParcela)));

                        // Elvolix type Q rows configure a single member: DataNascimentoCliente
                        // goes through ConvertBrazilDate. Every other column these rows share by
                        // name with the destination type is copied as it is.
                        cfg.CreateMap<Model.Importacao.Elvolix.ArquivoRemessaElvolixTipoQ, Model.BaseConsultas.RemessaElvolixTipoQConsulta>()
                       .ForMember(dest => dest.DataNascimentoCliente, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(src.DataNascimentoCliente)));

                        // Elvolix type R rows. ValorAf goes through the amount helper, and
                        // TaxaJurosMensal is written with "N4": 1.23456 becomes "1.2346" under an
                        // invariant culture. A member of the same name in the type S map uses
                        // "N6", and in the Ralrotro 500 map it uses the amount helper. The
                        // displayed precision of TaxaJurosMensal therefore depends on which row
                        // type it came from.
                        cfg.CreateMap<Model.Importacao.Elvolix.ArquivoRemessaElvolixTipoR, Model.BaseConsultas.RemessaElvolixTipoRConsulta>()
                       .ForMember(dest => dest.ValorAf, opt => opt.MapFrom(src => Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(src.ValorAf)))
                       .ForMember(dest => dest.TaxaJurosMensal, opt => opt.MapFrom(src => src.TaxaJurosMensal.ToString("N4")));

                        // Elvolix type S rows configure only TaxaJurosMensal, with the "N6"
                        // format: 1.23456789 becomes "1.234568" under an invariant culture and
                        // "1,234568" under pt-BR. The separators come from the request thread's
                        // culture, as with the other "N" formats in this configuration.
                        cfg.CreateMap<Model.Importacao.Elvolix.ArquivoRemessaElvolixTipoS, Model.BaseConsultas.RemessaElvolixTipoSConsulta>()
                       .ForMember(dest => dest.TaxaJurosMensal, opt => opt.MapFrom(src => src.TaxaJurosMensal.ToString("N6")));
                       #endregion

                   });
            }
        }


    }
}
