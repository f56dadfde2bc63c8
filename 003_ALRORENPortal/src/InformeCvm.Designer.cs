namespace ALROREN.Portal {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class InformeCvm : global::System.Data.DataSet {

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class AplicacoesDataTable : global::System.Data.TypedTableBase<AplicacoesRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public AplicacoesRow AddAplicacoesRow(string ValorTotalAtivos, string Disponibilidades, string Carteira2, string Carteira2a, string Carteira2a1, string Carteira2a21, string Carteira2a2, string Carteira2a3, string Carteira2a4, string Carteira2a5, string Carteira2a6, string Carteira2a7, string Carteira2a8, string Carteira2a9, string Carteira2a10, string Carteira2a11, string Carteira2a12, string Carteira2b, string Carteira2b1, string Carteira2b2, string Carteira2b21, string Carteira2b3, string Carteira2b4, string Carteira2b5, string Carteira2b6, string Carteira2b7, string Carteira2b8, string Carteira2b9, string Carteira2b10, string Carteira2b11, string Carteira2b12, string Carteira2c, string Carteira2c1, string Carteira2c2, string Carteira2c3, string Carteira2c4, string Carteira2c5, string Carteira2c6, string Carteira2d, string Carteira2e, string Carteira2f, string Carteira2g, string Carteira2h, string Carteira2i, string Carteira2j3, string Carteira2j2, string Carteira2j1, string Carteira2j, string PosicaoMantidasA, string PosicaoMantidasB, string PosicaoMantidasC, string PosicaoMantidasD, string PosicaoMantidasE, string PosicaoMantidasF, string OutrosAtivos, string OutrosAtivosA, string OutrosAtivosB) {
                AplicacoesRow rowAplicacoesRow = ((AplicacoesRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ValorTotalAtivos,
                        Disponibilidades,
                        Carteira2,
                        Carteira2a,
                        Carteira2a1,
                        Carteira2a21,
                        Carteira2a2,
                        Carteira2a3,
                        Carteira2a4,
                        Carteira2a5,
                        Carteira2a6,
                        Carteira2a7,
                        Carteira2a8,
                        Carteira2a9,
                        Carteira2a10,
                        Carteira2a11,
                        Carteira2a12,
                        Carteira2b,
                        Carteira2b1,
                        Carteira2b2,
                        Carteira2b21,
                        Carteira2b3,
                        Carteira2b4,
                        Carteira2b5,
                        Carteira2b6,
                        Carteira2b7,
                        Carteira2b8,
                        Carteira2b9,
                        Carteira2b10,
                        Carteira2b11,
                        Carteira2b12,
                        Carteira2c,
                        Carteira2c1,
                        Carteira2c2,
                        Carteira2c3,
                        Carteira2c4,
                        Carteira2c5,
                        Carteira2c6,
                        Carteira2d,
                        Carteira2e,
                        Carteira2f,
                        Carteira2g,
                        Carteira2h,
                        Carteira2i,
                        Carteira2j3,
                        Carteira2j2,
                        Carteira2j1,
                        Carteira2j,
                        PosicaoMantidasA,
                        PosicaoMantidasB,
                        PosicaoMantidasC,
                        PosicaoMantidasD,
                        PosicaoMantidasE,
                        PosicaoMantidasF,
                        OutrosAtivos,
                        OutrosAtivosA,
                        OutrosAtivosB};
                rowAplicacoesRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowAplicacoesRow);
                return rowAplicacoesRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                AplicacoesDataTable cln = ((AplicacoesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new AplicacoesDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal void InitVars() {
                this.columnValorTotalAtivos = base.Columns["ValorTotalAtivos"];
                this.columnDisponibilidades = base.Columns["Disponibilidades"];
                this.columnCarteira2 = base.Columns["Carteira2"];
                this.columnCarteira2a = base.Columns["Carteira2a"];
                this.columnCarteira2a1 = base.Columns["Carteira2a1"];
                this.columnCarteira2a21 = base.Columns["Carteira2a21"];
                this.columnCarteira2a2 = base.Columns["Carteira2a2"];
                this.columnCarteira2a3 = base.Columns["Carteira2a3"];
                this.columnCarteira2a4 = base.Columns["Carteira2a4"];
                this.columnCarteira2a5 = base.Columns["Carteira2a5"];
                this.columnCarteira2a6 = base.Columns["Carteira2a6"];
                this.columnCarteira2a7 = base.Columns["Carteira2a7"];
                this.columnCarteira2a8 = base.Columns["Carteira2a8"];
                this.columnCarteira2a9 = base.Columns["Carteira2a9"];
                this.columnCarteira2a10 = base.Columns["Carteira2a10"];
                this.columnCarteira2a11 = base.Columns["Carteira2a11"];
                this.columnCarteira2a12 = base.Columns["Carteira2a12"];
                this.columnCarteira2b = base.Columns["Carteira2b"];
                this.columnCarteira2b1 = base.Columns["Carteira2b1"];
                this.columnCarteira2b2 = base.Columns["Carteira2b2"];
                this.columnCarteira2b21 = base.Columns["Carteira2b21"];
                this.columnCarteira2b3 = base.Columns["Carteira2b3"];
                this.columnCarteira2b4 = base.Columns["Carteira2b4"];
                this.columnCarteira2b5 = base.Columns["Carteira2b5"];
                this.columnCarteira2b6 = base.Columns["Carteira2b6"];
                this.columnCarteira2b7 = base.Columns["Carteira2b7"];
                this.columnCarteira2b8 = base.Columns["Carteira2b8"];
                this.columnCarteira2b9 = base.Columns["Carteira2b9"];
                this.columnCarteira2b10 = base.Columns["Carteira2b10"];
                this.columnCarteira2b11 = base.Columns["Carteira2b11"];
                this.columnCarteira2b12 = base.Columns["Carteira2b12"];
                this.columnCarteira2c = base.Columns["Carteira2c"];
                this.columnCarteira2c1 = base.Columns["Carteira2c1"];
                this.columnCarteira2c2 = base.Columns["Carteira2c2"];
                this.columnCarteira2c3 = base.Columns["Carteira2c3"];
                this.columnCarteira2c4 = base.Columns["Carteira2c4"];
                this.columnCarteira2c5 = base.Columns["Carteira2c5"];
                this.columnCarteira2c6 = base.Columns["Carteira2c6"];
                this.columnCarteira2d = base.Columns["Carteira2d"];
                this.columnCarteira2e = base.Columns["Carteira2e"];
                this.columnCarteira2f = base.Columns["Carteira2f"];
                this.columnCarteira2g = base.Columns["Carteira2g"];
                this.columnCarteira2h = base.Columns["Carteira2h"];
                this.columnCarteira2i = base.Columns["Carteira2i"];
                this.columnCarteira2j3 = base.Columns["Carteira2j3"];
                this.columnCarteira2j2 = base.Columns["Carteira2j2"];
                this.columnCarteira2j1 = base.Columns["Carteira2j1"];
                this.columnCarteira2j = base.Columns["Carteira2j"];
                this.columnPosicaoMantidasA = base.Columns["PosicaoMantidasA"];
                this.columnPosicaoMantidasB = base.Columns["PosicaoMantidasB"];
                this.columnPosicaoMantidasC = base.Columns["PosicaoMantidasC"];
                this.columnPosicaoMantidasD = base.Columns["PosicaoMantidasD"];
                this.columnPosicaoMantidasE = base.Columns["PosicaoMantidasE"];
                this.columnPosicaoMantidasF = base.Columns["PosicaoMantidasF"];
                this.columnOutrosAtivos = base.Columns["OutrosAtivos"];
                this.columnOutrosAtivosA = base.Columns["OutrosAtivosA"];
                this.columnOutrosAtivosB = base.Columns["OutrosAtivosB"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            private void InitClass() {
                this.columnValorTotalAtivos = new global::System.Data.DataColumn("ValorTotalAtivos", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValorTotalAtivos);
                this.columnDisponibilidades = new global::System.Data.DataColumn("Disponibilidades", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDisponibilidades);
                this.columnCarteira2 = new global::System.Data.DataColumn("Carteira2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2);
                this.columnCarteira2a = new global::System.Data.DataColumn("Carteira2a", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a);
                this.columnCarteira2a1 = new global::System.Data.DataColumn("Carteira2a1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a1);
                this.columnCarteira2a21 = new global::System.Data.DataColumn("Carteira2a21", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a21);
                this.columnCarteira2a2 = new global::System.Data.DataColumn("Carteira2a2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a2);
                this.columnCarteira2a3 = new global::System.Data.DataColumn("Carteira2a3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a3);
                this.columnCarteira2a4 = new global::System.Data.DataColumn("Carteira2a4", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a4);
                this.columnCarteira2a5 = new global::System.Data.DataColumn("Carteira2a5", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a5);
                this.columnCarteira2a6 = new global::System.Data.DataColumn("Carteira2a6", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a6);
                this.columnCarteira2a7 = new global::System.Data.DataColumn("Carteira2a7", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a7);
                this.columnCarteira2a8 = new global::System.Data.DataColumn("Carteira2a8", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a8);
                this.columnCarteira2a9 = new global::System.Data.DataColumn("Carteira2a9", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a9);
                this.columnCarteira2a10 = new global::System.Data.DataColumn("Carteira2a10", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a10);
                this.columnCarteira2a11 = new global::System.Data.DataColumn("Carteira2a11", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a11);
                this.columnCarteira2a12 = new global::System.Data.DataColumn("Carteira2a12", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2a12);
                this.columnCarteira2b = new global::System.Data.DataColumn("Carteira2b", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b);
                this.columnCarteira2b1 = new global::System.Data.DataColumn("Carteira2b1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b1);
                this.columnCarteira2b2 = new global::System.Data.DataColumn("Carteira2b2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b2);
                this.columnCarteira2b21 = new global::System.Data.DataColumn("Carteira2b21", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b21);
                this.columnCarteira2b3 = new global::System.Data.DataColumn("Carteira2b3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b3);
                this.columnCarteira2b4 = new global::System.Data.DataColumn("Carteira2b4", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b4);
                this.columnCarteira2b5 = new global::System.Data.DataColumn("Carteira2b5", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b5);
                this.columnCarteira2b6 = new global::System.Data.DataColumn("Carteira2b6", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b6);
                this.columnCarteira2b7 = new global::System.Data.DataColumn("Carteira2b7", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b7);
                this.columnCarteira2b8 = new global::System.Data.DataColumn("Carteira2b8", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b8);
                this.columnCarteira2b9 = new global::System.Data.DataColumn("Carteira2b9", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b9);
                this.columnCarteira2b10 = new global::System.Data.DataColumn("Carteira2b10", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b10);
                this.columnCarteira2b11 = new global::System.Data.DataColumn("Carteira2b11", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b11);
                this.columnCarteira2b12 = new global::System.Data.DataColumn("Carteira2b12", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2b12);
                this.columnCarteira2c = new global::System.Data.DataColumn("Carteira2c", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2c);
                this.columnCarteira2c1 = new global::System.Data.DataColumn("Carteira2c1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2c1);
                this.columnCarteira2c2 = new global::System.Data.DataColumn("Carteira2c2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2c2);
                this.columnCarteira2c3 = new global::System.Data.DataColumn("Carteira2c3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2c3);
                this.columnCarteira2c4 = new global::System.Data.DataColumn("Carteira2c4", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2c4);
                this.columnCarteira2c5 = new global::System.Data.DataColumn("Carteira2c5", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2c5);
                this.columnCarteira2c6 = new global::System.Data.DataColumn("Carteira2c6", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2c6);
                this.columnCarteira2d = new global::System.Data.DataColumn("Carteira2d", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2d);
                this.columnCarteira2e = new global::System.Data.DataColumn("Carteira2e", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2e);
                this.columnCarteira2f = new global::System.Data.DataColumn("Carteira2f", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2f);
                this.columnCarteira2g = new global::System.Data.DataColumn("Carteira2g", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2g);
                this.columnCarteira2h = new global::System.Data.DataColumn("Carteira2h", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2h);
                this.columnCarteira2i = new global::System.Data.DataColumn("Carteira2i", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2i);
                this.columnCarteira2j3 = new global::System.Data.DataColumn("Carteira2j3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2j3);
                this.columnCarteira2j2 = new global::System.Data.DataColumn("Carteira2j2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2j2);
                this.columnCarteira2j1 = new global::System.Data.DataColumn("Carteira2j1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2j1);
                this.columnCarteira2j = new global::System.Data.DataColumn("Carteira2j", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCarteira2j);
                this.columnPosicaoMantidasA = new global::System.Data.DataColumn("PosicaoMantidasA", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPosicaoMantidasA);
                this.columnPosicaoMantidasB = new global::System.Data.DataColumn("PosicaoMantidasB", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPosicaoMantidasB);
                this.columnPosicaoMantidasC = new global::System.Data.DataColumn("PosicaoMantidasC", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPosicaoMantidasC);
                this.columnPosicaoMantidasD = new global::System.Data.DataColumn("PosicaoMantidasD", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPosicaoMantidasD);
                this.columnPosicaoMantidasE = new global::System.Data.DataColumn("PosicaoMantidasE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPosicaoMantidasE);
                this.columnPosicaoMantidasF = new global::System.Data.DataColumn("PosicaoMantidasF", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPosicaoMantidasF);
                this.columnOutrosAtivos = new global::System.Data.DataColumn("OutrosAtivos", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutrosAtivos);
                this.columnOutrosAtivosA = new global::System.Data.DataColumn("OutrosAtivosA", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutrosAtivosA);
                this.columnOutrosAtivosB = new global::System.Data.DataColumn("OutrosAtivosB", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutrosAtivosB);
                this.columnValorTotalAtivos.Caption = "Disponibilidades";
                this.columnCarteira2.Caption = "Disponibilidades";
                this.columnCarteira2a.Caption = "Disponibilidades";
                this.columnCarteira2a1.Caption = "Disponibilidades";
                this.columnCarteira2a21.Caption = "Disponibilidades";
                this.columnCarteira2a2.Caption = "Disponibilidades";
                this.columnCarteira2a3.Caption = "Disponibilidades";
                this.columnCarteira2a4.Caption = "Disponibilidades";
                this.columnCarteira2a5.Caption = "Disponibilidades";
                this.columnCarteira2a6.Caption = "Disponibilidades";
                this.columnCarteira2a7.Caption = "Disponibilidades";
                this.columnCarteira2a8.Caption = "Disponibilidades";
                this.columnCarteira2a9.Caption = "Disponibilidades";
                this.columnCarteira2a10.Caption = "Disponibilidades";
                this.columnCarteira2a11.Caption = "Disponibilidades";
                this.columnCarteira2a12.Caption = "Disponibilidades";
                this.columnCarteira2b.Caption = "Disponibilidades";
                this.columnCarteira2b1.Caption = "Disponibilidades";
                this.columnCarteira2b2.Caption = "Disponibilidades";
                this.columnCarteira2b21.Caption = "Disponibilidades";
                this.columnCarteira2b3.Caption = "Disponibilidades";
                this.columnCarteira2b4.Caption = "Disponibilidades";
                this.columnCarteira2b5.Caption = "Disponibilidades";
                this.columnCarteira2b6.Caption = "Disponibilidades";
                this.columnCarteira2b7.Caption = "Disponibilidades";
                this.columnCarteira2b8.Caption = "Disponibilidades";
                this.columnCarteira2b9.Caption = "Disponibilidades";
                this.columnCarteira2b10.Caption = "Disponibilidades";
                this.columnCarteira2b11.Caption = "Disponibilidades";
                this.columnCarteira2b12.Caption = "Disponibilidades";
                this.columnCarteira2c.Caption = "Disponibilidades";
                this.columnCarteira2c1.Caption = "Disponibilidades";
                this.columnCarteira2c2.Caption = "Disponibilidades";
                this.columnCarteira2c3.Caption = "Disponibilidades";
                this.columnCarteira2c4.Caption = "Disponibilidades";
                this.columnCarteira2c5.Caption = "Disponibilidades";
                this.columnCarteira2c6.Caption = "Disponibilidades";
                this.columnCarteira2d.Caption = "Disponibilidades";
                this.columnCarteira2e.Caption = "Disponibilidades";
                this.columnCarteira2f.Caption = "Disponibilidades";
                this.columnCarteira2g.Caption = "Disponibilidades";
                this.columnCarteira2h.Caption = "Disponibilidades";
                this.columnCarteira2i.Caption = "Disponibilidades";
                this.columnCarteira2j3.Caption = "Disponibilidades";
                this.columnCarteira2j2.Caption = "Disponibilidades";
                this.columnCarteira2j1.Caption = "Disponibilidades";
                this.columnCarteira2j.Caption = "Disponibilidades";
                this.columnPosicaoMantidasA.Caption = "Disponibilidades";
                this.columnPosicaoMantidasB.Caption = "Disponibilidades";
                this.columnPosicaoMantidasC.Caption = "Disponibilidades";
                this.columnPosicaoMantidasD.Caption = "Disponibilidades";
                this.columnPosicaoMantidasE.Caption = "Disponibilidades";
                this.columnPosicaoMantidasF.Caption = "Disponibilidades";
                this.columnOutrosAtivos.Caption = "Disponibilidades";
                this.columnOutrosAtivosA.Caption = "Disponibilidades";
                this.columnOutrosAtivosB.Caption = "Disponibilidades";
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public AplicacoesRow NewAplicacoesRow() {
                return ((AplicacoesRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new AplicacoesRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(AplicacoesRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.AplicacoesRowChanged != null)) {
                    this.AplicacoesRowChanged(this, new AplicacoesRowChangeEvent(((AplicacoesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.AplicacoesRowChanging != null)) {
                    this.AplicacoesRowChanging(this, new AplicacoesRowChangeEvent(((AplicacoesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.AplicacoesRowDeleted != null)) {
                    this.AplicacoesRowDeleted(this, new AplicacoesRowChangeEvent(((AplicacoesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.AplicacoesRowDeleting != null)) {
                    this.AplicacoesRowDeleting(this, new AplicacoesRowChangeEvent(((AplicacoesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void RemoveAplicacoesRow(AplicacoesRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                InformeCvm ds = new InformeCvm();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "AplicacoesDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class CarteiraSegmentoDataTable : global::System.Data.TypedTableBase<CarteiraSegmentoRow> {
            
            private global::System.Data.DataColumn columnCarteiraSegmento;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoA;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoB;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoC;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoC1;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoC2;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoC3;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoD;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoD1;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoD2;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoD3;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoD4;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoE;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF1;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF2;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF3;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF4;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF5;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF6;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF7;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoF8;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoG;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoH;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoH1;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoH2;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoI;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoI1;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoI2;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoI3;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoI4;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoJ;
            
            private global::System.Data.DataColumn columnCarteiraSegmentoK;
        }
    }
}

#pragma warning restore 1591
