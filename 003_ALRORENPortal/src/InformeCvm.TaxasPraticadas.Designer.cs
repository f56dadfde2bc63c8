#pragma warning disable 1591

namespace ALROREN.Portal {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class InformeCvm : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class TaxasPraticadasDataTable : global::System.Data.TypedTableBase<TaxasPraticadasRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal void InitVars() {
                this.columnTaxaA1CompraMinima = base.Columns["TaxaA1CompraMinima"];
                this.columnTaxaA1CompraMedia = base.Columns["TaxaA1CompraMedia"];
                this.columnTaxaA1CompraMaxima = base.Columns["TaxaA1CompraMaxima"];
                this.columnTaxaA1VendaMinima = base.Columns["TaxaA1VendaMinima"];
                this.columnTaxaA1VendaMedia = base.Columns["TaxaA1VendaMedia"];
                this.columnTaxaA1VendaMaxima = base.Columns["TaxaA1VendaMaxima"];
                this.columnTaxaA2CompraMinima = base.Columns["TaxaA2CompraMinima"];
                this.columnTaxaA2CompraMedia = base.Columns["TaxaA2CompraMedia"];
                this.columnTaxaA2CompraMaxima = base.Columns["TaxaA2CompraMaxima"];
                this.columnTaxaA2VendaMinima = base.Columns["TaxaA2VendaMinima"];
                this.columnTaxaA2VendaMedia = base.Columns["TaxaA2VendaMedia"];
                this.columnTaxaA2VendaMaxima = base.Columns["TaxaA2VendaMaxima"];
                this.columnTaxaB1CompraMinima = base.Columns["TaxaB1CompraMinima"];
                this.columnTaxaB1CompraMedia = base.Columns["TaxaB1CompraMedia"];
                this.columnTaxaB1CompraMaxima = base.Columns["TaxaB1CompraMaxima"];
                this.columnTaxaB1VendaMinima = base.Columns["TaxaB1VendaMinima"];
                this.columnTaxaB1VendaMedia = base.Columns["TaxaB1VendaMedia"];
                this.columnTaxaB1VendaMaxima = base.Columns["TaxaB1VendaMaxima"];
                this.columnTaxaB2CompraMinima = base.Columns["TaxaB2CompraMinima"];
                this.columnTaxaB2CompraMedia = base.Columns["TaxaB2CompraMedia"];
                this.columnTaxaB2CompraMaxima = base.Columns["TaxaB2CompraMaxima"];
                this.columnTaxaB2VendaMinima = base.Columns["TaxaB2VendaMinima"];
                this.columnTaxaB2VendaMedia = base.Columns["TaxaB2VendaMedia"];
                this.columnTaxaB2VendaMaxima = base.Columns["TaxaB2VendaMaxima"];
                this.columnTaxaC1CompraMinima = base.Columns["TaxaC1CompraMinima"];
                this.columnTaxaC1CompraMedia = base.Columns["TaxaC1CompraMedia"];
                this.columnTaxaC1CompraMaxima = base.Columns["TaxaC1CompraMaxima"];
                this.columnTaxaC1VendaMinima = base.Columns["TaxaC1VendaMinima"];
                this.columnTaxaC1VendaMedia = base.Columns["TaxaC1VendaMedia"];
                this.columnTaxaC1VendaMaxima = base.Columns["TaxaC1VendaMaxima"];
                this.columnTaxaC2CompraMinima = base.Columns["TaxaC2CompraMinima"];
                this.columnTaxaC2CompraMedia = base.Columns["TaxaC2CompraMedia"];
                this.columnTaxaC2CompraMaxima = base.Columns["TaxaC2CompraMaxima"];
                this.columnTaxaC2VendaMinima = base.Columns["TaxaC2VendaMinima"];
                this.columnTaxaC2VendaMedia = base.Columns["TaxaC2VendaMedia"];
                this.columnTaxaC2VendaMaxima = base.Columns["TaxaC2VendaMaxima"];
                this.columnTaxaD1CompraMinima = base.Columns["TaxaD1CompraMinima"];
                this.columnTaxaD1CompraMedia = base.Columns["TaxaD1CompraMedia"];
                this.columnTaxaD1CompraMaxima = base.Columns["TaxaD1CompraMaxima"];
                this.columnTaxaD2VendaMinima = base.Columns["TaxaD2VendaMinima"];
                this.columnTaxaD2VendaMedia = base.Columns["TaxaD2VendaMedia"];
                this.columnTaxaD2VendaMaxima = base.Columns["TaxaD2VendaMaxima"];
                this.columnTaxaE1CompraMinima = base.Columns["TaxaE1CompraMinima"];
                this.columnTaxaE1CompraMedia = base.Columns["TaxaE1CompraMedia"];
                this.columnTaxaE1CompraMaxima = base.Columns["TaxaE1CompraMaxima"];
                this.columnTaxaE1VendaMinima = base.Columns["TaxaE1VendaMinima"];
                this.columnTaxaE1VendaMedia = base.Columns["TaxaE1VendaMedia"];
                this.columnTaxaE1VendaMaxima = base.Columns["TaxaE1VendaMaxima"];
                this.columnTaxaE2CompraMinima = base.Columns["TaxaE2CompraMinima"];
                this.columnTaxaE2CompraMedia = base.Columns["TaxaE2CompraMedia"];
                this.columnTaxaE2CompraMaxima = base.Columns["TaxaE2CompraMaxima"];
                this.columnTaxaE2VendaMinima = base.Columns["TaxaE2VendaMinima"];
                this.columnTaxaE2VendaMedia = base.Columns["TaxaE2VendaMedia"];
                this.columnTaxaE2VendaMaxima = base.Columns["TaxaE2VendaMaxima"];
                this.columnTaxaF1CompraMinima = base.Columns["TaxaF1CompraMinima"];
                this.columnTaxaF1CompraMedia = base.Columns["TaxaF1CompraMedia"];
                this.columnTaxaF1CompraMaxima = base.Columns["TaxaF1CompraMaxima"];
                this.columnTaxaF1VendaMinima = base.Columns["TaxaF1VendaMinima"];
                this.columnTaxaF1VendaMedia = base.Columns["TaxaF1VendaMedia"];
                this.columnTaxaF1VendaMaxima = base.Columns["TaxaF1VendaMaxima"];
                this.columnTaxaF2CompraMinima = base.Columns["TaxaF2CompraMinima"];
                this.columnTaxaF2CompraMedia = base.Columns["TaxaF2CompraMedia"];
                this.columnTaxaF2CompraMaxima = base.Columns["TaxaF2CompraMaxima"];
                this.columnTaxaF2VendaMinima = base.Columns["TaxaF2VendaMinima"];
                this.columnTaxaF2VendaMedia = base.Columns["TaxaF2VendaMedia"];
                this.columnTaxaF2VendaMaxima = base.Columns["TaxaF2VendaMaxima"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            private void InitClass() {
                this.columnTaxaA1CompraMinima = new global::System.Data.DataColumn("TaxaA1CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA1CompraMinima);
                this.columnTaxaA1CompraMedia = new global::System.Data.DataColumn("TaxaA1CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA1CompraMedia);
                this.columnTaxaA1CompraMaxima = new global::System.Data.DataColumn("TaxaA1CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA1CompraMaxima);
                this.columnTaxaA1VendaMinima = new global::System.Data.DataColumn("TaxaA1VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA1VendaMinima);
                this.columnTaxaA1VendaMedia = new global::System.Data.DataColumn("TaxaA1VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA1VendaMedia);
                this.columnTaxaA1VendaMaxima = new global::System.Data.DataColumn("TaxaA1VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA1VendaMaxima);
                this.columnTaxaA2CompraMinima = new global::System.Data.DataColumn("TaxaA2CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA2CompraMinima);
                this.columnTaxaA2CompraMedia = new global::System.Data.DataColumn("TaxaA2CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA2CompraMedia);
                this.columnTaxaA2CompraMaxima = new global::System.Data.DataColumn("TaxaA2CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA2CompraMaxima);
                this.columnTaxaA2VendaMinima = new global::System.Data.DataColumn("TaxaA2VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA2VendaMinima);
                this.columnTaxaA2VendaMedia = new global::System.Data.DataColumn("TaxaA2VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA2VendaMedia);
                this.columnTaxaA2VendaMaxima = new global::System.Data.DataColumn("TaxaA2VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaA2VendaMaxima);
                this.columnTaxaB1CompraMinima = new global::System.Data.DataColumn("TaxaB1CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB1CompraMinima);
                this.columnTaxaB1CompraMedia = new global::System.Data.DataColumn("TaxaB1CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB1CompraMedia);
                this.columnTaxaB1CompraMaxima = new global::System.Data.DataColumn("TaxaB1CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB1CompraMaxima);
                this.columnTaxaB1VendaMinima = new global::System.Data.DataColumn("TaxaB1VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB1VendaMinima);
                this.columnTaxaB1VendaMedia = new global::System.Data.DataColumn("TaxaB1VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB1VendaMedia);
                this.columnTaxaB1VendaMaxima = new global::System.Data.DataColumn("TaxaB1VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB1VendaMaxima);
                this.columnTaxaB2CompraMinima = new global::System.Data.DataColumn("TaxaB2CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB2CompraMinima);
                this.columnTaxaB2CompraMedia = new global::System.Data.DataColumn("TaxaB2CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB2CompraMedia);
                this.columnTaxaB2CompraMaxima = new global::System.Data.DataColumn("TaxaB2CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB2CompraMaxima);
                this.columnTaxaB2VendaMinima = new global::System.Data.DataColumn("TaxaB2VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB2VendaMinima);
                this.columnTaxaB2VendaMedia = new global::System.Data.DataColumn("TaxaB2VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB2VendaMedia);
                this.columnTaxaB2VendaMaxima = new global::System.Data.DataColumn("TaxaB2VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaB2VendaMaxima);
                this.columnTaxaC1CompraMinima = new global::System.Data.DataColumn("TaxaC1CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC1CompraMinima);
                this.columnTaxaC1CompraMedia = new global::System.Data.DataColumn("TaxaC1CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC1CompraMedia);
                this.columnTaxaC1CompraMaxima = new global::System.Data.DataColumn("TaxaC1CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC1CompraMaxima);
                this.columnTaxaC1VendaMinima = new global::System.Data.DataColumn("TaxaC1VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC1VendaMinima);
                this.columnTaxaC1VendaMedia = new global::System.Data.DataColumn("TaxaC1VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC1VendaMedia);
                this.columnTaxaC1VendaMaxima = new global::System.Data.DataColumn("TaxaC1VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC1VendaMaxima);
                this.columnTaxaC2CompraMinima = new global::System.Data.DataColumn("TaxaC2CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC2CompraMinima);
                this.columnTaxaC2CompraMedia = new global::System.Data.DataColumn("TaxaC2CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC2CompraMedia);
                this.columnTaxaC2CompraMaxima = new global::System.Data.DataColumn("TaxaC2CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC2CompraMaxima);
                this.columnTaxaC2VendaMinima = new global::System.Data.DataColumn("TaxaC2VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC2VendaMinima);
                this.columnTaxaC2VendaMedia = new global::System.Data.DataColumn("TaxaC2VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC2VendaMedia);
                this.columnTaxaC2VendaMaxima = new global::System.Data.DataColumn("TaxaC2VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaC2VendaMaxima);
                this.columnTaxaD1CompraMinima = new global::System.Data.DataColumn("TaxaD1CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaD1CompraMinima);
                this.columnTaxaD1CompraMedia = new global::System.Data.DataColumn("TaxaD1CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaD1CompraMedia);
                this.columnTaxaD1CompraMaxima = new global::System.Data.DataColumn("TaxaD1CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaD1CompraMaxima);
                this.columnTaxaD2VendaMinima = new global::System.Data.DataColumn("TaxaD2VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaD2VendaMinima);
                this.columnTaxaD2VendaMedia = new global::System.Data.DataColumn("TaxaD2VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaD2VendaMedia);
                this.columnTaxaD2VendaMaxima = new global::System.Data.DataColumn("TaxaD2VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaD2VendaMaxima);
                this.columnTaxaE1CompraMinima = new global::System.Data.DataColumn("TaxaE1CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE1CompraMinima);
                this.columnTaxaE1CompraMedia = new global::System.Data.DataColumn("TaxaE1CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE1CompraMedia);
                this.columnTaxaE1CompraMaxima = new global::System.Data.DataColumn("TaxaE1CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE1CompraMaxima);
                this.columnTaxaE1VendaMinima = new global::System.Data.DataColumn("TaxaE1VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE1VendaMinima);
                this.columnTaxaE1VendaMedia = new global::System.Data.DataColumn("TaxaE1VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE1VendaMedia);
                this.columnTaxaE1VendaMaxima = new global::System.Data.DataColumn("TaxaE1VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE1VendaMaxima);
                this.columnTaxaE2CompraMinima = new global::System.Data.DataColumn("TaxaE2CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE2CompraMinima);
                this.columnTaxaE2CompraMedia = new global::System.Data.DataColumn("TaxaE2CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE2CompraMedia);
                this.columnTaxaE2CompraMaxima = new global::System.Data.DataColumn("TaxaE2CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE2CompraMaxima);
                this.columnTaxaE2VendaMinima = new global::System.Data.DataColumn("TaxaE2VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE2VendaMinima);
                this.columnTaxaE2VendaMedia = new global::System.Data.DataColumn("TaxaE2VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE2VendaMedia);
                this.columnTaxaE2VendaMaxima = new global::System.Data.DataColumn("TaxaE2VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaE2VendaMaxima);
                this.columnTaxaF1CompraMinima = new global::System.Data.DataColumn("TaxaF1CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF1CompraMinima);
                this.columnTaxaF1CompraMedia = new global::System.Data.DataColumn("TaxaF1CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF1CompraMedia);
                this.columnTaxaF1CompraMaxima = new global::System.Data.DataColumn("TaxaF1CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF1CompraMaxima);
                this.columnTaxaF1VendaMinima = new global::System.Data.DataColumn("TaxaF1VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF1VendaMinima);
                this.columnTaxaF1VendaMedia = new global::System.Data.DataColumn("TaxaF1VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF1VendaMedia);
                this.columnTaxaF1VendaMaxima = new global::System.Data.DataColumn("TaxaF1VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF1VendaMaxima);
                this.columnTaxaF2CompraMinima = new global::System.Data.DataColumn("TaxaF2CompraMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF2CompraMinima);
                this.columnTaxaF2CompraMedia = new global::System.Data.DataColumn("TaxaF2CompraMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF2CompraMedia);
                this.columnTaxaF2CompraMaxima = new global::System.Data.DataColumn("TaxaF2CompraMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF2CompraMaxima);
                this.columnTaxaF2VendaMinima = new global::System.Data.DataColumn("TaxaF2VendaMinima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF2VendaMinima);
                this.columnTaxaF2VendaMedia = new global::System.Data.DataColumn("TaxaF2VendaMedia", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF2VendaMedia);
                this.columnTaxaF2VendaMaxima = new global::System.Data.DataColumn("TaxaF2VendaMaxima", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxaF2VendaMaxima);
                this.columnTaxaA1CompraMinima.Caption = "sds";
                this.columnTaxaA1CompraMedia.Caption = "sds";
                this.columnTaxaA1CompraMaxima.Caption = "sds";
                this.columnTaxaA1VendaMinima.Caption = "sds";
                this.columnTaxaA1VendaMedia.Caption = "sds";
                this.columnTaxaA1VendaMaxima.Caption = "sds";
                this.columnTaxaA2CompraMinima.Caption = "sds";
                this.columnTaxaA2CompraMedia.Caption = "sds";
                this.columnTaxaA2CompraMaxima.Caption = "sds";
                this.columnTaxaA2VendaMinima.Caption = "sds";
                this.columnTaxaA2VendaMedia.Caption = "sds";
                this.columnTaxaA2VendaMaxima.Caption = "sds";
                this.columnTaxaB1CompraMinima.Caption = "sds";
                this.columnTaxaB1CompraMedia.Caption = "sds";
                this.columnTaxaB1CompraMaxima.Caption = "sds";
                this.columnTaxaB1VendaMinima.Caption = "sds";
                this.columnTaxaB1VendaMedia.Caption = "sds";
                this.columnTaxaB1VendaMaxima.Caption = "sds";
                this.columnTaxaB2CompraMinima.Caption = "sds";
                this.columnTaxaB2CompraMedia.Caption = "sds";
                this.columnTaxaB2CompraMaxima.Caption = "sds";
                this.columnTaxaB2VendaMinima.Caption = "sds";
                this.columnTaxaB2VendaMedia.Caption = "sds";
                this.columnTaxaB2VendaMaxima.Caption = "sds";
                this.columnTaxaC1CompraMinima.Caption = "sds";
                this.columnTaxaC1CompraMedia.Caption = "sds";
                this.columnTaxaC1CompraMaxima.Caption = "sds";
                this.columnTaxaC1VendaMinima.Caption = "sds";
                this.columnTaxaC1VendaMedia.Caption = "sds";
                this.columnTaxaC1VendaMaxima.Caption = "sds";
                this.columnTaxaC2CompraMinima.Caption = "sds";
                this.columnTaxaC2CompraMedia.Caption = "sds";
                this.columnTaxaC2CompraMaxima.Caption = "sds";
                this.columnTaxaC2VendaMinima.Caption = "sds";
                this.columnTaxaC2VendaMedia.Caption = "sds";
                this.columnTaxaC2VendaMaxima.Caption = "sds";
                this.columnTaxaD1CompraMinima.Caption = "sds";
                this.columnTaxaD1CompraMedia.Caption = "sds";
                this.columnTaxaD1CompraMaxima.Caption = "sds";
                this.columnTaxaD2VendaMinima.Caption = "sds";
                this.columnTaxaD2VendaMedia.Caption = "sds";
                this.columnTaxaD2VendaMaxima.Caption = "sds";
                this.columnTaxaE1CompraMinima.Caption = "sds";
                this.columnTaxaE1CompraMedia.Caption = "sds";
                this.columnTaxaE1CompraMaxima.Caption = "sds";
                this.columnTaxaE1VendaMinima.Caption = "sds";
                this.columnTaxaE1VendaMedia.Caption = "sds";
                this.columnTaxaE1VendaMaxima.Caption = "sds";
                this.columnTaxaE2CompraMinima.Caption = "sds";
                this.columnTaxaE2CompraMedia.Caption = "sds";
                this.columnTaxaE2CompraMaxima.Caption = "sds";
                this.columnTaxaE2VendaMinima.Caption = "sds";
                this.columnTaxaE2VendaMedia.Caption = "sds";
                this.columnTaxaE2VendaMaxima.Caption = "sds";
                this.columnTaxaF1CompraMinima.Caption = "sds";
                this.columnTaxaF1CompraMedia.Caption = "sds";
                this.columnTaxaF1CompraMaxima.Caption = "sds";
                this.columnTaxaF1VendaMinima.Caption = "sds";
                this.columnTaxaF1VendaMedia.Caption = "sds";
                this.columnTaxaF1VendaMaxima.Caption = "sds";
                this.columnTaxaF2CompraMinima.Caption = "sds";
                this.columnTaxaF2CompraMedia.Caption = "sds";
                this.columnTaxaF2CompraMaxima.Caption = "sds";
                this.columnTaxaF2VendaMinima.Caption = "sds";
                this.columnTaxaF2VendaMedia.Caption = "sds";
                this.columnTaxaF2VendaMaxima.Caption = "sds";
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public TaxasPraticadasRow NewTaxasPraticadasRow() {
                return ((TaxasPraticadasRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TaxasPraticadasRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(TaxasPraticadasRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TaxasPraticadasRowChanged != null)) {
                    this.TaxasPraticadasRowChanged(this, new TaxasPraticadasRowChangeEvent(((TaxasPraticadasRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TaxasPraticadasRowChanging != null)) {
                    this.TaxasPraticadasRowChanging(this, new TaxasPraticadasRowChangeEvent(((TaxasPraticadasRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TaxasPraticadasRowDeleted != null)) {
                    this.TaxasPraticadasRowDeleted(this, new TaxasPraticadasRowChangeEvent(((TaxasPraticadasRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TaxasPraticadasRowDeleting != null)) {
                    this.TaxasPraticadasRowDeleting(this, new TaxasPraticadasRowChangeEvent(((TaxasPraticadasRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void RemoveTaxasPraticadasRow(TaxasPraticadasRow row) {
                this.Rows.Remove(row);
            }
        }
    }
}

#pragma warning restore 1591
