/*
 * Maps a processed NF-e XML document onto classes for XmlSerializer: nfeProc holds NFe and
 * protNFe, NFe holds infNFe, and the identification, issuer, recipient, product and ICMS groups
 * each have their own class. The XmlElement names, not the property names, decide which element
 * fills which property, so NumeroNotaFiscal is read from nNF and DataEmissaoTitulo from dhEmi.
 * Elements missing from a document leave value-type properties at their defaults. Numbers and
 * dates are read with XmlConvert, which does not use the current culture.
 */
using System;
using System.Xml.Serialization;

namespace ALROREN.Model.ConversaoNf
{
    /// <summary>
    /// The root name NFe applies only when an NFe is serialized on its own; inside nfeProc, the
    /// XmlElement on NfProcessada.NFe names it.
    /// </summary>
    [XmlRootAttribute(ElementName = "NFe")]
    public class NFe
    {
        [XmlElement(ElementName = "infNFe")]
        public InfNFe InfNFe { get; set; }
    }

    /// <summary>
    /// Use this type, not NFe, to read a document whose root is nfeProc; XmlSerializer throws
    /// InvalidOperationException when the root element name does not match.
    /// </summary>
    [XmlRootAttribute(ElementName = "nfeProc")]
    public class NfProcessada
    {
        [XmlElement(ElementName = "NFe")]
        public NFe NFe { get; set; }
        [XmlElement(ElementName = "protNFe")]
        public ProtNFe ProtNFe { get; set; }
    }

    [XmlRoot(ElementName = "ide")]
    public class Ide
    {
        [XmlElement(ElementName = "cUF")]
        public string CUF { get; set; }
        [XmlElement(ElementName = "cNF")]
        public string CNF { get; set; }
        [XmlElement(ElementName = "natOp")]
        public string NatOp { get; set; }
        [XmlElement(ElementName = "mod")]
        public string Mod { get; set; }
        [XmlElement(ElementName = "serie")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "nNF")]
        public string NumeroNotaFiscal { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so a document without dhEmi or dhSaiEnt deserializes with
        /// DateTime.MinValue here instead of failing, while a present but malformed value makes
        /// deserialization throw.
        /// </summary>
        [XmlElement(ElementName = "dhEmi")]
        public DateTime DataEmissaoTitulo { get; set; }
        [XmlElement(ElementName = "dhSaiEnt")]
        public DateTime DhSaiEnt { get; set; }
        [XmlElement(ElementName = "tpNF")]
        public string TpNF { get; set; }
        [XmlElement(ElementName = "idDest")]
        public string IdDest { get; set; }
        [XmlElement(ElementName = "cMunFG")]
        public string CMunFG { get; set; }
        [XmlElement(ElementName = "tpImp")]
        public string TpImp { get; set; }
        [XmlElement(ElementName = "tpEmis")]
        public string TpEmis { get; set; }
        [XmlElement(ElementName = "cDV")]
        public string CDV { get; set; }
        [XmlElement(ElementName = "tpAmb")]
        public string TpAmb { get; set; }
        [XmlElement(ElementName = "finNFe")]
        public string FinNFe { get; set; }
        [XmlElement(ElementName = "indFinal")]
        public string IndFinal { get; set; }
        [XmlElement(ElementName = "indPres")]
        public string IndPres { get; set; }
        [XmlElement(ElementName = "procEmi")]
        public string ProcEmi { get; set; }
        [XmlElement(ElementName = "verProc")]
        public string VerProc { get; set; }
    }

    /// <summary>
    /// CEP, number and phone stay strings, so leading zeros and any formatting come through as
    /// written.
    /// </summary>
    [XmlRoot(ElementName = "enderEmit")]
    public class EnderEmit
    {
        [XmlElement(ElementName = "xLgr")]
        public string XLgr { get; set; }
        [XmlElement(ElementName = "nro")]
        public string Nro { get; set; }
        [XmlElement(ElementName = "xBairro")]
        public string XBairro { get; set; }
        [XmlElement(ElementName = "cMun")]
        public string CMun { get; set; }
        [XmlElement(ElementName = "xMun")]
        public string XMun { get; set; }
        [XmlElement(ElementName = "UF")]
        public string UF { get; set; }
        [XmlElement(ElementName = "CEP")]
        public string CEP { get; set; }
        [XmlElement(ElementName = "cPais")]
        public string CPais { get; set; }
        [XmlElement(ElementName = "xPais")]
        public string XPais { get; set; }
        [XmlElement(ElementName = "fone")]
        public string Fone { get; set; }
    }

