/*
 * Picks rows out of a flat InformeCVM report by exact text match on its Conta, SubConta, Detalhe1
 * to Detalhe4 and TagXML columns, and reads the Valor or Quantidade of each matched row.
 * FiltrosInforme holds stateless predicates whose expected strings are fixed literals, paired with
 * selectors that return the row's nullable amount unchanged. FiltrosOutrasInformacoes covers
 * section X, but several of its expected strings come from public fields, so a caller must assign
 * those fields before it evaluates the predicates. Each predicate is a one-row bool test, so it
 * can be passed as a delegate to any filtering loop.
 */
using ALROREN.Model;
using System;

namespace EvraTix
{
    public partial class ProcessamentoCvmNegocio : IDisposable
    {
        private sealed partial class FiltrosInforme
        {
            /// <summary>
            /// Matches the total row of the disposals subsection, where Detalhe1 holds the quantity
            /// header and Detalhe2 the book-value header, and the tag must be
            /// VL_DICRED_ALIEN_CONTAB. Detalhe3 and Detalhe4 are not checked, so they may hold
            /// anything.
            /// </summary>
            internal bool TagVlDicredAlienContabAlienacoesTotal(InformeCVM x)
            {
                // The nested parentheses change nothing, because && is associative and
                // short-circuits left to right. The Conta test runs first, and a mismatch there
                // skips the rest. The comparison is ordinal and case-sensitive, so the accented
                // letters must use the same Unicode form as the source data, and a trailing space
                // makes the row fail. A null row throws on the first property access.
                return (
                    (
                        (
                            (x.Conta == "VII - Negócios com Direitos Creditórios Realizados no Mês") &&
                            (x.SubConta == "b) Alienações")
                        ) &&
                        (x.Detalhe1 == "Quantidade Total")
                    ) &&
                    (x.Detalhe2 == "Valor Contábil Total") &&
                    (x.TagXML == "VL_DICRED_ALIEN_CONTAB")
                );
            }

            /// <summary>
            /// Take a row with Conta VII, SubConta "b) Alienações", Detalhe1 "b.3) Para Terceiros",
            /// Detalhe2 "b.3.1) Quantidade", Detalhe3 "b.3.2) Valor" and tag VL_DICRED_ALIEN. It
            /// returns true here and false in TagVlDicredAlienContabAlienacoesTerceiros, because
            /// both Detalhe3 and the tag differ there.
            /// </summary>
            internal bool TagVlDicredAlienAlienacoesTerceiros(InformeCVM x)
            {
                // All six columns must match. Detalhe2 carries the quantity label and Detalhe3 the
                // value label, and Detalhe4 is not checked.
                return (
                    (
                        (
                            (
                                (x.Conta == "VII - Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "b) Alienações")
                            ) &&
                            (x.Detalhe1 == "b.3) Para Terceiros")
                        ) &&
                        (x.Detalhe2 == "b.3.1) Quantidade")
                    ) &&
                    (x.Detalhe3 == "b.3.2) Valor") &&
                    (x.TagXML == "VL_DICRED_ALIEN")
                );
            }

