using System.Data;

namespace ALROREN.Portal
{
    /// <summary>
    /// DataSet of the tables the reports (.rdlc) are fed with: DashBoardController (ResumoGeral,
    /// ResumoPortfolio) and MonitoramentoController. The controllers take some tables back by
    /// position (Tables[0], Tables[2] … Tables[11]), so the order below is fixed.
    /// </summary>
    public class Teste : DataSet
    {
        public Teste() : base("Teste")
        {
            Vencidos = Adicionar(new DataTable("Vencidos"), "Faixa", "Valor");
            DadosPdd = Adicionar(new DataTable("DadosPdd"), "Faixa", "ValorNaoVencidos", "ValorVencidos", "Total", "Risco", "Percentual", "IdCarteira");
            EvolucaoInadiplemencia = Adicionar(new DataTable("EvolucaoInadiplemencia"), "Ordem", "Descricao", "Valor");
            EvolucaoPDD = Adicionar(new DataTable("EvolucaoPDD"), "Ordem", "Descricao", "Valor");
            GraficosEvolucao = Adicionar(new DataTable("GraficosEvolucao"), "DescricaoDireitos", "DescricaoVencidos", "DescricaoPDD", "ValorDireitos", "ValorVencidos", "ValorPDD", "Patrimonio");
            ConcentracaoPorSacado = Adicionar(new DataTable("ConcentracaoPorSacado"), "Id", "Descricao", "Valor", "Porcentagem");
            ConcentracaoPorCedente = Adicionar(new DataTable("ConcentracaoPorCedente"), "Id", "Descricao", "Valor", "Porcentagem");
            ConcentracaoPorPortfolio = Adicionar(new DataTable("ConcentracaoPorPortfolio"), "Id", "Descricao", "Valor", "Porcentagem");
            MaioresPortfolio = Adicionar(new DataTable("MaioresPortfolio"), "Valor", "Descricao");
            MaioresSacados = Adicionar(new DataTable("MaioresSacados"), "Valor", "Descricao");
            MaioresCedentes = Adicionar(new DataTable("MaioresCedentes"), "Valor", "Descricao");
            ConcentracaoCarteira = Adicionar(new DataTable("ConcentracaoCarteira"), "Descricao", "Valor", "IdCarteira");
            LiquidezFuturo = Adicionar(new DataTable("LiquidezFuturo"), "Descricao", "Valor", "Percentual", "Ordem");
            MonitoramentoCarteira = Adicionar(new MonitoramentoCarteiraDataTable(), "IdCarteira", "Data", "Regra", "ConcentracaoCarteira", "ConcentracaoApurada", "Status");
            MonitoramentoRegras = Adicionar(new MonitoramentoRegrasDataTable(), "Regra");
        }

        public DataTable Vencidos { get; }
        public DataTable DadosPdd { get; }
        public DataTable EvolucaoInadiplemencia { get; }
        public DataTable EvolucaoPDD { get; }
        public DataTable GraficosEvolucao { get; }
        public DataTable ConcentracaoPorSacado { get; }
        public DataTable ConcentracaoPorCedente { get; }
        public DataTable ConcentracaoPorPortfolio { get; }
        public DataTable MaioresPortfolio { get; }
        public DataTable MaioresSacados { get; }
        public DataTable MaioresCedentes { get; }
        public DataTable ConcentracaoCarteira { get; }
        public DataTable LiquidezFuturo { get; }
        public MonitoramentoCarteiraDataTable MonitoramentoCarteira { get; }
        public MonitoramentoRegrasDataTable MonitoramentoRegras { get; }

        public class MonitoramentoCarteiraDataTable : DataTable
        {
            public MonitoramentoCarteiraDataTable() : base("MonitoramentoCarteira") { }
        }

        public class MonitoramentoRegrasDataTable : DataTable
        {
            public MonitoramentoRegrasDataTable() : base("MonitoramentoRegras") { }
        }

        private T Adicionar<T>(T tabela, params string[] colunas) where T : DataTable
        {
            foreach (var coluna in colunas)
                tabela.Columns.Add(coluna, typeof(object));
            Tables.Add(tabela);
            return tabela;
        }
    }
}
