namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    using System.Xml.Serialization;

    using Atlas.Rec.Utils.Utils;

    using ALROREN.Model.Exportacao.InformeCvm489;

    /// <summary>
    /// Classe AplicacoesInformePdf.
    /// </summary>
    public class AplicacoesInformePdf
    {
        /// <summary>
        /// Gets or sets o valor total ativos.
        /// </summary>
        public string ValorTotalAtivos { get; set; }

        /// <summary>
        /// Gets or sets as disponibilidades.
        /// </summary>
        [XmlElement(ElementName = "VL_DISPONIB")]
        public string Disponibilidades { get; set; }

        /// <summary>
        /// Gets or sets carteira2.
        /// </summary>
        [XmlElement(ElementName = "VL_CARTEIRA")]
        public string Carteira2 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_DICRED_AQUIS")]
        public string Carteira2a { get; set; }

        /// <summary>
        /// Gets or sets carteira2a1.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_EXISTE_VENC_ADIMPL")]
        public string Carteira2a1 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a2.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_EXISTE_VENC_INAD")]
        public string Carteira2a2 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a21.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_TOTAL_VENC_INAD")]
        public string Carteira2a21 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a3.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_EXISTE_INAD")]
        public string Carteira2a3 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a4.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_REFER_DICRED_PERFO")]
        public string Carteira2a4 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a5.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_VENC_PEND")]
        public string Carteira2a5 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a6.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_ORIGEM_EMP_PROC_RECUP")]
        public string Carteira2a6 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a7.
        /// </summary>
        [XmlElement(ElementName = "VL_DECOR_RECEIT_PUBLIC")]
        public string Carteira2a7 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a8.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_ACAO_JUDIC")]
        public string Carteira2a8 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a9.
        /// </summary>
        [XmlElement(ElementName = "VL_CRED_CONST_JUR_FATRISC")]
        public string Carteira2a9 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a10.
        /// </summary>
        [XmlElement(ElementName = "VL_OUTROS_CRED")]
        public string Carteira2a10 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a11.
        /// </summary>
        [XmlElement(ElementName = "VL_PROVIS_REDUC_RECUP")]
        public string Carteira2a11 { get; set; }

        /// <summary>
        /// Gets or sets carteira2a12.
        /// </summary>
        [XmlIgnore]
        public string Carteira2a12 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED")]
        public string Carteira2b { get; set; }

        /// <summary>
        /// Gets or sets carteira2b1.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_CEDENT")]
        public string Carteira2b1 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b2.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_EXISTE_VENC_INAD")]
        public string Carteira2b2 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b21.
        /// </summary>
        [XmlIgnore]
        public string Carteira2b21 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b3.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_TOTAL_VENC_INAD")]
        public string Carteira2b3 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b4.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_EXISTE_INAD")]
        public string Carteira2b4 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b5.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_REFER_DICRED_PERFO")]
        public string Carteira2b5 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b6.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_VENC_PEND")]
        public string Carteira2b6 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b7.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_ORIGEM_EMP_PROC_RECUP")]
        public string Carteira2b7 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b8.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_RECEIT_PUBLIC")]
        public string Carteira2b8 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b9.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_ACAO_JUDIC")]
        public string Carteira2b9 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b10.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_CONST_JUR_FATRISC")]
        public string Carteira2b10 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b11.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_OUTROS_CRED")]
        public string Carteira2b11 { get; set; }

        /// <summary>
        /// Gets or sets carteira2b12.
        /// </summary>
        [XmlElement(ElementName = "VL_DICRED_PROVIS_REDUC_RECUP")]
        public string Carteira2b12 { get; set; }

        /// <summary>
        /// Gets or sets carteira2c.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_VALORES_MOB")]
        public string Carteira2c { get; set; }

        /// <summary>
        /// Gets or sets carteira2c1.
        /// </summary>
        [XmlElement(ElementName = "VL_DEBT")]
        public string Carteira2c1 { get; set; }

        /// <summary>
        /// Gets or sets carteira2c2.
        /// </summary>
        [XmlElement(ElementName = "VL_CRI")]
        public string Carteira2c2 { get; set; }

        /// <summary>
        /// Gets or sets carteira2c3.
        /// </summary>
        [XmlElement(ElementName = "VL_NP_COMERC")]
        public string Carteira2c3 { get; set; }

        /// <summary>
        /// Gets or sets carteira2c4.
        /// </summary>
        [XmlElement(ElementName = "VL_LETRA_FINANC")]
        public string Carteira2c4 { get; set; }

        /// <summary>
        /// Gets or sets carteira2c5.
        /// </summary>
        [XmlElement(ElementName = "VL_COTA_FDO_ICVM409")]
        public string Carteira2c5 { get; set; }

        /// <summary>
        /// Gets or sets carteira2c6.
        /// </summary>
        [XmlElement(ElementName = "VL_OUTRO_DICRED")]
        public string Carteira2c6 { get; set; }

        /// <summary>
        /// Gets or sets carteira2d.
        /// </summary>
        [XmlElement(ElementName = "VL_TITPUB_FED")]
        public string Carteira2d { get; set; }

        /// <summary>
        /// Gets or sets carteira2e.
        /// </summary>
        [XmlElement(ElementName = "VL_CDB")]
        public string Carteira2e { get; set; }

        /// <summary>
        /// Gets or sets carteira2f.
        /// </summary>
        [XmlElement(ElementName = "VL_APLIC_OPER_COMPSS")]
        public string Carteira2f { get; set; }

        /// <summary>
        /// Gets or sets carteira2g.
        /// </summary>
        [XmlElement(ElementName = "VL_ATIV_FINANC_RF")]
        public string Carteira2g { get; set; }

        /// <summary>
        /// Gets or sets carteira2h.
        /// </summary>
        [XmlElement(ElementName = "VL_COTA_FIDC")]
        public string Carteira2h { get; set; }

        /// <summary>
        /// Gets or sets carteira2i.
        /// </summary>
        [XmlElement(ElementName = "VL_COTA_FIDC_NAO_PADRAO")]
        public string Carteira2i { get; set; }

        /// <summary>
        /// Gets or sets carteira2j.
        /// </summary>
        [XmlElement(ElementName = "VL_CONTR_COMPRA_VENDA_PRESTC_FUTURA")]
        public string Carteira2j { get; set; }

        /// <summary>
        /// Gets or sets carteira2j1.
        /// </summary>
        [XmlElement(ElementName = "VL_PVS_DBT_CRI_NTA_PMS")]
        public string Carteira2j1 { get; set; }

        /// <summary>
        /// Gets or sets carteira2j2.
        /// </summary>
        [XmlElement(ElementName = "VL_PVS_CTA_FND_INV")]
        public string Carteira2j2 { get; set; }

        /// <summary>
        /// Gets or sets carteira2j3.
        /// </summary>
        [XmlElement(ElementName = "VL_PVS_OTR_ATV")]
        public string Carteira2j3 { get; set; }

        /// <summary>
        /// Gets or sets posicao mantidas.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_MERC_DERIVATIVO")]
        public string PosicaoMantidas { get; set; }

        /// <summary>
        /// Gets or sets posicao mantidas a.
        /// </summary>
        [XmlElement(ElementName = "VL_MERC_TERMO_POS_COMPRD")]
        public string PosicaoMantidasA { get; set; }

        /// <summary>
        /// Gets or sets posicao mantidas b.
        /// </summary>
        [XmlElement(ElementName = "VL_MERC_OP_POS_TITUL")]
        public string PosicaoMantidasB { get; set; }

        /// <summary>
        /// Gets or sets posicao mantidas c.
        /// </summary>
        [XmlElement(ElementName = "VL_MERC_FUT_AJUST_POSIT")]
        public string PosicaoMantidasC { get; set; }

        /// <summary>
        /// Gets or sets posicao mantidas d.
        /// </summary>
        [XmlElement(ElementName = "VL_DIFER_SWAP_RECEB")]
        public string PosicaoMantidasD { get; set; }

        /// <summary>
        /// Gets or sets posicao mantidas e.
        /// </summary>
        [XmlElement(ElementName = "VL_COBERT_PREST")]
        public string PosicaoMantidasE { get; set; }

        /// <summary>
        /// Gets or sets posicao mantidas f.
        /// </summary>
        [XmlElement(ElementName = "VL_DEPOS_MARGEM")]
        public string PosicaoMantidasF { get; set; }

        /// <summary>
        /// Gets or sets outros ativos.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_OUTROS_ATIVOS")]
        public string OutrosAtivos { get; set; }

        /// <summary>
        /// Gets or sets outros ativos a.
        /// </summary>
        [XmlElement(ElementName = "VL_OUTRO_VL_RECEB_CURPRZ")]
        public string OutrosAtivosA { get; set; }

        /// <summary>
        /// Gets or sets outros ativos b.
        /// </summary>
        [XmlElement(ElementName = "VL_OUTRO_VL_RECEB_LPRAZO")]
        public string OutrosAtivosB { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AplicacoesInformePdf"/> class.
        /// </summary>
        public AplicacoesInformePdf()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AplicacoesInformePdf"/> class.
        /// </summary>
        /// <param name="aplicacoes">O aplicacoes.</param>
        public AplicacoesInformePdf(AplicacoesInformeCvm489 aplicacoes)
        {
            // Copies each asset figure from the report model and turns it into currency text
            // through the same helper. No value is added up or checked here, so any totals in the
            // printable version come straight from the source figures. ValorTotalAtivos has no
            // XmlElement attribute, so if this object is serialized it appears under its property
            // name rather than a report tag. Every call needs aplicacoes to be non-null, or a
            // NullReferenceException is thrown before any property is set.
            this.ValorTotalAtivos = NumberUtils.ConverterStringValorReal(aplicacoes.ValorSomatorioAplicAtivo);
            this.Disponibilidades = NumberUtils.ConverterStringValorReal(aplicacoes.Disponibilidades);
            this.Carteira2 = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2);
            // The section A figures come from aplicacoes.CarteiraSubSecaoA. That subsection must
            // be non-null when this constructor runs, or it fails here and leaves the later fields
            // unset.
            this.Carteira2a = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a);
            this.Carteira2a1 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a1);
            this.Carteira2a2 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a2);
            this.Carteira2a21 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a21);
            this.Carteira2a3 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a3);
            this.Carteira2a4 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a4);
            this.Carteira2a5 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a5);
            this.Carteira2a6 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a6);
            this.Carteira2a7 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a7);
            this.Carteira2a8 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a8);
            this.Carteira2a9 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a9);
            this.Carteira2a11 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a11);
            // Carteira2a12 is marked XmlIgnore. It is filled for the printable version but never
            // written to XML, so changing its tag has no effect on the export.
            this.Carteira2a12 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoA.Carteira2a12);
            // The section B figures come from aplicacoes.CarteiraSubSecaoB, which must be non-null
            // for the same reason as section A.
            this.Carteira2b = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b);
            this.Carteira2b1 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b1);
            this.Carteira2b2 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b2);
            // Carteira2b21 is also XmlIgnore. It only reaches the printable version.
            this.Carteira2b21 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b21);
            this.Carteira2b3 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b3);
            this.Carteira2b4 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b4);
            this.Carteira2b5 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b5);
            this.Carteira2b6 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b6);
            this.Carteira2b7 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b7);
            this.Carteira2b8 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b8);
            this.Carteira2b9 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b9);
            this.Carteira2b10 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b10);
            this.Carteira2b12 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoB.Carteira2b12);
            // The section C figures come from aplicacoes.CarteiraSubSecaoC, which must be non-null
            // before this point.
            this.Carteira2c = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoC.Carteira2c);
            this.Carteira2c1 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoC.Carteira2c1);
            this.Carteira2c2 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoC.Carteira2c2);
            this.Carteira2c3 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoC.Carteira2c3);
            this.Carteira2c4 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoC.Carteira2c4);
            this.Carteira2c5 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoC.Carteira2c5);
            this.Carteira2c6 = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoC.Carteira2c6);
            // Carteira2d through Carteira2j3 are read directly from aplicacoes, not from a
            // subsection. Moving one of them into a subsection means changing both this path and
            // the source model.
            this.Carteira2d = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2d);
            this.Carteira2e = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2e);
            this.Carteira2f = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2f);
            this.Carteira2g = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2g);
            this.Carteira2h = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2h);
            this.Carteira2j = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2j);
            this.Carteira2j1 = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2j1);
            this.Carteira2j2 = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2j2);
            this.Carteira2j3 = NumberUtils.ConverterStringValorReal(aplicacoes.Carteira2j3);

            // The derivative positions come from CarteiraSubSecaoPosicoesMantidas. PosicaoMantidas
            // holds the group figure, and A to F hold its parts as given by the source. Nothing
            // here checks that the parts add up to the group figure.
            this.PosicaoMantidas = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoPosicoesMantidas.PosicaoMantidas);
            this.PosicaoMantidasA = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoPosicoesMantidas.PosicaoMantidasA);
            this.PosicaoMantidasB = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoPosicoesMantidas.PosicaoMantidasB);
            this.PosicaoMantidasC = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoPosicoesMantidas.PosicaoMantidasC);
            this.PosicaoMantidasD = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoPosicoesMantidas.PosicaoMantidasD);
            this.PosicaoMantidasE = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoPosicoesMantidas.PosicaoMantidasE);
            this.PosicaoMantidasF = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoPosicoesMantidas.PosicaoMantidasF);
            
            // The other assets come from CarteiraSubSecaoOutrosAtivos, which must be non-null.
            // OutrosAtivos is the group figure, and A and B are copied as they stand without being
            // checked against it.
            this.OutrosAtivos = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoOutrosAtivos.OutrosAtivos);
            this.OutrosAtivosA = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoOutrosAtivos.OutrosAtivosA);
            this.OutrosAtivosB = NumberUtils.ConverterStringValorReal(aplicacoes.CarteiraSubSecaoOutrosAtivos.OutrosAtivosB);
        }
    }
}
