/*
 * Maps fixed-width text lines to and from model objects by reflection, driven by a list of Layout
 * entries that give each field's start position, length and target property name. Each internal
 * wrapper hands one line and an empty record object to LeituraDadosArquivo, which slices the line,
 * converts each slice by the property's type (string, int, decimal or DateTime) and assigns it.
 * String fields flagged for de-para are translated through a title-type list and through the
 * _dadosDominio list, which the constructor taking a file type loads from a remote service.
 * GerarLinhaInsumos goes the other way, joining property values into one line in start-position
 * order.
 */
using ALROREN.Model.Importacao;
using System;
using System.Collections.Generic;
using ALROREN.Model;
using Newtonsoft.Json;
using Atlas.Rec.ExternalServices.PAS;
using System.Linq;
using System.Reflection;
using System.Data.Entity;
using System.IO.Compression;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.Santander;

namespace EvraTix
{
    public class LayoutsRecNegocio : IDisposable
    {
        /// <summary>
        /// Domain translation entries for one file type, read by the string de-para step in
        /// LeituraDadosArquivo; it stays null when the parameterless constructor is used or the
        /// remote load does not complete, and the null-conditional lookups then keep the raw slice.
        /// </summary>
        private IEnumerable<SATDominio> _dadosDominio;

        /// <summary>
        /// Leaves _dadosDominio null, so string fields with TemDePara are translated only through
        /// the title-type list.
        /// </summary>
        public LayoutsRecNegocio()
        {
        }

        /// <summary>
        /// Loads _dadosDominio before any parsing call, so every later LeituraDadosArquivo call on
        /// this instance shares the same translation list; exceptions from the session call escape
        /// the constructor.
        /// </summary>
        public LayoutsRecNegocio(string tipoArquivo)
        {
            GetDeParaDominio(tipoArquivo);
        }

        /// <summary>
        /// The instance holds no disposable resources, so there is nothing to release here.
        /// </summary>
        public void Dispose()
        {

        }

        #region NORREVIA