    [XmlRoot(ElementName = "emit")]
    public class Emit
    {
        /// <summary>
        /// The NF-e layout gives the issuer a CNPJ or a CPF, so one of these two is normally null
        /// and code choosing a document number has to test both.
        /// </summary>
        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }
        [XmlElement(ElementName = "xNome")]
        public string XNome { get; set; }
        [XmlElement(ElementName = "xFant")]
        public string XFant { get; set; }
        [XmlElement(ElementName = "enderEmit")]
        public EnderEmit EnderEmit { get; set; }
        [XmlElement(ElementName = "IE")]
        public string IE { get; set; }
        [XmlElement(ElementName = "CRT")]
        public string CRT { get; set; }

        /// <summary>
        /// TipoPessoa has no XmlElement attribute, so XmlSerializer binds it to an element named
        /// TipoPessoa; an NF-e document has none, so after deserializing it stays null until code
        /// assigns it.
        /// </summary>
        public int? TipoPessoa { get; set; }
    }

    [XmlRoot(ElementName = "enderDest")]
    public class EnderDest
    {
        [XmlElement(ElementName = "xLgr")]
        public string XLgr { get; set; }
        [XmlElement(ElementName = "nro")]
        public string Nro { get; set; }
        [XmlElement(ElementName = "xBairro")]
        public string XBairro { get; set; }
        [XmlElement(ElementName = "cMun")]
        public string CMun { get; set; }
        [XmlElement(ElementName = "xMun")]
        public string XMun { get; set; }
        [XmlElement(ElementName = "UF")]
        public string UF { get; set; }
        [XmlElement(ElementName = "CEP")]
        public string CEP { get; set; }
        [XmlElement(ElementName = "cPais")]
        public string CPais { get; set; }
        [XmlElement(ElementName = "xPais")]
        public string XPais { get; set; }
    }

    [XmlRoot(ElementName = "dest")]
    public class Destinatario
    {
        /// <summary>
        /// As with the issuer, normally only one of CPF and CNPJ is filled.
        /// </summary>
        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }
        [XmlElement(ElementName = "xNome")]
        public string XNome { get; set; }
        [XmlElement(ElementName = "enderDest")]
        public EnderDest EnderDest { get; set; }
        [XmlElement(ElementName = "indIEDest")]
        public string IndIEDest { get; set; }
        [XmlElement(ElementName = "IE")]
        public string IE { get; set; }
    }

    /// <summary>
    /// Numeric elements here are doubles: an empty element such as an empty qCom throws during
    /// deserialization, while a missing one leaves 0.
    /// </summary>
    [XmlRoot(ElementName = "prod")]
    public class Prod
    {
        [XmlElement(ElementName = "cProd")]
        public string CProd { get; set; }
        [XmlElement(ElementName = "cEAN")]
        public string CEAN { get; set; }
        [XmlElement(ElementName = "xProd")]
        public string XProd { get; set; }
        [XmlElement(ElementName = "NCM")]
        public string NCM { get; set; }
        [XmlElement(ElementName = "CFOP")]
        public string CFOP { get; set; }
        [XmlElement(ElementName = "uCom")]
        public string UCom { get; set; }
        /// <summary>
        /// Quantity and price text uses a period decimal and is parsed independent of culture, so
        /// "10.5000" reads as 10.5.
        /// </summary>
        [XmlElement(ElementName = "qCom")]
        public double QCom { get; set; }
        [XmlElement(ElementName = "vUnCom")]
        public double VUnCom { get; set; }
        [XmlElement(ElementName = "vProd")]
        public double VProd { get; set; }
        [XmlElement(ElementName = "cEANTrib")]
        public string CEANTrib { get; set; }
        [XmlElement(ElementName = "uTrib")]
        public string UTrib { get; set; }
        [XmlElement(ElementName = "qTrib")]
        public double QTrib { get; set; }
        [XmlElement(ElementName = "vUnTrib")]
        public double VUnTrib { get; set; }
        [XmlElement(ElementName = "indTot")]
        public string IndTot { get; set; }
    }

    [XmlRoot(ElementName = "ICMS00")]
    public class ICMS00
    {
        /// <summary>
        /// Orig, CST and ModBC are decimal, so a code such as "00" reads back as 0 and loses its
        /// leading zero if written out again.
        /// </summary>
        [XmlElement(ElementName = "orig")]
        public decimal Orig { get; set; }
        [XmlElement(ElementName = "CST")]
        public decimal CST { get; set; }
        [XmlElement(ElementName = "modBC")]
        public decimal ModBC { get; set; }
        /// <summary>
        /// Base, rate and tax amount are separate doubles; nothing here checks that vICMS matches
        /// vBC and pICMS.
        /// </summary>
        [XmlElement(ElementName = "vBC")]
        public double VBC { get; set; }
        [XmlElement(ElementName = "pICMS")]
        public double PICMS { get; set; }
        [XmlElement(ElementName = "vICMS")]
        public double VICMS { get; set; }
    }
}
