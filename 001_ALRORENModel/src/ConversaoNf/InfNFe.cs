using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ALROREN.Model.ConversaoNf
{
    /// <summary>
    /// infNFe element of an electronic invoice: identification, issuer, recipient and billing.
    /// </summary>
    [XmlRoot(ElementName = "infNFe")]
    public class InfNFe
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "ide")]
        public Ide Ide { get; set; }
        [XmlElement(ElementName = "emit")]
        public Emit Emit { get; set; }
        [XmlElement(ElementName = "dest")]
        public Destinatario Destinatario { get; set; }
        [XmlElement(ElementName = "cobr")]
        public Cobranca Cobranca { get; set; }
    }

    /// <summary>cobr element: the installments (duplicatas) of the invoice.</summary>
    [XmlRoot(ElementName = "cobr")]
    public class Cobranca
    {
        [XmlElement(ElementName = "dup")]
        public List<Duplicata> Duplicatas { get; set; }
    }

    /// <summary>
    /// dup element: one installment. SeuNumero, TipoBaixa and ValorPago are not in the invoice;
    /// they are filled in code for manual write-offs.
    /// </summary>
    [XmlRoot(ElementName = "dup")]
    public class Duplicata
    {
        [XmlElement(ElementName = "nDup")]
        public string NumeroDuplicata { get; set; }
        [XmlElement(ElementName = "dVenc", DataType = "date")]
        public DateTime DataVencimentoDuplicata { get; set; }
        [XmlElement(ElementName = "vDup")]
        public double ValorDuplicata { get; set; }
        [XmlIgnore]
        public string SeuNumero { get; set; }
        [XmlIgnore]
        public string TipoBaixa { get; set; }
        [XmlIgnore]
        public decimal ValorPago { get; set; }
    }

    /// <summary>protNFe element (authorization protocol); none of its content is read.</summary>
    [XmlRoot(ElementName = "protNFe")]
    public class ProtNFe
    {
    }
}
