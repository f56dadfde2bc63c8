/*
 * Describes the applications block of the report as a tree of string properties that XmlSerializer
 * writes out. AplicacoesInformeCvm489 is the parent: it holds flat values plus five nested section
 * objects, and each property becomes a child element named by its XmlElement attribute. Every
 * amount is already a string, so any number formatting has to happen before assignment, because
 * the serializer copies the text as given. A null string or a null section object produces no
 * element, so leaving a section unset drops its whole subtree. Elements come out in the order the
 * properties are declared.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// The tag names, not the property names, decide the output, so keep each XmlElement attribute
    /// matched to the report layout when renaming a property.
    /// </summary>
    public class AplicacoesInformeCvm489
    {
        [XmlElement(ElementName = "VL_DISPONIB")]
        public string Disponibilidades { get; set; }

        /// <summary>
        /// Carteira2 is declared before the nested sections, so its element is written ahead of
        /// CRED_EXISTE; moving the property moves the element.
        /// </summary>
        [XmlElement(ElementName = "VL_CARTEIRA")]
        public string Carteira2 { get; set; }

        [XmlElement(ElementName = "CRED_EXISTE")]
        public CarteiraSubSecaoA CarteiraSubSecaoA { get; set; }

        /// <summary>
        /// Setting this to an object whose list is null or empty still writes an empty
        /// LISTA_CEDENT_CRED_EXISTE element, while leaving the property null writes nothing.
        /// </summary>
        [XmlElement(ElementName = "LISTA_CEDENT_CRED_EXISTE")]
        public ListaCedenteCredExistente ListaCedenteCredExistente { get; set; }

        [XmlElement(ElementName = "DICRED")]
        public CarteiraSubSecaoB CarteiraSubSecaoB { get; set; }

        [XmlElement(ElementName = "VALORES_MOB")]
        public CarteiraSubSecaoC CarteiraSubSecaoC { get; set; }

        /// <summary>
        /// After the three nested sections, the flat values resume in declared order, from
        /// VL_TITPUB_FED through VL_PVS_OTR_ATV.
        /// </summary>
        [XmlElement(ElementName = "VL_TITPUB_FED")]
        public string Carteira2d { get; set; }

        [XmlElement(ElementName = "VL_CDB")]
        public string Carteira2e { get; set; }

        [XmlElement(ElementName = "VL_APLIC_OPER_COMPSS")]
        public string Carteira2f { get; set; }

        [XmlElement(ElementName = "VL_ATIV_FINANC_RF")]
        public string Carteira2g { get; set; }

        [XmlElement(ElementName = "VL_COTA_FIDC")]
        public string Carteira2h { get; set; }

        [XmlElement(ElementName = "VL_CONTR_COMPRA_VENDA_PRESTC_FUTURA")]
        public string Carteira2j { get; set; }

        [XmlElement(ElementName = "VL_PVS_DBT_CRI_NTA_PMS")]
        public string Carteira2j1 { get; set; }

        [XmlElement(ElementName = "VL_PVS_CTA_FND_INV")]
        public string Carteira2j2 { get; set; }

        [XmlElement(ElementName = "VL_PVS_OTR_ATV")]
        public string Carteira2j3 { get; set; }

        [XmlElement(ElementName = "MERC_DERIVATIVO")]
        public CarteiraSubSecaoPosicoesMantidas CarteiraSubSecaoPosicoesMantidas { get; set; }

        [XmlElement(ElementName = "OUTROS_ATIVOS")]
        public CarteiraSubSecaoOutrosAtivos CarteiraSubSecaoOutrosAtivos { get; set; }

        /// <summary>
        /// The class only carries this total as it is supplied; nothing here adds up the other
        /// fields, so whoever fills the object has to compute it.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_APLIC_ATIVO")]
        public string ValorSomatorioAplicAtivo { get; set; }
    }

    /// <summary>
    /// Maps the CRED_EXISTE element, with each property becoming one child tag; a null value is
    /// simply absent from that element.
    /// </summary>
    public class CarteiraSubSecaoA
    {
        [XmlElement(ElementName = "VL_SOM_DICRED_AQUIS")]
        public string Carteira2a { get; set; }

        [XmlElement(ElementName = "VL_CRED_EXISTE_VENC_ADIMPL")]
        public string Carteira2a1 { get; set; }

        [XmlElement(ElementName = "VL_CRED_EXISTE_VENC_INAD")]
        public string Carteira2a2 { get; set; }

        /// <summary>
        /// Carteira2a21 is written between the 2a2 and 2a3 tags because of where it is declared,
        /// not because of its numbering.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_TOTAL_VENC_INAD")]
        public string Carteira2a21 { get; set; }

        [XmlElement(ElementName = "VL_CRED_EXISTE_INAD")]
        public string Carteira2a3 { get; set; }

        [XmlElement(ElementName = "VL_CRED_REFER_DICRED_PERFO")]
        public string Carteira2a4 { get; set; }

        [XmlElement(ElementName = "VL_CRED_VENC_PEND")]
        public string Carteira2a5 { get; set; }

        [XmlElement(ElementName = "VL_CRED_ORIGEM_EMP_PROC_RECUP")]
        public string Carteira2a6 { get; set; }

        [XmlElement(ElementName = "VL_DECOR_RECEIT_PUBLIC")]
        public string Carteira2a7 { get; set; }

        [XmlElement(ElementName = "VL_CRED_ACAO_JUDIC")]
        public string Carteira2a8 { get; set; }

        [XmlElement(ElementName = "VL_CRED_CONST_JUR_FATRISC")]
        public string Carteira2a9 { get; set; }

        [XmlElement(ElementName = "VL_PROVIS_REDUC_RECUP")]
        public string Carteira2a11 { get; set; }

        /// <summary>
        /// XmlIgnore keeps Carteira2a12 on the object for in-memory use but leaves it out of the
        /// XML.
        /// </summary>
        [XmlIgnore]
        public string Carteira2a12 { get; set; }
    }

    /// <summary>
    /// Wraps the list so that the output has a single LISTA_CEDENT_CRED_EXISTE parent that holds
    /// the entries.
    /// </summary>
    public class ListaCedenteCredExistente
    {
        /// <summary>
        /// Because XmlElement is on a List, each entry is written as its own CEDENT_CRED_EXISTE
        /// element directly inside the parent, with no array wrapper; two entries give two sibling
        /// elements.
        /// </summary>
        [XmlElement(ElementName = "CEDENT_CRED_EXISTE")]
        public List<DetalhesListaCedenteCredExistente> DetalhesListaCedenteCredExistente { get; set; }
    }

    /// <summary>
    /// One entry of that list: an identifier and a percentage, both as preformatted text.
    /// </summary>
    public class DetalhesListaCedenteCredExistente
    {
        [XmlElement(ElementName = "NR_PF_PJ_CEDENT_CRED_EXISTE")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "PR_CEDENT_CRED_EXISTE")]
        public string Percentual { get; set; }
    }

    /// <summary>
    /// Maps the DICRED element, following the same pattern as CarteiraSubSecaoA but with VL_DICRED_
    /// tags.
    /// </summary>
    public class CarteiraSubSecaoB
    {
        [XmlElement(ElementName = "VL_DICRED")]
        public string Carteira2b { get; set; }

        [XmlElement(ElementName = "VL_DICRED_CEDENT")]
        public string Carteira2b1 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_EXISTE_VENC_INAD")]
        public string Carteira2b2 { get; set; }

        /// <summary>
        /// Carteira2b21 is skipped by the serializer. Match fields to tags by their attributes:
        /// VL_DICRED_TOTAL_VENC_INAD is on Carteira2b3, while the parallel tag in CarteiraSubSecaoA
        /// is on Carteira2a21.
        /// </summary>
        [XmlIgnore]
        public string Carteira2b21 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_TOTAL_VENC_INAD")]
        public string Carteira2b3 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_EXISTE_INAD")]
        public string Carteira2b4 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_REFER_DICRED_PERFO")]
        public string Carteira2b5 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_VENC_PEND")]
        public string Carteira2b6 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_ORIGEM_EMP_PROC_RECUP")]
        public string Carteira2b7 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_RECEIT_PUBLIC")]
        public string Carteira2b8 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_ACAO_JUDIC")]
        public string Carteira2b9 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_CONST_JUR_FATRISC")]
        public string Carteira2b10 { get; set; }

        [XmlElement(ElementName = "VL_DICRED_PROVIS_REDUC_RECUP")]
        public string Carteira2b12 { get; set; }
    }

    /// <summary>
    /// Maps VALORES_MOB as a total tag followed by six detail tags, all strings.
    /// </summary>
    public class CarteiraSubSecaoC
    {
        [XmlElement(ElementName = "VL_SOM_VALORES_MOB")]
        public string Carteira2c { get; set; }

        [XmlElement(ElementName = "VL_DEBT")]
        public string Carteira2c1 { get; set; }

        [XmlElement(ElementName = "VL_CRI")]
        public string Carteira2c2 { get; set; }

        [XmlElement(ElementName = "VL_NP_COMERC")]
        public string Carteira2c3 { get; set; }

        [XmlElement(ElementName = "VL_LETRA_FINANC")]
        public string Carteira2c4 { get; set; }

        [XmlElement(ElementName = "VL_CLS_COTA_FIF")]
        public string Carteira2c5 { get; set; }

        [XmlElement(ElementName = "VL_OUTRO_DICRED")]
        public string Carteira2c6 { get; set; }
    }

    /// <summary>
    /// Maps MERC_DERIVATIVO as a total followed by six detail tags.
    /// </summary>
    public class CarteiraSubSecaoPosicoesMantidas
    {
        [XmlElement(ElementName = "VL_SOM_MERC_DERIVATIVO")]
        public string PosicaoMantidas { get; set; }

        [XmlElement(ElementName = "VL_MERC_TERMO_POS_COMPRD")]
        public string PosicaoMantidasA { get; set; }

        [XmlElement(ElementName = "VL_MERC_OP_POS_TITUL")]
        public string PosicaoMantidasB { get; set; }

        [XmlElement(ElementName = "VL_MERC_FUT_AJUST_POSIT")]
        public string PosicaoMantidasC { get; set; }

        [XmlElement(ElementName = "VL_DIFER_SWAP_RECEB")]
        public string PosicaoMantidasD { get; set; }

        [XmlElement(ElementName = "VL_COBERT_PREST")]
        public string PosicaoMantidasE { get; set; }

        [XmlElement(ElementName = "VL_DEPOS_MARGEM")]
        public string PosicaoMantidasF { get; set; }
    }

    /// <summary>
    /// Maps OUTROS_ATIVOS as a total and two detail tags.
    /// </summary>
    public class CarteiraSubSecaoOutrosAtivos
    {
        [XmlElement(ElementName = "VL_SOM_OUTROS_ATIVOS")]
        public string OutrosAtivos { get; set; }

        [XmlElement(ElementName = "VL_OUTRO_VL_RECEB_CURPRZ")]
        public string OutrosAtivosA { get; set; }

        [XmlElement(ElementName = "VL_OUTRO_VL_RECEB_LPRAZO")]
        public string OutrosAtivosB { get; set; }
    }
}
