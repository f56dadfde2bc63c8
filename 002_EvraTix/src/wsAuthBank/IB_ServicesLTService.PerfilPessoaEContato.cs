/*
 * Client-side proxy methods that send SOAP requests to a remote service and hand back its replies,
 * for the operations incluirCliente7, listarPerfilPessoa, incluirAlterarPerfilPessoa,
 * listarDadoProfissional, incluirAlterarDadoProfissional, listarContato and incluirAlterarContato.
 * Operations come in up to three forms: a blocking method that calls Invoke and casts the first
 * result; an Async overload without state that forwards with a null userState; and an Async
 * overload with state that lazily builds a SendOrPostCallback, keeps it in a field and passes it
 * to InvokeAsync. When an asynchronous call finishes, the matching On...OperationCompleted handler
 * wraps the base class's InvokeCompletedEventArgs and raises that operation's Completed event if
 * it has subscribers. Serialization, transport and the endpoint all come from the
 * SoapHttpClientProtocol base class.
 */
namespace EvraTix.wsAuthBank {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("incluirCliente7Return")]
        public string incluirCliente7(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, [System.Xml.Serialization.XmlElementAttribute("codEndereco")] string[] codEndereco, [System.Xml.Serialization.XmlElementAttribute("tipoEndereco")] string[] tipoEndereco, [System.Xml.Serialization.XmlElementAttribute("endereco")] string[] endereco, [System.Xml.Serialization.XmlElementAttribute("numero")] string[] numero, [System.Xml.Serialization.XmlElementAttribute("complemento")] string[] complemento, [System.Xml.Serialization.XmlElementAttribute("bairro")] string[] bairro, [System.Xml.Serialization.XmlElementAttribute("cidade")] string[] cidade, [System.Xml.Serialization.XmlElementAttribute("uf")] string[] uf, [System.Xml.Serialization.XmlElementAttribute("cep")] string[] cep, [System.Xml.Serialization.XmlElementAttribute("ddi")] string[] ddi, [System.Xml.Serialization.XmlElementAttribute("ddd")] string[] ddd, [System.Xml.Serialization.XmlElementAttribute("telefone")] string[] telefone, [System.Xml.Serialization.XmlElementAttribute("ddiCelular")] string[] ddiCelular, [System.Xml.Serialization.XmlElementAttribute("dddCelular")] string[] dddCelular, [System.Xml.Serialization.XmlElementAttribute("celular")] string[] celular, [System.Xml.Serialization.XmlElementAttribute("ramal")] string[] ramal, [System.Xml.Serialization.XmlElementAttribute("fax")] string[] fax, [System.Xml.Serialization.XmlElementAttribute("caixaPostal")] string[] caixaPostal, [System.Xml.Serialization.XmlElementAttribute("cepCaixaPostal")] string[] cepCaixaPostal, [System.Xml.Serialization.XmlElementAttribute("telex")] string[] telex, [System.Xml.Serialization.XmlElementAttribute("correspondenciaParam")] string[] correspondenciaParam, [System.Xml.Serialization.XmlElementAttribute("indInformeRenParam")] string[] indInformeRenParam, [System.Xml.Serialization.XmlElementAttribute("codPais")] string[] codPais, [System.Xml.Serialization.XmlElementAttribute("codMunicipioEndereco")] string[] codMunicipioEndereco, [System.Xml.Serialization.XmlElementAttribute("codIdentifica")] string[] codIdentifica, [System.Xml.Serialization.XmlElementAttribute("nroIdentifica")] string[] nroIdentifica, [System.Xml.Serialization.XmlElementAttribute("emissorIdentifica")] string[] emissorIdentifica, [System.Xml.Serialization.XmlElementAttribute("dataEmissaoIdentifica")] string[] dataEmissaoIdentifica, [System.Xml.Serialization.XmlElementAttribute("dataVencimentoIdentifica")] string[] dataVencimentoIdentifica, string rendaTotal, string numDependentes, string escolaridade, string enderecoEletronico, string indPermiteEmail, string etnia, string codFatca, string indPermiteFatca, string observacoesFatca, string situacaoReceita, string codControleReceita, string digitoReceita, string dataSituacaoReceita, string codNaturezaEmpresa, string codCapitalSocial, string dataBalancete, string dataFaturamentoDe, string dataFaturamentoAte, string indPermitePCAM, string domiciliadoExterior, string codPaisDomiciliadoExterior, string mesClienteDesde, string anoClienteDesde, string obsClienteDesde, string codClassifGerencial, string codClassifAdministrativa, string dataEntradaEstrangeiro, string codCrs, string alterarGerenteDaConta, string investidorQualificado, string estadoOuProvinciaEstrangeiro, string cidadeOuVilaEstrangeiro, string formaConstituicao, string ativoTotal, string subClasseC, string param10) {
            // Invoke looks this method up on the proxy type by the name string to read its SOAP
            // attributes, then serializes the array as child elements of a wrapper element named
            // after the operation, posts it, and blocks until the reply is parsed. The array must
            // follow the signature's parameter order exactly, because values are matched to
            // parameters by position. A value placed out of order would go out under another
            // element name with no compile-time error. A SOAP fault surfaces here as a
            // SoapException and a transport failure as a WebException.
            object[] results = this.Invoke("incluirCliente7", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codClienteParam,
                        indCodClienteManual,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        indCgcCpf,
                        status,
                        email,
                        nacionalidade,
                        dataAtualizacaoParam,
                        origemCadastro,
                        codPessoa,
                        indTipIdentCli,
                        dataCadastroParam,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        dataVencimentoParam,
                        paraisoFiscal,
                        dataNascimentoParam,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomebank,
                        dataRenovacaoParam,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumentoParam,
                        ufOrgaoExpedidor,
                        codProfissao,
                        pai,
                        mae,
                        estCivil,
                        regCasamento,
                        conjuge,
                        cpfConjuge,
                        sequenciaConjuge,
                        sexo,
                        indFuncionario,
                        codFuncao,
                        codNatureza,
                        codCategoriaPes,
                        codSetor,
                        numRegistro,
                        indCapitalAberto,
                        controleAcionario,
                        capitalSocial,
                        capitalAberto,
                        indImportacao,
                        perImportacao,
                        indExportacao,
                        perExportacao,
                        numEmpregados,
                        infoFaturamento,
                        regimeTributacao,
                        codBanco,
                        codControle,
                        porte,
                        tipoInstituicao,
                        codIspb,
                        codSelic,
                        codCetip,
                        dataBalancoParam,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codGlobal,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        numero,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        ddi,
                        ddd,
                        telefone,
                        ddiCelular,
                        dddCelular,
                        celular,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondenciaParam,
                        indInformeRenParam,
                        codPais,
                        codMunicipioEndereco,
                        codIdentifica,
                        nroIdentifica,
                        emissorIdentifica,
                        dataEmissaoIdentifica,
                        dataVencimentoIdentifica,
                        rendaTotal,
                        numDependentes,
                        escolaridade,
                        enderecoEletronico,
                        indPermiteEmail,
                        etnia,
                        codFatca,
                        indPermiteFatca,
                        observacoesFatca,
                        situacaoReceita,
                        codControleReceita,
                        digitoReceita,
                        dataSituacaoReceita,
                        codNaturezaEmpresa,
                        codCapitalSocial,
                        dataBalancete,
                        dataFaturamentoDe,
                        dataFaturamentoAte,
                        indPermitePCAM,
                        domiciliadoExterior,
                        codPaisDomiciliadoExterior,
                        mesClienteDesde,
                        anoClienteDesde,
                        obsClienteDesde,
                        codClassifGerencial,
                        codClassifAdministrativa,
                        dataEntradaEstrangeiro,
                        codCrs,
                        alterarGerenteDaConta,
                        investidorQualificado,
                        estadoOuProvinciaEstrangeiro,
                        cidadeOuVilaEstrangeiro,
                        formaConstituicao,
                        ativoTotal,
                        subClasseC,
                        param10});
            // results holds the values read from the response, and index 0 is the element named
            // incluirCliente7Return by the return attribute above. If the reply lacks that
            // element, the slot stays null and the cast passes the null through instead of
            // throwing, so callers should be ready for a null string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void incluirCliente7Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica, string[] emissorIdentifica, string[] dataEmissaoIdentifica, string[] dataVencimentoIdentifica, string rendaTotal, string numDependentes, string escolaridade, string enderecoEletronico, string indPermiteEmail, string etnia, string codFatca, string indPermiteFatca, string observacoesFatca, string situacaoReceita, string codControleReceita, string digitoReceita, string dataSituacaoReceita, string codNaturezaEmpresa, string codCapitalSocial, string dataBalancete, string dataFaturamentoDe, string dataFaturamentoAte, string indPermitePCAM, string domiciliadoExterior, string codPaisDomiciliadoExterior, string mesClienteDesde, string anoClienteDesde, string obsClienteDesde, string codClassifGerencial, string codClassifAdministrativa, string dataEntradaEstrangeiro, string codCrs, string alterarGerenteDaConta, string investidorQualificado, string estadoOuProvinciaEstrangeiro, string cidadeOuVilaEstrangeiro, string formaConstituicao, string ativoTotal, string subClasseC, string param10) {
            // Forwards every argument unchanged and in the same order, adding null as userState.
            // The completion event will then carry a null UserState, so a handler cannot tell this
            // call apart from other null-state calls by that value alone.
            this.incluirCliente7Async(operacao, cgcCpf, sequencia, codClienteParam, indCodClienteManual, nomeCompleto, nome, nomeFantasia, tipoPessoa, indCgcCpf, status, email, nacionalidade, dataAtualizacaoParam, origemCadastro, codPessoa, indTipIdentCli, dataCadastroParam, indPermiteBc, ufMunicipio, codMunicipio, dataVencimentoParam, paraisoFiscal, dataNascimentoParam, ganho, codCategoriaCli, tipoTributacao, codAtividade, codGerente, indFactoring, indTributaCpmf, clienteHomebank, dataRenovacaoParam, indIsentoIof, codColigada, codAgencia, codCCusto, codPaisOrigem, numDocumento, tipoDocumento, orgaoExpedidor, dataDocumentoParam, ufOrgaoExpedidor, codProfissao, pai, mae, estCivil, regCasamento, conjuge, cpfConjuge, sequenciaConjuge, sexo, indFuncionario, codFuncao, codNatureza, codCategoriaPes, codSetor, numRegistro, indCapitalAberto, controleAcionario, capitalSocial, capitalAberto, indImportacao, perImportacao, indExportacao, perExportacao, numEmpregados, infoFaturamento, regimeTributacao, codBanco, codControle, porte, tipoInstituicao, codIspb, codSelic, codCetip, dataBalancoParam, patrimonioLiquido, indInvestInstit, codFirma, codGlobal, codEndereco, tipoEndereco, endereco, numero, complemento, bairro, cidade, uf, cep, ddi, ddd, telefone, ddiCelular, dddCelular, celular, ramal, fax, caixaPostal, cepCaixaPostal, telex, correspondenciaParam, indInformeRenParam, codPais, codMunicipioEndereco, codIdentifica, nroIdentifica, emissorIdentifica, dataEmissaoIdentifica, dataVencimentoIdentifica, rendaTotal, numDependentes, escolaridade, enderecoEletronico, indPermiteEmail, etnia, codFatca, indPermiteFatca, observacoesFatca, situacaoReceita, codControleReceita, digitoReceita, dataSituacaoReceita, codNaturezaEmpresa, codCapitalSocial, dataBalancete, dataFaturamentoDe, dataFaturamentoAte, indPermitePCAM, domiciliadoExterior, codPaisDomiciliadoExterior, mesClienteDesde, anoClienteDesde, obsClienteDesde, codClassifGerencial, codClassifAdministrativa, dataEntradaEstrangeiro, codCrs, alterarGerenteDaConta, investidorQualificado, estadoOuProvinciaEstrangeiro, cidadeOuVilaEstrangeiro, formaConstituicao, ativoTotal, subClasseC, param10, null);
        }
        
        /// <remarks/>
        public void incluirCliente7Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica, string[] emissorIdentifica, string[] dataEmissaoIdentifica, string[] dataVencimentoIdentifica, string rendaTotal, string numDependentes, string escolaridade, string enderecoEletronico, string indPermiteEmail, string etnia, string codFatca, string indPermiteFatca, string observacoesFatca, string situacaoReceita, string codControleReceita, string digitoReceita, string dataSituacaoReceita, string codNaturezaEmpresa, string codCapitalSocial, string dataBalancete, string dataFaturamentoDe, string dataFaturamentoAte, string indPermitePCAM, string domiciliadoExterior, string codPaisDomiciliadoExterior, string mesClienteDesde, string anoClienteDesde, string obsClienteDesde, string codClassifGerencial, string codClassifAdministrativa, string dataEntradaEstrangeiro, string codCrs, string alterarGerenteDaConta, string investidorQualificado, string estadoOuProvinciaEstrangeiro, string cidadeOuVilaEstrangeiro, string formaConstituicao, string ativoTotal, string subClasseC, string param10, object userState) {
            // The callback delegate is built only on the first asynchronous call and reused for
            // every later one on this instance, since it always targets the same handler. This
            // field is what InvokeAsync receives below.
            if ((this.incluirCliente7OperationCompleted == null)) {
                // SendOrPostCallback is the delegate shape the base class posts through the
                // synchronization context captured when InvokeAsync starts. As a result,
                // OnincluirCliente7OperationCompleted and the event it raises run on that context,
                // such as a UI thread, rather than on a network thread.
                this.incluirCliente7OperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirCliente7OperationCompleted);
            }
            // InvokeAsync serializes the same argument array as the blocking method, so the same
            // positional ordering rule applies, and then returns at once. The reply arrives later
            // through incluirCliente7OperationCompleted. A non-null userState must differ from
            // that of every other call still pending on this instance, because the base class
            // tracks pending calls by it and CancelAsync takes the same object to abort one.
            this.InvokeAsync("incluirCliente7", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codClienteParam,
                        indCodClienteManual,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        indCgcCpf,
                        status,
                        email,
                        nacionalidade,
                        dataAtualizacaoParam,
                        origemCadastro,
                        codPessoa,
                        indTipIdentCli,
                        dataCadastroParam,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        dataVencimentoParam,
                        paraisoFiscal,
                        dataNascimentoParam,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomebank,
                        dataRenovacaoParam,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumentoParam,
                        ufOrgaoExpedidor,
                        codProfissao,
                        pai,
                        mae,
                        estCivil,
                        regCasamento,
                        conjuge,
                        cpfConjuge,
                        sequenciaConjuge,
                        sexo,
                        indFuncionario,
                        codFuncao,
                        codNatureza,
                        codCategoriaPes,
                        codSetor,
                        numRegistro,
                        indCapitalAberto,
                        controleAcionario,
                        capitalSocial,
                        capitalAberto,
                        indImportacao,
                        perImportacao,
                        indExportacao,
                        perExportacao,
                        numEmpregados,
                        infoFaturamento,
                        regimeTributacao,
                        codBanco,
                        codControle,
                        porte,
                        tipoInstituicao,
                        codIspb,
                        codSelic,
                        codCetip,
                        dataBalancoParam,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codGlobal,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        numero,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        ddi,
                        ddd,
                        telefone,
                        ddiCelular,
                        dddCelular,
                        celular,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondenciaParam,
                        indInformeRenParam,
                        codPais,
                        codMunicipioEndereco,
                        codIdentifica,
                        nroIdentifica,
                        emissorIdentifica,
                        dataEmissaoIdentifica,
                        dataVencimentoIdentifica,
                        rendaTotal,
                        numDependentes,
                        escolaridade,
                        enderecoEletronico,
                        indPermiteEmail,
                        etnia,
                        codFatca,
                        indPermiteFatca,
                        observacoesFatca,
                        situacaoReceita,
                        codControleReceita,
                        digitoReceita,
                        dataSituacaoReceita,
                        codNaturezaEmpresa,
                        codCapitalSocial,
                        dataBalancete,
                        dataFaturamentoDe,
                        dataFaturamentoAte,
                        indPermitePCAM,
                        domiciliadoExterior,
                        codPaisDomiciliadoExterior,
                        mesClienteDesde,
                        anoClienteDesde,
                        obsClienteDesde,
                        codClassifGerencial,
                        codClassifAdministrativa,
                        dataEntradaEstrangeiro,
                        codCrs,
                        alterarGerenteDaConta,
                        investidorQualificado,
                        estadoOuProvinciaEstrangeiro,
                        cidadeOuVilaEstrangeiro,
                        formaConstituicao,
                        ativoTotal,
                        subClasseC,
                        param10}, this.incluirCliente7OperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the InvokeCompletedEventArgs the base class builds once the asynchronous call
        /// ends, whether it succeeded, failed or was cancelled. Failures are not thrown here; they
        /// arrive in the Error property.
        /// </summary>
        private void OnincluirCliente7OperationCompleted(object arg) {
            // The event is read only at completion time, so a handler added after InvokeAsync but
            // before the reply still receives it. With no subscriber at all, the reply and any
            // error are dropped.
            if ((this.incluirCliente7Completed != null)) {
                // The cast matches the argument type the base class passes to the callback it was
                // given in InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // args, which is how handlers reach the returned string. The proxy itself is the
                // sender, so one handler can serve several proxy instances and tell them apart.
                this.incluirCliente7Completed(this, new incluirCliente7CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarPerfilPessoaReturn")]
        public TOListaPerfilPessoa listarPerfilPessoa(string cgcCpf, string sequencia, string codTipoPerfil) {
            // The three strings are sent in signature order: cgcCpf, sequencia, codTipoPerfil. The
            // response element named listarPerfilPessoaReturn is deserialized into a
            // TOListaPerfilPessoa, whose XML mapping comes from that type's own serialization
            // attributes.
            object[] results = this.Invoke("listarPerfilPessoa", new object[] {
                        cgcCpf,
                        sequencia,
                        codTipoPerfil});
            // A method with a single return value and no out parameters yields its value at index
            // 0. If the reply omits the return element, the cast yields null rather than an empty
            // list object, so callers must check before reading members.
            return ((TOListaPerfilPessoa)(results[0]));
        }
        
        /// <remarks/>
        public void listarPerfilPessoaAsync(string cgcCpf, string sequencia, string codTipoPerfil) {
            // Supplies null as the user state and delegates to the four-argument overload, so
            // calls made through this form share the null-state limits of the other forwarding
            // overloads.
            this.listarPerfilPessoaAsync(cgcCpf, sequencia, codTipoPerfil, null);
        }
        
        /// <remarks/>
        public void listarPerfilPessoaAsync(string cgcCpf, string sequencia, string codTipoPerfil, object userState) {
            // The delegate is created lazily and cached, so repeated listarPerfilPessoaAsync calls
            // reuse one SendOrPostCallback instead of allocating a new one per request.
            if ((this.listarPerfilPessoaOperationCompleted == null)) {
                // Binds the cached callback to OnlistarPerfilPessoaOperationCompleted, the handler
                // that turns the raw completion args into the listarPerfilPessoaCompleted event.
                this.listarPerfilPessoaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarPerfilPessoaOperationCompleted);
            }
            // Starts the request without blocking, using the same positional argument array as the
            // synchronous listarPerfilPessoa. userState is handed back unchanged in the completion
            // args, which lets a caller match overlapping requests to their replies.
            this.InvokeAsync("listarPerfilPessoa", new object[] {
                        cgcCpf,
                        sequencia,
                        codTipoPerfil}, this.listarPerfilPessoaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured synchronization context after the listarPerfilPessoa call
        /// completes, with the base class's completion data in arg.
        /// </summary>
        private void OnlistarPerfilPessoaOperationCompleted(object arg) {
            // Without subscribers nothing happens, so any TOListaPerfilPessoa reply or error from
            // this call is lost.
            if ((this.listarPerfilPessoaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed whole because the typed args read the list from it. When Error
                // is set or Cancelled is true, handlers should check those properties before
                // trying to use a result.
                this.listarPerfilPessoaCompleted(this, new listarPerfilPessoaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarPerfilPessoa(string operacao, string cgcCpf, string sequencia, string codTipoPerfil, string indPerfil) {
            // The result of Invoke is ignored, and the method has no return attribute, because the
            // operation's reply carries no value. Success is known only from the absence of an
            // exception; the values are sent in the order operacao, cgcCpf, sequencia,
            // codTipoPerfil, indPerfil.
            this.Invoke("incluirAlterarPerfilPessoa", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codTipoPerfil,
                        indPerfil});
        }
        
        /// <remarks/>
        public void incluirAlterarPerfilPessoaAsync(string operacao, string cgcCpf, string sequencia, string codTipoPerfil, string indPerfil) {
            // Forwards the five values unchanged, adding a null user state, to the overload that
            // starts the asynchronous request.
            this.incluirAlterarPerfilPessoaAsync(operacao, cgcCpf, sequencia, codTipoPerfil, indPerfil, null);
        }
        
        /// <remarks/>
        public void incluirAlterarPerfilPessoaAsync(string operacao, string cgcCpf, string sequencia, string codTipoPerfil, string indPerfil, object userState) {
            // Creates the completion delegate once per proxy instance and reuses it for all later
            // incluirAlterarPerfilPessoa calls.
            if ((this.incluirAlterarPerfilPessoaOperationCompleted == null)) {
                // Points the delegate at OnincluirAlterarPerfilPessoaOperationCompleted, which
                // raises incluirAlterarPerfilPessoaCompleted.
                this.incluirAlterarPerfilPessoaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarPerfilPessoaOperationCompleted);
            }
            // Sends the same five values in the same order as the blocking form and returns
            // immediately. A non-null userState has to be unique among calls still pending on this
            // instance.
            this.InvokeAsync("incluirAlterarPerfilPessoa", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codTipoPerfil,
                        indPerfil}, this.incluirAlterarPerfilPessoaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for incluirAlterarPerfilPessoa. It receives the base class's
        /// completion data after the reply, a fault or a cancellation.
        /// </summary>
        private void OnincluirAlterarPerfilPessoaOperationCompleted(object arg) {
            // The event field is null when nothing has subscribed, and in that case the outcome,
            // including any error, goes unreported.
            if ((this.incluirAlterarPerfilPessoaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Plain AsyncCompletedEventArgs is enough here because the operation returns no
                // value. Only Error, Cancelled and UserState are passed on, and Results is not
                // used.
                this.incluirAlterarPerfilPessoaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarDadoProfissionalReturn")]
        public TOListaDadoProfissional listarDadoProfissional(string cgcCpf, string sequencia) {
            // The two strings, cgcCpf and sequencia, are sent in signature order. The element
            // named listarDadoProfissionalReturn in the reply becomes a TOListaDadoProfissional.
            object[] results = this.Invoke("listarDadoProfissional", new object[] {
                        cgcCpf,
                        sequencia});
            // As with the other list operations, a reply without the return element leaves index 0
            // null, and the cast returns that null to the caller.
            return ((TOListaDadoProfissional)(results[0]));
        }
        
        /// <remarks/>
        public void listarDadoProfissionalAsync(string cgcCpf, string sequencia) {
            // Adds a null user state and delegates to the three-argument overload.
            this.listarDadoProfissionalAsync(cgcCpf, sequencia, null);
        }
        
        /// <remarks/>
        public void listarDadoProfissionalAsync(string cgcCpf, string sequencia, object userState) {
            // The callback is built on first use only. After that, the same delegate instance
            // serves every listarDadoProfissional asynchronous call on this proxy.
            if ((this.listarDadoProfissionalOperationCompleted == null)) {
                // The delegate wraps OnlistarDadoProfissionalOperationCompleted so completion is
                // marshalled through the captured synchronization context.
                this.listarDadoProfissionalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarDadoProfissionalOperationCompleted);
            }
            // Queues the request and returns at once. The reply is delivered later to
            // listarDadoProfissionalOperationCompleted, carrying userState back unchanged.
            this.InvokeAsync("listarDadoProfissional", new object[] {
                        cgcCpf,
                        sequencia}, this.listarDadoProfissionalOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handles completion of listarDadoProfissional for both success and failure. Exceptions
        /// from the call are carried in the args rather than thrown.
        /// </summary>
        private void OnlistarDadoProfissionalOperationCompleted(object arg) {
            // Skips all work when nothing is subscribed, which discards the result.
            if ((this.listarDadoProfissionalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the four completion values into listarDadoProfissionalCompletedEventArgs
                // so handlers can read the returned list together with Error and Cancelled.
                this.listarDadoProfissionalCompleted(this, new listarDadoProfissionalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarDadoProfissional(string operacao, string cpf, string sequencia, string codDado, string cargo, string nomeEmpresa, string cnpj, string dataEntrada, string dataSaida, string dataBaseSalario, string salario) {
            // Note that this operation's second parameter is named cpf, not cgcCpf as in the
            // others. The element names follow the C# parameter names, so renaming a parameter
            // here changes the XML sent. The eleven values go out in signature order, from
            // operacao to salario, and the reply carries no value.
            this.Invoke("incluirAlterarDadoProfissional", new object[] {
                        operacao,
                        cpf,
                        sequencia,
                        codDado,
                        cargo,
                        nomeEmpresa,
                        cnpj,
                        dataEntrada,
                        dataSaida,
                        dataBaseSalario,
                        salario});
        }
        
        /// <remarks/>
        public void incluirAlterarDadoProfissionalAsync(string operacao, string cpf, string sequencia, string codDado, string cargo, string nomeEmpresa, string cnpj, string dataEntrada, string dataSaida, string dataBaseSalario, string salario) {
            // Passes the eleven values through unchanged with a null user state.
            this.incluirAlterarDadoProfissionalAsync(operacao, cpf, sequencia, codDado, cargo, nomeEmpresa, cnpj, dataEntrada, dataSaida, dataBaseSalario, salario, null);
        }
        
        /// <remarks/>
        public void incluirAlterarDadoProfissionalAsync(string operacao, string cpf, string sequencia, string codDado, string cargo, string nomeEmpresa, string cnpj, string dataEntrada, string dataSaida, string dataBaseSalario, string salario, object userState) {
            // Lazy one-time creation of the completion delegate for
            // incluirAlterarDadoProfissional, reused by later calls on this instance.
            if ((this.incluirAlterarDadoProfissionalOperationCompleted == null)) {
                // Binds the delegate to OnincluirAlterarDadoProfissionalOperationCompleted.
                this.incluirAlterarDadoProfissionalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarDadoProfissionalOperationCompleted);
            }
            // The argument array must mirror the blocking method's order, since both use the same
            // SOAP mapping of this operation. A non-null userState must not match that of another
            // pending call on this proxy.
            this.InvokeAsync("incluirAlterarDadoProfissional", new object[] {
                        operacao,
                        cpf,
                        sequencia,
                        codDado,
                        cargo,
                        nomeEmpresa,
                        cnpj,
                        dataEntrada,
                        dataSaida,
                        dataBaseSalario,
                        salario}, this.incluirAlterarDadoProfissionalOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion data for incluirAlterarDadoProfissional once the base class
        /// finishes the call.
        /// </summary>
        private void OnincluirAlterarDadoProfissionalOperationCompleted(object arg) {
            // When no handler is attached, the completion, including any fault, is ignored.
            if ((this.incluirAlterarDadoProfissionalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Uses AsyncCompletedEventArgs because there is no return value to expose.
                // Handlers learn success only from Error being null and Cancelled being false.
                this.incluirAlterarDadoProfissionalCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarContatoReturn")]
        public TOListaContato listarContato(string cgcCpf, string sequencia) {
            // Sends cgcCpf and sequencia in signature order. The element named listarContatoReturn
            // in the response is deserialized into a TOListaContato.
            object[] results = this.Invoke("listarContato", new object[] {
                        cgcCpf,
                        sequencia});
            // Index 0 holds the deserialized list. If the response lacks the return element, null
            // comes back instead of an empty list.
            return ((TOListaContato)(results[0]));
        }
        
        /// <remarks/>
        public void listarContatoAsync(string cgcCpf, string sequencia) {
            // Forwards both values with a null user state to the overload that starts the
            // asynchronous request.
            this.listarContatoAsync(cgcCpf, sequencia, null);
        }
        
        /// <remarks/>
        public void listarContatoAsync(string cgcCpf, string sequencia, object userState) {
            // Creates the listarContato completion delegate only once per proxy instance.
            if ((this.listarContatoOperationCompleted == null)) {
                // The delegate targets OnlistarContatoOperationCompleted, so the
                // listarContatoCompleted event is raised on the synchronization context captured
                // at call time.
                this.listarContatoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarContatoOperationCompleted);
            }
            // Starts the request and returns without waiting. userState is echoed back in the
            // completion args to identify this call among overlapping ones.
            this.InvokeAsync("listarContato", new object[] {
                        cgcCpf,
                        sequencia}, this.listarContatoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for listarContato, called for a successful reply, a failure or a
        /// cancellation alike.
        /// </summary>
        private void OnlistarContatoOperationCompleted(object arg) {
            // No subscriber means no notification, and the returned list or error is dropped.
            if ((this.listarContatoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion values in listarContatoCompletedEventArgs so handlers can
                // reach the TOListaContato together with Error, Cancelled and UserState.
                this.listarContatoCompleted(this, new listarContatoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarContato(string operacao, string cgcCpf, string sequencia, string codContato, string nome, string telefone, string ramalTelefone, string fax, string ramalFax, string email, string departamento, string funcao, string observacao, string tipoContato, string cpfContato, string rgContato) {
            // Sixteen values are sent in signature order, from operacao through rgContato. The
            // parameter names become the XML element names of the request, so renaming or
            // reordering parameters changes the message. The reply carries no value, so the result
            // of Invoke is not kept.
            this.Invoke("incluirAlterarContato", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codContato,
                        nome,
                        telefone,
                        ramalTelefone,
                        fax,
                        ramalFax,
                        email,
                        departamento,
                        funcao,
                        observacao,
                        tipoContato,
                        cpfContato,
                        rgContato});
        }
        
        /// <remarks/>
        public void incluirAlterarContatoAsync(string operacao, string cgcCpf, string sequencia, string codContato, string nome, string telefone, string ramalTelefone, string fax, string ramalFax, string email, string departamento, string funcao, string observacao, string tipoContato, string cpfContato, string rgContato) {
            // Passes null as the user state to the overload that accepts one, keeping the same
            // argument order as the blocking incluirAlterarContato.
            this.incluirAlterarContatoAsync(operacao, cgcCpf, sequencia, codContato, nome, telefone, ramalTelefone, fax, ramalFax, email, departamento, funcao, observacao, tipoContato, cpfContato, rgContato, null);
        }
    }
}