            /// <summary>
            /// Checks the same Conta, SubConta, Detalhe1 and Detalhe2 as
            /// TagVlDicredAlienAlienacoesTerceiros. Only Detalhe3 and TagXML differ, so no row can
            /// satisfy both predicates.
            /// </summary>
            internal bool TagVlDicredAlienContabAlienacoesTerceiros(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "VII - Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "b) Alienações")
                            ) &&
                            (x.Detalhe1 == "b.3) Para Terceiros")
                        ) &&
                        (x.Detalhe2 == "b.3.1) Quantidade")
                    ) &&
                    (x.Detalhe3 == "b.3.2) Valor Contábil") &&
                    (x.TagXML == "VL_DICRED_ALIEN_CONTAB")
                );
            }

            /// <summary>
            /// In the substitutions subsection the label chain stops at Detalhe2, so Detalhe3 is
            /// not checked here, unlike in the disposals predicates above.
            /// </summary>
            internal bool TagVlDicredAlienSubstituicoes(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "VII - Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "c) Substituições")
                            ) &&
                            (x.Detalhe1 == "c.1) Para Terceiros")
                        ) &&
                        (x.Detalhe2 == "c.2) Valor")
                    ) &&
                    (x.TagXML == "VL_DICRED_ALIEN")
                );
            }

            /// <summary>
            /// Differs from TagVlDicredAlienSubstituicoes only in Detalhe2 and TagXML. A row with
            /// Detalhe2 "c.2) Valor" and tag VL_DICRED_ALIEN_CONTAB therefore matches neither
            /// predicate.
            /// </summary>
            internal bool TagVlDicredAlienContabSubstituicoes(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "VII - Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "c) Substituições")
                            ) &&
                            (x.Detalhe1 == "c.1) Para Terceiros")
                        ) &&
                        (x.Detalhe2 == "c.3) Valor Contábil")
                    ) &&
                    (x.TagXML == "VL_DICRED_ALIEN_CONTAB")
                );
            }

            /// <summary>
            /// Matches the repurchase row whose Detalhe2 is the plain value label and whose tag is
            /// VL_DICRED_ALIEN.
            /// </summary>
            internal bool TagVlDicredAlienRecomprasValor(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "VII - Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "d) Recompras")
                            ) &&
                            (x.Detalhe1 == "d.1) Quantidade")
                        ) &&
                        (x.Detalhe2 == "d.2) Valor")
                    ) &&
                    (x.TagXML == "VL_DICRED_ALIEN")
                );
            }

            /// <summary>
            /// Tests the same Conta, SubConta, Detalhe1 and tag (VL_DICRED_ALIEN) as
            /// TagVlDicredAlienRecomprasValor. Only Detalhe2 separates them: "d.2) Valor" satisfies
            /// the other predicate and "d.3) Valor Contábil" satisfies this one.
            /// </summary>
            internal bool TagVlDicredAlienRecomprasValorContabil(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "VII - Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "d) Recompras")
                            ) &&
                            (x.Detalhe1 == "d.1) Quantidade")
                        ) &&
                        (x.Detalhe2 == "d.3) Valor Contábil")
                    ) &&
                    (x.TagXML == "VL_DICRED_ALIEN")
                );
            }

            /// <summary>
            /// Checks only Conta and tag, so every row of section VIII carrying VL_SACADO_DEVED_1
            /// qualifies whatever its SubConta or Detalhe columns. If several rows share the tag,
            /// each of them matches.
            /// </summary>
            internal bool TagVlSacadoDeved1(InformeCVM x)
            {
                return (
                    (x.Conta == "VIII - Relação do Valor Devido dos 25 Maiores Devedores (Sacados) do Fundo") &&
                    (x.TagXML == "VL_SACADO_DEVED_1")
                );
            }

            /// <summary>
            /// Returns Valor as stored. A null amount stays null and is not turned into zero here.
            /// </summary>
            internal decimal? ValorTagVlSacadoDeved1(InformeCVM x)
            {
                return x.Valor;
            }

            /// <summary>
            /// Returns the same Valor as ValorTagVlSacadoDeved1 for any row.
            /// </summary>
            internal decimal? ValorTagVlSacadoDeved1Copia(InformeCVM x)
            {
                return x.Valor;
            }

            /// <summary>
            /// Reads Quantidade rather than Valor from the same kind of row; null passes through
            /// unchanged.
            /// </summary>
            internal decimal? QuantidadeTagVlSacadoDeved1(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// Matches the section IX, subsection a purchase discount-rate group by four label
            /// columns but no tag, so the minimum, average and maximum rows all satisfy it.
            /// Combining it with TagTxMinSecaoA, TagTxMedioSecaoA or TagTxMaximoSecaoA narrows the
            /// match to a single rate row.
            /// </summary>
            internal bool SecaoATaxaDescontoCompra(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "IX - Taxas Praticadas nos Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "a) Direitos Creditórios com Aquisição Substancial dos Riscos e Benefícios")
                            ) &&
                            (x.Detalhe1 == "a.1) Taxa desconto (da aquisição)")
                        ) &&
                        (x.Detalhe2 == "a.1.1) Compra")
                    )
                );
            }

            /// <summary>
            /// Checks TagXML alone and carries no section scope, so a TX_MIN row from subsection b
            /// satisfies it too. Pair it with SecaoATaxaDescontoCompra to stay in subsection a.
            /// </summary>
            internal bool TagTxMinSecaoA(InformeCVM x)
            {
                return (x.TagXML == "TX_MIN");
            }

            /// <summary>
            /// Tag-only test for TX_MEDIO; section scope has to come from SecaoATaxaDescontoCompra.
            /// </summary>
            internal bool TagTxMedioSecaoA(InformeCVM x)
            {
                return (x.TagXML == "TX_MEDIO");
            }

            /// <summary>
            /// Tag-only test for TX_MAXIMO, with the same scoping rule as the two above.
            /// </summary>
            internal bool TagTxMaximoSecaoA(InformeCVM x)
            {
                return (x.TagXML == "TX_MAXIMO");
            }

            /// <summary>
            /// Gives the same result as TagTxMinSecaoA for every row.
            /// </summary>
            internal bool TagTxMinSecaoACopia(InformeCVM x)
            {
                return (x.TagXML == "TX_MIN");
            }

            /// <summary>
            /// Gives the same result as TagTxMedioSecaoA for every row.
            /// </summary>
            internal bool TagTxMedioSecaoACopia(InformeCVM x)
            {
                return (x.TagXML == "TX_MEDIO");
            }

            /// <summary>
            /// Gives the same result as TagTxMaximoSecaoA for every row.
            /// </summary>
            internal bool TagTxMaximoSecaoACopia(InformeCVM x)
            {
                return (x.TagXML == "TX_MAXIMO");
            }

            /// <summary>
            /// Subsection b counterpart of SecaoATaxaDescontoCompra. Its Detalhe1 literal has no
            /// space in "Desconto(da", unlike the a.1 label, so the source text must match that
            /// spacing exactly to qualify.
            /// </summary>
            internal bool SecaoBTaxaDescontoCompra(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "IX - Taxas Praticadas nos Negócios com Direitos Creditórios Realizados no Mês") &&
                                (x.SubConta == "b) Direitos Creditórios sem Aquisição Substancial dos Riscos e Benefícios")
                            ) &&
                            (x.Detalhe1 == "b.1) Taxa de Desconto(da aquisição)")
                        ) &&
                        (x.Detalhe2 == "b.1.1) Compra")
                    )
                );
            }

            /// <summary>
            /// Same test as TagTxMinSecaoA. The SecaoB in the name is not enforced by the code; it
            /// takes effect only when paired with SecaoBTaxaDescontoCompra.
            /// </summary>
            internal bool TagTxMinSecaoB(InformeCVM x)
            {
                return (x.TagXML == "TX_MIN");
            }

            /// <summary>
            /// Same test as TagTxMedioSecaoA; scope comes only from SecaoBTaxaDescontoCompra.
            /// </summary>
            internal bool TagTxMedioSecaoB(InformeCVM x)
            {
                return (x.TagXML == "TX_MEDIO");
            }

            /// <summary>
            /// Same test as TagTxMaximoSecaoA; scope comes only from SecaoBTaxaDescontoCompra.
            /// </summary>
            internal bool TagTxMaximoSecaoB(InformeCVM x)
            {
                return (x.TagXML == "TX_MAXIMO");
            }

            /// <summary>
            /// Gives the same result as TagTxMinSecaoB.
            /// </summary>
            internal bool TagTxMinSecaoBCopia(InformeCVM x)
            {
                return (x.TagXML == "TX_MIN");
            }

            /// <summary>
            /// Gives the same result as TagTxMedioSecaoB.
            /// </summary>
            internal bool TagTxMedioSecaoBCopia(InformeCVM x)
            {
                return (x.TagXML == "TX_MEDIO");
            }

            /// <summary>
            /// Gives the same result as TagTxMaximoSecaoB.
            /// </summary>
            internal bool TagTxMaximoSecaoBCopia(InformeCVM x)
            {
                return (x.TagXML == "TX_MAXIMO");
            }

            /// <summary>
            /// Starts a run of tag predicates, each followed by a selector that returns the row's
            /// Quantidade. None of them checks Conta, so a tag that appears in more than one
            /// section matches in every one of them.
            /// </summary>
            internal bool TagQntPssFsc(InformeCVM x)
            {
                return (x.TagXML == "QNT_PSS_FSC");
            }

            /// <summary>
            /// Takes the count from Quantidade, not Valor; null passes through.
            /// </summary>
            internal decimal? QuantidadeTagQntPssFsc(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagQntPssJrd(InformeCVM x)
            {
                return (x.TagXML == "QNT_PSS_JRD");
            }

            internal decimal? QuantidadeTagQntPssJrd(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// Same shape as TagQntPssFsc: a tag-only test, with QuantidadeTagBncCmr reading the
            /// count.
            /// </summary>
            internal bool TagBncCmr(InformeCVM x)
            {
                return (x.TagXML == "BNC_CMR");
            }

            internal decimal? QuantidadeTagBncCmr(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagCrtDtr(InformeCVM x)
            {
                return (x.TagXML == "CRT_DTR");
            }

            internal decimal? QuantidadeTagCrtDtr(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagOtrPssJrd(InformeCVM x)
            {
                return (x.TagXML == "OTR_PSS_JRD");
            }

            internal decimal? QuantidadeTagOtrPssJrd(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagInvRsd(InformeCVM x)
            {
                return (x.TagXML == "INV_RSD");
            }

            internal decimal? QuantidadeTagInvRsd(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// Exact tag match; a tag that differs only in letter case does not qualify.
            /// </summary>
            internal bool TagEntAbrPrdCmp(InformeCVM x)
            {
                return (x.TagXML == "ENT_ABR_PRD_CMP");
            }

            internal decimal? QuantidadeTagEntAbrPrdCmp(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagEntFchPrd(InformeCVM x)
            {
                return (x.TagXML == "ENT_FCH_PRD");
            }

            internal decimal? QuantidadeTagEntFchPrd(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagRgmPrpPrdSrvPbl(InformeCVM x)
            {
                return (x.TagXML == "RGM_PRP_PRD_SRV_PBL");
            }

            internal decimal? QuantidadeTagRgmPrpPrdSrvPbl(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagScdSgrRsg(InformeCVM x)
            {
                return (x.TagXML == "SCD_SGR_RSG");
            }

            internal decimal? QuantidadeTagScdSgrRsg(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// Tag-only test; QuantidadeTagScdCptArdMer returns the row's Quantidade as stored.
            /// </summary>
            internal bool TagScdCptArdMer(InformeCVM x)
            {
                return (x.TagXML == "SCD_CPT_ARD_MER");
            }

            internal decimal? QuantidadeTagScdCptArdMer(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagFndInvCts(InformeCVM x)
            {
                return (x.TagXML == "FND_INV_CTS");
            }

            internal decimal? QuantidadeTagFndInvCts(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagFndInvImb(InformeCVM x)
            {
                return (x.TagXML == "FND_INV_IMB");
            }

            internal decimal? QuantidadeTagFndInvImb(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagOtrFndInv(InformeCVM x)
            {
                return (x.TagXML == "OTR_FND_INV");
            }

            internal decimal? QuantidadeTagOtrFndInv(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagClbInv(InformeCVM x)
            {
                return (x.TagXML == "CLB_INV");
            }

            internal decimal? QuantidadeTagClbInv(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// Last predicate of the first run; QuantidadeTagCamotr reads its Quantidade.
            /// </summary>
            internal bool TagCamotr(InformeCVM x)
            {
                return (x.TagXML == "CAMOTR");
            }

            internal decimal? QuantidadeTagCamotr(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// From here the tag predicates and Quantidade selectors repeat the set above under
            /// names ending in Copia. Each one gives the same result as its namesake without the
            /// suffix.
            /// </summary>
            internal bool TagQntPssFscCopia(InformeCVM x)
            {
                return (x.TagXML == "QNT_PSS_FSC");
            }

            /// <summary>
            /// Returns Quantidade exactly as QuantidadeTagQntPssFsc does.
            /// </summary>
            internal decimal? QuantidadeTagQntPssFscCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagQntPssJrdCopia(InformeCVM x)
            {
                return (x.TagXML == "QNT_PSS_JRD");
            }

            internal decimal? QuantidadeTagQntPssJrdCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagBncCmrCopia(InformeCVM x)
            {
                return (x.TagXML == "BNC_CMR");
            }

            internal decimal? QuantidadeTagBncCmrCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagCrtDtrCopia(InformeCVM x)
            {
                return (x.TagXML == "CRT_DTR");
            }

            internal decimal? QuantidadeTagCrtDtrCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagOtrPssJrdCopia(InformeCVM x)
            {
                return (x.TagXML == "OTR_PSS_JRD");
            }

            internal decimal? QuantidadeTagOtrPssJrdCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagInvRsdCopia(InformeCVM x)
            {
                return (x.TagXML == "INV_RSD");
            }

            internal decimal? QuantidadeTagInvRsdCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagEntAbrPrdCmpCopia(InformeCVM x)
            {
                return (x.TagXML == "ENT_ABR_PRD_CMP");
            }

            internal decimal? QuantidadeTagEntAbrPrdCmpCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// Same tag test as TagEntFchPrd.
            /// </summary>
            internal bool TagEntFchPrdCopia(InformeCVM x)
            {
                return (x.TagXML == "ENT_FCH_PRD");
            }

            internal decimal? QuantidadeTagEntFchPrdCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagRgmPrpPrdSrvPblCopia(InformeCVM x)
            {
                return (x.TagXML == "RGM_PRP_PRD_SRV_PBL");
            }

            internal decimal? QuantidadeTagRgmPrpPrdSrvPblCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagScdSgrRsgCopia(InformeCVM x)
            {
                return (x.TagXML == "SCD_SGR_RSG");
            }

            internal decimal? QuantidadeTagScdSgrRsgCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagScdCptArdMerCopia(InformeCVM x)
            {
                return (x.TagXML == "SCD_CPT_ARD_MER");
            }

            internal decimal? QuantidadeTagScdCptArdMerCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagFndInvCtsCopia(InformeCVM x)
            {
                return (x.TagXML == "FND_INV_CTS");
            }

            internal decimal? QuantidadeTagFndInvCtsCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagFndInvImbCopia(InformeCVM x)
            {
                return (x.TagXML == "FND_INV_IMB");
            }

            internal decimal? QuantidadeTagFndInvImbCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagOtrFndInvCopia(InformeCVM x)
            {
                return (x.TagXML == "OTR_FND_INV");
            }

            internal decimal? QuantidadeTagOtrFndInvCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagClbInvCopia(InformeCVM x)
            {
                return (x.TagXML == "CLB_INV");
            }

            internal decimal? QuantidadeTagClbInvCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            internal bool TagCamotrCopia(InformeCVM x)
            {
                return (x.TagXML == "CAMOTR");
            }

            /// <summary>
            /// Same result as QuantidadeTagCamotr; a null count stays null.
            /// </summary>
            internal decimal? QuantidadeTagCamotrCopia(InformeCVM x)
            {
                return x.Quantidade;
            }

            /// <summary>
            /// Matches every row of SCR subsection a whatever its Detalhe or TagXML, so it selects
            /// a whole group. The Conta literal starts with an Arabic 8, not a Roman numeral like
            /// the other sections, and it must match the data exactly.
            /// </summary>
            internal bool ScrRiscoCredores(InformeCVM x)
            {
                return (
                    (x.Conta == "8 - Resumo das informações SCR do Banco Central do Brasil") &&
                    (x.SubConta == "a) Risco com base nos credores")
                );
            }

            /// <summary>
            /// Returns Valor unchanged. ValorScrRiscoCredores2 through ValorScrRiscoCredores9 have
            /// the same body, so none of them tells rows apart; which matched row feeds which
            /// selector depends only on how the rows are handed to them.
            /// </summary>
            internal decimal? ValorScrRiscoCredores1(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores2(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores3(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores4(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores5(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores6(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores7(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores8(InformeCVM x)
            {
                return x.Valor;
            }

            internal decimal? ValorScrRiscoCredores9(InformeCVM x)
            {
                return x.Valor;
            }

            /// <summary>
            /// Same Conta as ScrRiscoCredores but the operations subsection; it also ignores
            /// Detalhe and tag, so each rating row of the subsection matches.
            /// </summary>
            internal bool ScrRiscoOperacoes(InformeCVM x)
            {
                return (
                    (x.Conta == "8 - Resumo das informações SCR do Banco Central do Brasil") &&
                    (x.SubConta == "b) Risco com base nas operações")
                );
            }

            /// <summary>
            /// Reads the count from Quantidade of an operations row; the parameter named a plays
            /// the same role as x elsewhere.
            /// </summary>
            internal decimal? QuantidadeScrRiscoOperacoes(InformeCVM a)
            {
                return a.Quantidade;
            }

            /// <summary>
            /// Compares Detalhe1 exactly, so "AA" matches here but not in RiscoA, and "A" matches
            /// RiscoA but not here. A lowercase or padded rating matches no predicate. Conta is not
            /// checked, so combine it with a section predicate to stay inside section 8.
            /// </summary>
            internal bool RiscoAA(InformeCVM a)
            {
                return (a.Detalhe1 == "AA");
            }

            /// <summary>
            /// Returns the row's Valor; it does not check that the row is rated AA.
            /// </summary>
            internal decimal? ValorRiscoAA(InformeCVM x)
            {
                return x.Valor;
            }

            /// <summary>
            /// Exact one-letter match on Detalhe1; it does not match "AA".
            /// </summary>
            internal bool RiscoA(InformeCVM a)
            {
                return (a.Detalhe1 == "A");
            }

            internal decimal? ValorRiscoA(InformeCVM x)
            {
                return x.Valor;
            }

            /// <summary>
            /// Exact match on "B"; the predicates for the other ratings follow the same form
            /// through H.
            /// </summary>
            internal bool RiscoB(InformeCVM a)
            {
                return (a.Detalhe1 == "B");
            }

            internal decimal? ValorRiscoB(InformeCVM x)
            {
                return x.Valor;
            }

            internal bool RiscoC(InformeCVM a)
            {
                return (a.Detalhe1 == "C");
            }

            internal decimal? ValorRiscoC(InformeCVM x)
            {
                return x.Valor;
            }

            internal bool RiscoD(InformeCVM a)
            {
                return (a.Detalhe1 == "D");
            }

            internal decimal? ValorRiscoD(InformeCVM x)
            {
                return x.Valor;
            }

            internal bool RiscoE(InformeCVM a)
            {
                return (a.Detalhe1 == "E");
            }

            internal decimal? ValorRiscoE(InformeCVM x)
            {
                return x.Valor;
            }

            internal bool RiscoF(InformeCVM a)
            {
                return (a.Detalhe1 == "F");
            }

            internal decimal? ValorRiscoF(InformeCVM x)
            {
                return x.Valor;
            }

            internal bool RiscoG(InformeCVM a)
            {
                return (a.Detalhe1 == "G");
            }

            internal decimal? ValorRiscoG(InformeCVM x)
            {
                return x.Valor;
            }

            /// <summary>
            /// Last rating predicate; a Detalhe1 value outside AA and A through H satisfies none of
            /// them.
            /// </summary>
            internal bool RiscoH(InformeCVM a)
            {
                return (a.Detalhe1 == "H");
            }

            /// <summary>
            /// Returns Valor unchanged, like every Valor selector above.
            /// </summary>
            internal decimal? ValorRiscoH(InformeCVM x)
            {
                return x.Valor;
            }
        }

        /// <summary>
        /// Compares section X rows against expected labels held in public fields. Until they are
        /// assigned, the string fields are null, idCarteira is zero and dataBase is
        /// DateTime.MinValue. Because string == treats two nulls as equal, a predicate run with an
        /// unset field matches rows whose compared column is also null.
        /// </summary>
        private sealed class FiltrosOutrasInformacoes
        {

            // FIELDS

            public int idCarteira;
            /// <summary>
            /// Not read by any predicate in this class.
            /// </summary>
            public DateTime dataBase;
            /// <summary>
            /// Expected Detalhe1 of the holder-count rows. NumeroCotistasSenior reads this field,
            /// and each of the other three holder-count fields feeds its own predicate.
            /// </summary>
            public string subcontaNrCotistaSr;
            public string subcontaNrCotistaSub;
            public string subcontaNrCotistaTipoSr;
            public string subcontaNrCotistaTipoSub;
            /// <summary>
            /// Expected Detalhe1 for the series or class quantity rows, one field per predicate.
            /// </summary>
            public string dsClasseDet1Sr;
            public string dsClasseDet1Sub;
            /// <summary>
            /// Compared against TagXML, not a Detalhe column, by the two Rentabilidade predicates.
            /// </summary>
            public string rentSr;
            public string rentSub;
            /// <summary>
            /// Each cap, res and amo pair sets the Detalhe2 and TagXML values a subsection 4 row
            /// must carry. Both values must match, so setting only one leaves the other null and
            /// the row fails unless that column is null as well.
            /// </summary>
            public string capDet2Sr;
            public string capTagSr;
            public string capDet2Sub;
            public string capTagSub;
            /// <summary>
            /// The res pair is read by both the 4.2 and the 4.3 predicates of its class.
            /// </summary>
            public string resDet2Sr;
            public string resTagSr;
            public string resDet2Sub;
            public string resTagSub;
            /// <summary>
            /// Read only by the two Amortizacoes predicates.
            /// </summary>
            public string amoDet2Sr;
            public string amoTagSr;
            public string amoDet2Sub;
            public string amoTagSub;

            // METHOD(S)

            internal bool NumeroCotistasSenior(InformeCVM x)
            {
                // Fixed Conta and SubConta plus the configurable Detalhe1 from
                // subcontaNrCotistaSr. TagXML is not checked, so every tagged row under that
                // Detalhe1 qualifies.
                return
                (
                    ((x.Conta == "X - Outras Informações") && (x.SubConta == "1) Número de Cotistas"))
                    && (x.Detalhe1 == this.subcontaNrCotistaSr)
                );
            }
            /// <summary>
            /// Same test as NumeroCotistasSenior but against subcontaNrCotistaSub. If both fields
            /// hold the same string, one row satisfies both predicates.
            /// </summary>
            internal bool NumeroCotistasSubordinada(InformeCVM x)
            {
                return (
                    ((x.Conta == "X - Outras Informações") && (x.SubConta == "1) Número de Cotistas"))
                    && (x.Detalhe1 == this.subcontaNrCotistaSub)
                );
            }
            /// <summary>
            /// Gives the same result as NumeroCotistasSubordinada for any row and field state.
            /// </summary>
            internal bool NumeroCotistasSubordinadaCopia(InformeCVM x)
            {
                return (
                    ((x.Conta == "X - Outras Informações") && (x.SubConta == "1) Número de Cotistas"))
                    && (x.Detalhe1 == this.subcontaNrCotistaSub)
                );
            }
            /// <summary>
            /// Uses subcontaNrCotistaTipoSr. With its Conta and SubConta fixed, it matches the same
            /// rows as NumeroCotistasSenior whenever the two fields are equal.
            /// </summary>
            internal bool NumeroCotistasTipoSenior(InformeCVM x)
            {
                return (
                    ((x.Conta == "X - Outras Informações") && (x.SubConta == "1) Número de Cotistas"))
                    && (x.Detalhe1 == this.subcontaNrCotistaTipoSr)
                );
            }

            /// <summary>
            /// Counterpart of NumeroCotistasTipoSenior that reads subcontaNrCotistaTipoSub.
            /// </summary>
            internal bool NumeroCotistasTipoSubordinada(InformeCVM x)
            {
                return (
                    ((x.Conta == "X - Outras Informações") && (x.SubConta == "1) Número de Cotistas"))
                    && (x.Detalhe1 == this.subcontaNrCotistaTipoSub)
                );
            }

            /// <summary>
            /// Requires Detalhe3 and Detalhe4 to hold the quantity and unit-value headers together
            /// with tag QT_COTAS. Detalhe2 is not checked, so rows that differ only there all
            /// match.
            /// </summary>
            internal bool TagQtCotasSenior(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "2) Descrição da Série/Classe (separar por classe e série)")
                            ) &&
                            (x.Detalhe1 == this.dsClasseDet1Sr)
                        ) &&
                        (x.Detalhe3 == "Quantidade de Cotas")
                    ) &&
                    (x.Detalhe4 == "Valor da Cota (R$)") &&
                    (x.TagXML == "QT_COTAS")
                );
            }

            /// <summary>
            /// Identical to TagQtCotasSenior except that Detalhe1 is compared with dsClasseDet1Sub.
            /// </summary>
            internal bool TagQtCotasSubordinada(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "2) Descrição da Série/Classe (separar por classe e série)")
                            ) &&
                            (x.Detalhe1 == this.dsClasseDet1Sub)
                        ) &&
                        (x.Detalhe3 == "Quantidade de Cotas")
                    ) &&
                    (x.Detalhe4 == "Valor da Cota (R$)") &&
                    (x.TagXML == "QT_COTAS")
                );
            }

            /// <summary>
            /// Matches subsection 3 rows whose tag equals rentSr. Detalhe columns are ignored, so
            /// the class is told apart by tag alone.
            /// </summary>
            internal bool RentabilidadeSenior(InformeCVM x)
            {
                return (
                    (x.Conta == "X - Outras Informações") &&
                    (x.SubConta == "3) Rentabilidade Apurada no Mês") &&
                    (x.TagXML == this.rentSr)
                );
            }

            /// <summary>
            /// Same as RentabilidadeSenior with rentSub. If rentSr and rentSub are equal, a row
            /// matches both.
            /// </summary>
            internal bool RentabilidadeSubordinada(InformeCVM x)
            {
                return (
                    (x.Conta == "X - Outras Informações") &&
                    (x.SubConta == "3) Rentabilidade Apurada no Mês") &&
                    (x.TagXML == this.rentSub)
                );
            }

            /// <summary>
            /// Combines two fixed labels and the 4.1 Detalhe1 text with the configurable Detalhe2
            /// (capDet2Sr) and tag (capTagSr). All five must match, and the long Detalhe1 literal
            /// must match character for character, commas and currency symbol included.
            /// </summary>
            internal bool CaptacoesSenior(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.1) Captações no Mês (valor total captado, em R$, e quantidade de cotas emitidas)"
                            )
                        ) &&
                        (x.Detalhe2 == this.capDet2Sr)
                    ) &&
                    (x.TagXML == this.capTagSr)
                );
            }

            /// <summary>
            /// Counterpart of CaptacoesSenior reading capDet2Sub and capTagSub.
            /// </summary>
            internal bool CaptacoesSubordinada(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.1) Captações no Mês (valor total captado, em R$, e quantidade de cotas emitidas)"
                            )
                        ) &&
                        (x.Detalhe2 == this.capDet2Sub)
                    ) &&
                    (x.TagXML == this.capTagSub)
                );
            }

            /// <summary>
            /// Matches the 4.2 redemption rows using resDet2Sr and resTagSr for Detalhe2 and the
            /// tag.
            /// </summary>
            internal bool ResgatesSenior(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.2) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)"
                            )
                        ) &&
                        (x.Detalhe2 == this.resDet2Sr)
                    ) &&
                    (x.TagXML == this.resTagSr)
                );
            }

            /// <summary>
            /// Counterpart of ResgatesSenior reading resDet2Sub and resTagSub.
            /// </summary>
            internal bool ResgatesSubordinada(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.2) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)"
                            )
                        ) &&
                        (x.Detalhe2 == this.resDet2Sub)
                    ) &&
                    (x.TagXML == this.resTagSub)
                );
            }

            /// <summary>
            /// Reads the same resDet2Sr and resTagSr fields as ResgatesSenior. The text after the
            /// prefix of its Detalhe1 literal is identical to the 4.2 label, so only the leading
            /// 4.3 keeps the two predicates from matching the same row.
            /// </summary>
            internal bool ResgatesPendentesSenior(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.3) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)"
                            )
                        ) &&
                        (x.Detalhe2 == this.resDet2Sr)
                    ) &&
                    (x.TagXML == this.resTagSr)
                );
            }

            /// <summary>
            /// Counterpart of ResgatesPendentesSenior using the same fields as ResgatesSubordinada.
            /// </summary>
            internal bool ResgatesPendentesSubordinada(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.3) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)"
                            )
                        ) &&
                        (x.Detalhe2 == this.resDet2Sub)
                    ) &&
                    (x.TagXML == this.resTagSub)
                );
            }

            /// <summary>
            /// Matches the 4.4 amortization rows using amoDet2Sr and amoTagSr for Detalhe2 and the
            /// tag.
            /// </summary>
            internal bool AmortizacoesSenior(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.4) Amortizações (Informar valor amortizado por cota e valor da amortização total, em R$)"
                            )
                        ) &&
                        (x.Detalhe2 == this.amoDet2Sr)
                    ) &&
                    (x.TagXML == this.amoTagSr)
                );
            }

            /// <summary>
            /// Counterpart of AmortizacoesSenior reading amoDet2Sub and amoTagSub; it is the last
            /// predicate of the class.
            /// </summary>
            internal bool AmortizacoesSubordinada(InformeCVM x)
            {
                return (
                    (
                        (
                            (
                                (x.Conta == "X - Outras Informações") &&
                                (x.SubConta == "4) Captações, Resgates e Amortizações")
                            ) &&
                            (
                                x.Detalhe1 ==
                                "4.4) Amortizações (Informar valor amortizado por cota e valor da amortização total, em R$)"
                            )
                        ) &&
                        (x.Detalhe2 == this.amoDet2Sub)
                    ) &&
                    (x.TagXML == this.amoTagSub)
                );
            }
        }
    }


}
