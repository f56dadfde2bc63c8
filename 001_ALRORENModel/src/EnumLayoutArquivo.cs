/*
 * Defines GUID-formatted lowercase string constants, one per named file layout, grouped by name
 * into Baixa, Cessao, Remessa and Retorno layouts, and ending with two aliases that reuse earlier
 * values.
 */
namespace ALROREN.Model
{
    /// <summary>
    /// The class is static, so it is never instantiated. Const values are copied into callers when
    /// they compile, so any assembly that uses a changed value must be rebuilt to see it.
    /// </summary>
    public static class EnumLayoutArquivo
    {
        /// <summary>
        /// String comparison with == is ordinal and case-sensitive, so an uppercase spelling of the
        /// same GUID would not equal these lowercase constants.
        /// </summary>
        public const string LayoutBaixaBancoBrasil = "5e869a89-f161-4281-a161-36e485c70002";
        public const string LayoutElnodorBaixa = "655d87ac-a9dc-48a3-b836-1ef526666d8b";
        public const string LayoutRalrotroBaixa = "3a82211f-31a3-4856-a714-8b1bd6963625";
        public const string LayoutBaixaItau = "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6";
        public const string LayoutRecPadraoBaixa = "773bc88c-8c84-48d9-8da5-575281fb186c";
        public const string LayoutGarretixBaixa = "0e74c489-f194-4197-833e-d258cdf057de";
        public const string LayoutRalrotroRETBaixa = "5a656d76-d345-4ee3-960f-ad31b1b3218e";
        public const string LayoutSelverenBaixa = "9d4928ff-a847-4613-8e40-d9fe3ea71cba";
        public const string LayoutEvrilinBaixa = "d5654c15-0b5d-4402-a44b-e30b0d9776ba";

        public const string LayoutRecPadraoCessao = "c1289278-8f7c-4b36-b16f-2f1db4e8bffc";
        public const string LayoutRecPadraoCessaoV2 = "2f3e8948-8c6b-45df-ac2b-27ab2fbd3083";

        public const string LayoutCnab500RemessaRalrotro = "2152abe2-11fe-4678-bf5f-dfac102f9a90";
        public const string LayoutCnab900Remessa = "0acc9999-bfa2-461c-9beb-9869a10bdb20";
        public const string LayoutElnodorRemessa = "a5b5bdb4-c614-443e-a736-3f483615e8a8";
        public const string LayoutElnodorRemessaL = "f861f06f-82a9-416b-9757-50c4fea5d7b3";
        public const string LayoutRalrotroRemessa = "71f94251-425f-4dce-b631-c695224001a4";
        public const string LayoutGarretixRemessa = "b9d0f69f-0dce-4189-97b2-e0832b8a9770";
        public const string LayoutSelverenRemessa = "5f608b89-abb2-4b31-93ce-e860ad003e25";
        public const string LayoutEvrilinRemessa = "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1";

        public const string LayoutRemessaElvolix = "266ec09f-bf92-4155-89a0-676ad8c2e674";
        public const string LayoutRemessaElvolixTipoQ = "444899ae-00e2-47dd-97dd-495c26f42ab4";
        public const string LayoutRemessaElvolixTipoR = "9e8ebb88-612e-4b81-83a8-625b085bd494";
        public const string LayoutRemessaElvolixTipoS = "92cf0e55-3a42-4943-9957-4c4764db5fa9";

        public const string LayoutElnodorRetorno = "7838602b-ca50-413e-ad37-5b5016f00b9e";
        public const string LayoutRalrotroRetorno = "01692a43-b65e-417b-be75-ee1fa2a9a3b3";
        public const string LayoutRetornoItau = "db4ac65d-7dd8-442e-9eae-eb3b439571b0";
        public const string LayoutRetornoItauTipoU = "e80e1e7a-94ec-4106-9731-315e6c87f2d3";

        public const string LayoutRetornoSantander = "522dda44-3010-42f2-9bae-deae3e43cd0a";
        public const string LayoutRetornoSantanderTipoU = "424f07eb-29cd-4a67-84b8-151f34aefb78";

        /// <summary>
        /// These two aliases carry no id of their own. LayoutBaixaVORTX equals
        /// LayoutRecPadraoBaixa, so a check against either one matches the same id. Both cannot be
        /// case labels in one switch, because that is a duplicate label and a compile error; the
        /// same holds for the pair on the next line.
        /// </summary>
        public const string LayoutBaixaVORTX = LayoutRecPadraoBaixa;
        public const string LayoutCessaoVORTX = LayoutRecPadraoCessao;
    }
}