        /// <summary>
        /// Every wrapper in this and the following groups forwards its line, record object and
        /// layout unchanged to LeituraDadosArquivo; the typed parameter only fixes which record
        /// class is filled.
        /// </summary>
        internal void TalnetraRemessaHeader(string header, ArquivoHeaderRemessaNorrevia result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void SelverenRemessaHeader(string header, ArquivoHeaderRemessaSelveren result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void TalnetraRemessaDetalhe(string arquivo, ArquivoRemessaNorrevia result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        internal void SelverenRemessaDetalhe(string arquivo, ArquivoRemessaSelveren result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        internal void TalnetraRemessaDetalheL(string arquivo, ArquivoRemessaNorreviaL result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        internal void TalnetraRetornoHeader(string header, ArquivoHeaderRetornoNorrevia result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void TalnetraRetornoDetalhe(string arquivo, ArquivoRetornoNorrevia result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        internal void ElnodorBaixaHeader(string header, ArquivoHeaderBaixaNorrevia result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void ElnodorBaixaDetalhe(string arquivo, ArquivoBaixaNorrevia result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        #endregion NORREVIA

        #region RALROTRO

        internal void InsumosRemessaHeader(string header, ArquivoHeaderRemessaRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        /// <summary>
        /// The only wrapper here that supplies a fallback date: a DateTime field whose six-digit
        /// parse fails gets dataAquisicao instead of the eight-digit retry.
        /// </summary>
        internal void InsumosRemessaDetalheRalrotro(string header, ArquivoRemessaRalrotro result, List<Layout> layoutHeader, DateTime dataAquisicao)
        {
            LeituraDadosArquivo(header, result, layoutHeader, dataAquisicao);
        }

        internal void InsumosBaixaHeader(string header, ArquivoHeaderBaixaRetRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void InsumosBaixa444Detalhe(string arquivo, ArquivoBaixaRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        internal void InsumosBaixaDetalhe(string arquivo, ArquivoBaixaRetRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        internal void NorritorRetornoDetalhe(string arquivo, ArquivoRetornoRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(arquivo, result, layoutHeader);
        }

        internal void NorritorRemessaHeader(string header, ArquivoHeaderRetornoRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void NorritorBaixaHeader(string header, ArquivoHeaderBaixaRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        #endregion RALROTRO

        #region BANCO BRASIL

        internal void BaixaBancoBrasilHeader(string header, ArquivoHeaderBaixaBancoBrasil result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void BaixaBancoBrasilDetalhes(string header, ArquivoBaixaBancoBrasil result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        #endregion BANCO BRASIL

        #region ITAU

        internal void BaixaItauHeader(string header, ArquivoHeaderBaixaItau result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void BaixaItauDetalhes(string header, ArquivoBaixaItau result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        #endregion ITAU

        #region PRIVATE

        /// <summary>
        /// Opens a session, then asks the service for every domain entry of the given file type
        /// (field name and origin value left empty) and stores the deserialized list in
        /// _dadosDominio; it returns an empty string on every path, so callers rely only on the
        /// field.
        /// </summary>
        private string GetDeParaDominio(string tipoArquivo)
        {
            RetornoWS retorno = new BarramentoService().CreateSession("USUARIO_PLACEHOLDER", "SENHA_PLACEHOLDER");

            UsuarioAutenticacao usuarioAutenticacao = JsonConvert.DeserializeObject<UsuarioAutenticacao>(retorno.Content);
            // Only the domain request and its deserialization are guarded; a failure there leaves
            // _dadosDominio unchanged and is swallowed.
            try
            {
                // A null session body or empty token skips the load, leaving _dadosDominio null.
                if (usuarioAutenticacao != null)
                    if (!string.IsNullOrEmpty(usuarioAutenticacao.token))
                    {
                        retorno = new BarramentoService().GetSatDominio(tipoArquivo, "", "", usuarioAutenticacao.token);
                        var content = JsonConvert.DeserializeObject<IEnumerable<SATDominio>>(retorno.Content);
                        _dadosDominio = content;
                    }
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same flow as the overload above, but requests domain entries with every filter left
        /// empty rather than for one file type.
        /// </summary>
        private string GetDeParaDominio()
        {
            RetornoWS retorno = new BarramentoService().CreateSession("USUARIO_PLACEHOLDER", "SENHA_PLACEHOLDER");

            UsuarioAutenticacao usuarioAutenticacao = JsonConvert.DeserializeObject<UsuarioAutenticacao>(retorno.Content);
            try
            {
                if (usuarioAutenticacao != null)
                    if (!string.IsNullOrEmpty(usuarioAutenticacao.token))
                    {
                        retorno = new BarramentoService().GetSatDominio("", "", "", usuarioAutenticacao.token);
                        var content = JsonConvert.DeserializeObject<IEnumerable<SATDominio>>(retorno.Content);
                        _dadosDominio = content;
                    }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills result from one fixed-width line, with one pass per property type: string, int,
        /// decimal, then DateTime. A layout entry is used only when its NomeCampoClasse names a
        /// public property of exactly one of those four types, so entries for other names or types
        /// (for example nullable ones) are ignored. The line must reach PosicaoInicio + Tamanho for
        /// every string, decimal and date entry, or Substring throws out of this method; dataHeader
        /// is only the fallback for unreadable dates.
        /// </summary>
        private void LeituraDadosArquivo<T>(string header, T result, List<Layout> layoutHeader, DateTime? dataHeader = null)
        {
            Type type = result.GetType();

            // Property names are split by declared type so each layout entry can be routed to the
            // conversion matching its target property.
            IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());
            IEnumerable<string> propriedadesString = props.Where(propString => propString.PropertyType == typeof(string)).Select(propString => propString.Name);

            IEnumerable<string> propriedadesInt = props.Where(propInt => propInt.PropertyType == typeof(int)).Select(propInt => propInt.Name);

            IEnumerable<string> propriedadesDecimal = props.Where(propDecimal => propDecimal.PropertyType == typeof(decimal)).Select(propDecimal => propDecimal.Name);

            IEnumerable<string> propriedadesDateTime = props.Where(propDateTime => propDateTime.PropertyType == typeof(DateTime)).Select(propDateTime => propDateTime.Name);

            var layoutString = layoutHeader.Where(x => propriedadesString.Contains(x.NomeCampoClasse));

            var layoutInt = layoutHeader.Where(x => propriedadesInt.Contains(x.NomeCampoClasse));

            var layoutDecimal = layoutHeader.Where(x => propriedadesDecimal.Contains(x.NomeCampoClasse));

            var layoutDateTime = layoutHeader.Where(x => propriedadesDateTime.Contains(x.NomeCampoClasse));

            // Title types are loaded once per call and shared by every string field that needs the
            // especie translation below.
            IEnumerable<TipoTituloModel> listaEspecie = new TipoTituloNegocio().ListarTodos();

            #region [Caso a propriedade seja string]

                        // Each string field is stored as the raw slice, padding included, unless a
                        // translation matches it.
                        foreach (var item in layoutString)
                        {
                            var valorSetar = "";
            
                            if (!string.IsNullOrEmpty(item.ValorDefault))
                            {
                                valorSetar = item.ValorDefault;
                            }
            
                            // The slice is taken untrimmed, so de-para origin values and CNAB
                            // codes must include any padding to match.
                            valorSetar = header.Substring(item.PosicaoInicio, item.Tamanho);
            
                            if (item.TemDePara)
                            {
                                // The field is recognised by either of its two layout names; the
                                // title-type list wins, and the domain list is consulted only when
                                // no CodigoCnab matches.
                                if (item.NomeCampo == "EspecieTitulo" || item.NomeCampo == "Espécie de título")
                                {
                                    // When several title types share a code, the first in list
                                    // order supplies the description.
                                    var listaEspecies = listaEspecie.Where(x => x.CodigoCnab == valorSetar).ToList();
            
                                    if (listaEspecies.Count() > 0)
                                    {
                                        valorSetar = listaEspecies.First().Descricao;
                                    }
                                    else
                                    {
                                        // A domain entry matches on both the property name and the
                                        // exact raw value; with no match, or a null list, the
                                        // slice is kept as read.
                                        var deParaDominio = _dadosDominio?.FirstOrDefault(x => x.NomeCampo == item.NomeCampoClasse && x.ValorOrigem == valorSetar);
            
                                        if (deParaDominio != null)
                                        {
                                            valorSetar = deParaDominio.ValorSaida;
                                        }
                                    }
                                }
                                else
                                {
                                    var deParaDominio = _dadosDominio?.FirstOrDefault(x => x.NomeCampo == item.NomeCampoClasse && x.ValorOrigem == valorSetar);
            
                                    if (deParaDominio != null)
                                    {
                                        valorSetar = deParaDominio.ValorSaida;
                                    }
                                }
                            }
            
                            // GetProperty is looked up by exact name, which the type split above
                            // has already guaranteed to exist.
                            result.GetType().GetProperty(item.NomeCampoClasse).SetValue(result, valorSetar);
                        }
            
            #endregion [Caso a propriedade seja string]

            #region [Caso a propriedade seja int]

                       // Int fields: a slice that is not a whole number, for example "12A4", makes
                       // TryParse write 0; leading zeros parse normally, so "00042" gives 42.
                       foreach (var item in layoutInt)
                        {
                            var valorSetar = 0;
            
                            if (!string.IsNullOrEmpty(item.ValorDefault))
                            {
                                valorSetar = Convert.ToInt32(item.ValorDefault);
                            }

                            // The try catches a Substring that runs past the end of a short line,
                            // so a missing int field becomes 0 instead of aborting the record.
                            try
                            {
                                int.TryParse(header.Substring(item.PosicaoInicio, item.Tamanho), out valorSetar);
                            }
                            catch (Exception)
                            {

                                valorSetar = 0;
                            }
            
                            result.GetType().GetProperty(item.NomeCampoClasse).SetValue(result, valorSetar);
                        }
                #endregion [Caso a propriedade seja int]

            #region [Caso a propriedade seja decimal]
                       // Decimal fields carry an implied decimal point: the digits are divided by
                       // 10 to the power of PrecisaoDecimal, which defaults to 2 when the layout
                       // leaves it null.
                       foreach (var item in layoutDecimal)
                        {
                            decimal valorSetar = default(decimal);
            
                            if (!string.IsNullOrEmpty(item.ValorDefault))
                            {
                                valorSetar = Convert.ToDecimal(item.ValorDefault);
                            }

                            int precisao = (item.PrecisaoDecimal ?? 2);

                            // A slice shorter than precision + 1 characters is skipped and the
                            // property keeps its current value; with the default precision, a
                            // field of length 2 is never set.
                            if (header.Substring(item.PosicaoInicio, item.Tamanho).Length < precisao + 1)
                            {
                                continue;
                            }

                            // Precisions outside 1 to 8 keep this divisor of 100 but get no format
                            // string below, so the formatted text is empty and the final parse
                            // stores 0.
                            int numDivisao = 100;

                            switch (precisao)
                            {
                                case 1:
                                numDivisao = 10;
                                break;
                                case 2:
                                numDivisao = 100;
                                break;
                                case 3:
                                numDivisao = 1000;
                                break;
                                case 4:
                                numDivisao = 10000;
                                break;
                                case 5:
                                numDivisao = 100000;
                                break;
                                case 6:
                                numDivisao = 1000000;
                                break;
                                case 7:
                                numDivisao = 10000000;
                                break;
                                case 8:
                                numDivisao = 100000000;
                                break;
                            }

                            //Formato
                            string formatacao = "";
                            switch (precisao)
                            {
                                case 1:
                                formatacao = @"{0:#.0}";
                                break;
                                case 2:
                                formatacao = @"{0:#.00}";
                                break;
                                case 3:
                                formatacao = @"{0:#.000}";
                                break;
                                case 4:
                                formatacao = @"{0:#.0000}";
                                break;
                                case 5:
                                formatacao = @"{0:#.00000}";
                                break;
                                case 6:
                                formatacao = @"{0:#.000000}";
                                break;
                                case 7:
                                formatacao = @"{0:#.0000000}";
                                break;
                                case 8:
                                formatacao = @"{0:#.00000000}";
                                break;
                            }


                            // Trimmed so a blank field becomes "" and is read as zero instead of
                            // failing conversion.
                            var resultVeri = header.Substring(item.PosicaoInicio, item.Tamanho).Trim();

            
                            // Example with precision 2: slice "000012345" becomes 12345 / 100 =
                            // 123.45, formatted as "123.45" (with the current culture's separator)
                            // and parsed back to 123.45; format and parse both use the current
                            // culture, so the round trip agrees.
                            string aux = string.Format(formatacao, Convert.ToDecimal(resultVeri == "" ? "0" : resultVeri) / numDivisao);
            
                            // A failed parse, as with an empty format string, writes 0 here.
                            Decimal.TryParse(aux, out valorSetar);
            
                            result.GetType().GetProperty(item.NomeCampoClasse).SetValue(result, valorSetar);
                        }
            
            #endregion [Caso a propriedade seja decimal]

            #region [Caso a propriedade seja DateTime]

                        // Dates are read as ddMMyy, then fall back to dataHeader, then to
                        // ddMMyyyy, and finally to today's date, so a DateTime property is always
                        // set, never left at DateTime.MinValue.
                        foreach (var item in layoutDateTime)
                        {
                            // An editable copy of the invariant culture, so TwoDigitYearMax can be
                            // raised to 2099 and every two-digit year lands in 2000–2099: "150324"
                            // reads as 15 March 2024 and "311299" as 31 December 2099.
                            System.Globalization.CultureInfo arEn = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.InvariantCulture.LCID);
                            arEn.Calendar.TwoDigitYearMax = 2099;

                            DateTime dataSetar;

                            if (!string.IsNullOrEmpty(item.ValorDefault))
                            {
                                dataSetar = Convert.ToDateTime(item.ValorDefault);
                            }
                            
                            // A failed TryParseExact writes DateTime.MinValue, whose year 1 is the
                            // failure test below.
                            DateTime.TryParseExact(header.Substring(item.PosicaoInicio, item.Tamanho), "ddMMyy", arEn, System.Globalization.DateTimeStyles.None, out dataSetar);

                            // An eight-character field such as "15032024" fails the six-digit
                            // format; with no dataHeader it is retried as ddMMyyyy and gives 15
                            // March 2024, but with a dataHeader that date is used instead.
                            if (dataSetar.Year == 1)
                            {
                                if (dataHeader != null)
                                {
                                    dataSetar = dataHeader.Value;
                                }
                                else
                                {
                                    DateTime.TryParseExact(header.Substring(item.PosicaoInicio, item.Tamanho), "ddMMyyyy", arEn, System.Globalization.DateTimeStyles.None, out dataSetar);
                                }
                            }
                            

                            // Blank or malformed dates, for example "000000", end up as the
                            // current local date without time.
                            if (dataSetar.Year == 1)
                                dataSetar = DateTime.Now.Date;
                            
                            result.GetType().GetProperty(item.NomeCampoClasse).SetValue(result, dataSetar);
                        }
            
                        #endregion [Caso a propriedade seja DateTime]
        }

        /// <summary>
        /// Single-value lookup: opens a session, asks for the entry matching file type, field name
        /// and origin value, and returns its ValorSaida; a null deserialized body raises inside the
        /// try, so every failure yields an empty string.
        /// </summary>
        private string GetDeParaArquivo(string tipoArquivo, string nomeCampo, string valorOrigem)
        {
            RetornoWS retorno = new BarramentoService().CreateSession("USUARIO_PLACEHOLDER", "SENHA_PLACEHOLDER");

            UsuarioAutenticacao usuarioAutenticacao = JsonConvert.DeserializeObject<UsuarioAutenticacao>(retorno.Content);
            try
            {
                if (usuarioAutenticacao != null)
                    if (!string.IsNullOrEmpty(usuarioAutenticacao.token))
                    {
                        retorno = new BarramentoService().GetSatDominio(tipoArquivo, nomeCampo, valorOrigem, usuarioAutenticacao.token);
                        var content = JsonConvert.DeserializeObject<SATDominio>(retorno.Content);
                        return content.ValorSaida;
                    }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return string.Empty;
        }

        #endregion

        #region [Gerar Arq Insumos]

        /// <summary>
        /// Builds the file as a list of lines; it currently holds only the header line produced by
        /// GerarLinhaInsumos.
        /// </summary>
        public IEnumerable<string> GerarArquivoInsumos(ArquivoHeaderRemessaRalrotro header, List<Layout> layoutHeader)
        {
            List<string> ListaArquivo = new List<string>();

            string arquivoRemessa = GerarLinhaInsumos<ArquivoHeaderRemessaRalrotro>(header, layoutHeader);

            ListaArquivo.Add(arquivoRemessa);

            return ListaArquivo;
        }

        #endregion


        /// <summary>
        /// Builds one fixed-width line by appending fields in ascending PosicaoInicio. Start
        /// positions only set the order: gaps are not filled, and PadRight never truncates, so a
        /// value longer than Tamanho widens the line and shifts every later field.
        /// </summary>
        public string GerarLinhaInsumos<T>(T header, List<Layout> layoutHeader)
        {
            string linhaString = string.Empty;

            Type type = header.GetType();

            IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties()); 
            IEnumerable<string> propriedadesString = props.Where(propString => propString.PropertyType == typeof(string)).Select(propString => propString.Name);

            IEnumerable<string> propriedadesInt = props.Where(propInt => propInt.PropertyType == typeof(int)).Select(propInt => propInt.Name);

            IEnumerable<string> propriedadesDecimal = props.Where(propDecimal => propDecimal.PropertyType == typeof(decimal)).Select(propDecimal => propDecimal.Name);

            IEnumerable<string> propriedadesDateTime = props.Where(propDateTime => propDateTime.PropertyType == typeof(DateTime)).Select(propDateTime => propDateTime.Name);

            // A layout entry whose property is not string, int, decimal or DateTime contributes
            // nothing to the line.
            foreach (var item in layoutHeader.OrderBy(x => x.PosicaoInicio))
            {
                int posicao = item.PosicaoInicio;
                int tamanho = item.Tamanho;
                string nomeCampo = item.NomeCampoClasse;

                if (propriedadesString.Contains(nomeCampo))
                {
                    var valorSetar = header.GetType().GetProperty(nomeCampo).GetValue(header, null);

                    // String properties must be non-null, since ToString is called on the value
                    // directly.
                    linhaString += valorSetar.ToString().PadRight(item.Tamanho, ' ');
                }
                if (propriedadesInt.Contains(nomeCampo))
                {
                    var valorSetar = header.GetType().GetProperty(nomeCampo).GetValue(header, null);

                    var valorConvertido = Convert.ToInt32(valorSetar);

                    // Ints are left-aligned and padded with spaces on the right, for example 42 in
                    // a field of length 5 becomes "42   ".
                    linhaString += valorConvertido.ToString().PadRight(item.Tamanho, ' ');
                }
                if (propriedadesDecimal.Contains(nomeCampo))
                {
                    var valorSetar = header.GetType().GetProperty(nomeCampo).GetValue(header, null);

                    var valorConvertido = Convert.ToDecimal(valorSetar);
                    
                    // Decimals are rounded to a whole number and the group separators stripped, so
                    // the fraction is lost: 1234567.89 prints as "1,234,568" with the current
                    // culture, then "1234568", and is then padded right to Tamanho.
                    linhaString += valorConvertido.ToString("N0").Replace(".", "").Replace(",", "").PadRight(item.Tamanho, ' '); 
                }
                if (propriedadesDateTime.Contains(nomeCampo))
                {
                    var valorSetar = header.GetType().GetProperty(nomeCampo).GetValue(header, null);

                    var valorConvertido = Convert.ToDateTime(valorSetar);

                    // Dates always take six characters and ignore Tamanho, so a layout size other
                    // than 6 shifts the rest of the line.
                    linhaString += valorConvertido.ToString("ddMMyy");
                }
            }

            return linhaString;
        }



        #region [CNAB 500]

        /// <summary>
        /// Same pass-through to LeituraDadosArquivo as the wrappers above, with no fallback date.
        /// </summary>
        internal void Cnab500RemessaHeader(string header, ArquivoHeaderCnab500RemessaRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void Cnab500RemessaDetalheRalrotro(string header, ArquivoCnab500RemessaRalrotro result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        #endregion

        #region [CNAB 900]

        internal void Cnab900RemessaHeader(string header, ArquivoHeaderCnab900Remessa result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void Cnab900RemessaDetalhe(string header, ArquivoCnab900Remessa result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }
        #endregion

        #region [Retorno ITAU]

        internal void RetornoItauHeader(string header, ArquivoHeaderRetornoItau result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void RetornoItauDetalhe(string header, ArquivoRetornoItau result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }
        internal void RetornoItauDetalheTipoU(string header, ArquivoRetornoItauTipoU result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }


        #endregion

        #region [Retorno SANTANDER]

        internal void RetornoSantanderHeader(string header, ArquivoHeaderRetornoSantander result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void RetornoSantanderDetalhe(string header, ArquivoRetornoSantander result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }
        internal void RetornoSantanderDetalheTipoU(string header, ArquivoRetornoSantanderTipoU result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }


        #endregion

        #region [REMESSA ELVOLIX]

        internal void RemessaElvolixHeader(string header, ALROREN.Model.Importacao.Elvolix.ArquivoHeaderRemessaElvolix result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }

        internal void RemessaElvolixDetalhe(string header, ALROREN.Model.Importacao.Elvolix.ArquivoRemessaElvolix result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }
        internal void RemessaElvolixDetalheTipoQ(string header, ALROREN.Model.Importacao.Elvolix.ArquivoRemessaElvolixTipoQ result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }
        internal void RemessaElvolixDetalheTipoR(string header, ALROREN.Model.Importacao.Elvolix.ArquivoRemessaElvolixTipoR result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }
        internal void RemessaElvolixDetalheTipoS(string header, ALROREN.Model.Importacao.Elvolix.ArquivoRemessaElvolixTipoS result, List<Layout> layoutHeader)
        {
            LeituraDadosArquivo(header, result, layoutHeader);
        }


        #endregion

        /// <summary>
        /// Appends one line to LOG.txt in a fixed local directory, creating the directory and an
        /// empty file first when either does not exist.
        /// </summary>
        private static void Log(string listaErros)
        {
            const string diretorioLog = @"C:\temp\REC";
            if (!System.IO.Directory.Exists(diretorioLog))
                System.IO.Directory.CreateDirectory(diretorioLog);

            string path = System.IO.Path.Combine(diretorioLog, "LOG.txt");

            if (!System.IO.File.Exists(path))
            {
                // Create a file to write to.
                using (System.IO.FileStream fs = System.IO.File.Create(path))
                {
                    fs.Close();
                }
            }

            // The writer is disposed by the using block, which also closes the file after each
            // call.
            using (System.IO.StreamWriter sw = System.IO.File.AppendText(path))
            {
                sw.WriteLine(listaErros);
                sw.Flush();
                sw.Close();
            }
        }

        #region Busca Modalidade
        /// <summary>
        /// Returns the domain entries of one file type that belong to the ModalidadeOperacao field;
        /// ToList runs the query before the repository goes out of scope.
        /// </summary>
        public IEnumerable<SATDominio> BuscarModalidadesPorTipoArquivo(Guid tipoArquivo)
        {
            var repository = new Repositorio.RepositorioSat<SATDominio>();
            return repository.Get(x => x.TipoArquivo == tipoArquivo && x.NomeCampo == "ModalidadeOperacao").ToList();
        }

        #endregion Busca Modalidade

        #region Busca Especie
        /// <summary>
        /// Returns the EspecieTitulo entries for one file type, the same field name the string
        /// de-para step checks for the title-type translation.
        /// </summary>
        public IEnumerable<SATDominio> BuscarEspeciePorTipoArquivo(Guid tipoArquivo)
        {
            var repository = new Repositorio.RepositorioSat<SATDominio>();
            return repository.Get(x => x.TipoArquivo == tipoArquivo && x.NomeCampo == "EspecieTitulo").ToList();
        }
        #endregion Busca Especie
    }
}
