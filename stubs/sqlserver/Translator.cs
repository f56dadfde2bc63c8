// SQL Server stand-in: rewrites T-SQL (parsed by ScriptDom) into SQLite's dialect, and works out the
// T-SQL type of every expression from the declared column types, so that results carry exact types.
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

/// <summary>
/// Src and Scope record each FROM source's alias and typed columns, chained to enclosing queries so
/// that column references resolve outward. Tr walks a ScriptDom tree and emits SQLite text, while
/// each E, Query or Fn call also hands back the T-SQL type it found. Variables become SQLite
/// parameters gathered in Params, and APPLY is rewritten as a join over added key columns.
/// </summary>
sealed class Src { public string Alias; public List<Col> Cols = new(); public TableInfo Table; }
sealed class Scope { public readonly List<Src> Srcs = new(); public readonly Scope Parent; public Scope(Scope p) { Parent = p; } }

sealed class Tr
{
    readonly Session S;
    public readonly Dictionary<string, string> Params = new();   // variable (lower case) -> SQLite parameter name
    public readonly List<string> Assigns = new();                // SELECT @v = ... targets, in order
    public bool ViewBody;
    readonly Dictionary<string, List<Col>> Ctes = new(StringComparer.OrdinalIgnoreCase);
    public Tr(Session s) { S = s; }

    public static string Q(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";
    public static string Lit(string s) => s == null ? "NULL" : "'" + s.Replace("'", "''") + "'";
    public static string Text(TSqlFragment f)
    {
        if (f?.ScriptTokenStream == null) return f?.GetType().Name;
        var sb = new StringBuilder();
        for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex && i < f.ScriptTokenStream.Count; i++) sb.Append(f.ScriptTokenStream[i].Text);
        return sb.ToString();
    }
    public static SqlErr NotSup(TSqlFragment f) => new(40517, $"The SQL Server stand-in does not support {f.GetType().Name}: {Text(f)}");

    // ------------------------------------------------------------ names
    public (string schema, string name) Obj(SchemaObjectName n)
    {
        string name = n.BaseIdentifier.Value, db = n.DatabaseIdentifier?.Value;
        if (name.StartsWith('#') || string.Equals(db, "tempdb", StringComparison.OrdinalIgnoreCase)) return ("temp", name);
        return (S.SchemaOf(string.IsNullOrEmpty(db) ? S.CurDb : db, name), name);
    }
    public string ObjSql((string schema, string name) o) =>
        o.schema == "temp" ? "temp." + Q(o.name) : ViewBody ? Q(o.name) : Q(o.schema) + "." + Q(o.name);

    public static SqlType DT(DataTypeReference d, bool cast = false)
    {
        switch (d)
        {
            case SqlDataTypeReference s:
                {
                    var name = s.SqlDataTypeOption.ToString().ToLowerInvariant();
                    var ps = s.Parameters.Select(p => p is MaxLiteral ? "max" : p.Value).ToList();
                    var t = SqlType.Parse(name + (ps.Count > 0 ? "(" + string.Join(",", ps) + ")" : ""));
                    if (ps.Count == 0 && t.Cat is Cat.Str or Cat.Bin && t.Len == 1 && cast) t.Len = 30;
                    return t;
                }
            case UserDataTypeReference u: return SqlType.Parse(u.Name.BaseIdentifier.Value + (u.Parameters.Count > 0 ? "(" + string.Join(",", u.Parameters.Select(p => p is MaxLiteral ? "max" : p.Value)) + ")" : ""));
            case XmlDataTypeReference: return new SqlType("xml", -1);
        }
        throw NotSup(d);
    }

    // ------------------------------------------------------------ queries
    public string With(WithCtesAndXmlNamespaces w, Scope sc)
    {
        if (w == null || w.CommonTableExpressions.Count == 0) return "";
        var parts = new List<string>();
        foreach (var c in w.CommonTableExpressions)
        {
            var name = c.ExpressionName.Value;
            // a CTE may refer to itself (recursive): type it from the anchor member first
            if (c.QueryExpression is BinaryQueryExpression bq) { Query(bq.FirstQueryExpression, sc, out var anchor); Ctes[name] = Rename(anchor, c.Columns); }
            var q = Query(c.QueryExpression, sc, out var cols);
            Ctes[name] = Rename(cols, c.Columns);
            parts.Add(Q(name) + (c.Columns.Count > 0 ? "(" + string.Join(", ", c.Columns.Select(x => Q(x.Value))) + ")" : "") + " AS (" + q + ")");
        }
        return "WITH " + (parts.Count > 0 && w.CommonTableExpressions.Any(c => Text(c).Contains(c.ExpressionName.Value, StringComparison.OrdinalIgnoreCase) && c.QueryExpression is BinaryQueryExpression) ? "RECURSIVE " : "") + string.Join(", ", parts) + " ";
    }
    static List<Col> Rename(List<Col> cols, IList<Identifier> names) =>
        names.Count == 0 ? cols : cols.Select((c, i) => new Col(i < names.Count ? names[i].Value : c.Name, c.Type)).ToList();

    public string Query(QueryExpression q, Scope parent, out List<Col> cols, List<SqlType> wrap = null)
    {
        switch (q)
        {
            case QuerySpecification qs: return Spec(qs, parent, out cols, wrap);
            case QueryParenthesisExpression p:
                {
                    var inner = Query(p.QueryExpression, parent, out cols, wrap);
                    var tail = OrderLimit(p.OrderByClause, p.OffsetClause, null, new Scope(parent));
                    return tail == "" ? inner : "SELECT * FROM (" + inner + ")" + tail;
                }
            case BinaryQueryExpression b:
                {
                    var l = Member(b.FirstQueryExpression, parent, out cols, wrap);
                    var r = Member(b.SecondQueryExpression, parent, out var rc, wrap);
                    for (int i = 0; i < cols.Count && i < rc.Count; i++) cols[i] = new Col(cols[i].Name, SqlType.Higher(cols[i].Type, rc[i].Type));
                    var op = b.BinaryQueryExpressionType switch { BinaryQueryExpressionType.Union => "UNION", BinaryQueryExpressionType.Except => "EXCEPT", _ => "INTERSECT" } + (b.All ? " ALL" : "");
                    var sc = new Scope(parent);
                    sc.Srcs.Add(new Src { Alias = "", Cols = cols });
                    return l + " " + op + " " + r + OrderLimit(b.OrderByClause, b.OffsetClause, null, sc);
                }
        }
        throw NotSup(q);
    }
    string Member(QueryExpression q, Scope parent, out List<Col> cols, List<SqlType> wrap)
    {
        var s = Query(q, parent, out cols, wrap);
        bool plain = q is QuerySpecification qs && qs.OrderByClause == null && qs.TopRowFilter == null && qs.OffsetClause == null || q is BinaryQueryExpression bq && bq.OrderByClause == null;
        return plain ? s : "SELECT * FROM (" + s + ")";
    }

    string OrderLimit(OrderByClause ob, OffsetClause off, TopRowFilter top, Scope sc)
    {
        var sb = new StringBuilder();
        if (ob != null)
            sb.Append(" ORDER BY ").Append(string.Join(", ", ob.OrderByElements.Select(o => E(o.Expression, sc, out _) + (o.SortOrder == SortOrder.Descending ? " DESC" : ""))));
        if (top != null)
        {
            // TOP ... PERCENT is refused with 40517, and WITH TIES is not looked at, so only n
            // rows come back where SQL Server adds the rows tied with the last one.
            if (top.Percent) throw NotSup(top);
            sb.Append(" LIMIT ").Append(E(top.Expression, sc, out _));
        }
        else if (off != null)
            sb.Append(" LIMIT ").Append(off.FetchExpression == null ? "-1" : E(off.FetchExpression, sc, out _)).Append(" OFFSET ").Append(E(off.OffsetExpression, sc, out _));
        return sb.ToString();
    }

    string Spec(QuerySpecification qs, Scope parent, out List<Col> cols, List<SqlType> wrap)
    {
        var sc = new Scope(parent);
        string from = qs.FromClause == null ? "" : " FROM " + string.Join(", ", qs.FromClause.TableReferences.Select(t => From(t, sc)));
        cols = new List<Col>();
        var items = new List<string>();
        foreach (var el in qs.SelectElements)
        {
            switch (el)
            {
                case SelectScalarExpression se:
                    {
                        var e = E(se.Expression, sc, out var t);
                        var cr = se.Expression as ColumnReferenceExpression;
                        string name = se.ColumnName?.Value ?? (cr?.MultiPartIdentifier != null ? cr.MultiPartIdentifier.Identifiers.Last().Value : "");
                        if (wrap != null && cols.Count < wrap.Count) e = Assign(e, t, se.Expression, wrap[cols.Count]);
                        items.Add(e + (name != "" ? " AS " + Q(name) : ""));
                        cols.Add(new Col(name, t, cr != null && Find(sc, cr, out var c) != null && c?.Identity == true));
                        break;
                    }
                case SelectStarExpression st:
                    {
                        var q = st.Qualifier?.Identifiers.Last().Value;
                        foreach (var s in sc.Srcs.Where(s => q == null || s.Alias.Equals(q, StringComparison.OrdinalIgnoreCase)))
                            foreach (var c in s.Cols)
                            {
                                var e = Q(s.Alias) + "." + Q(c.Name);
                                if (wrap != null && cols.Count < wrap.Count) e = Assign(e, c.Type, null, wrap[cols.Count]);
                                items.Add(e + " AS " + Q(c.Name)); cols.Add(c);
                            }
                        break;
                    }
                case SelectSetVariable sv:
                    {
                        Assigns.Add(sv.Variable.Name.ToLowerInvariant());
                        var e = E(sv.Expression, sc, out var t);
                        if (sv.AssignmentKind != AssignmentKind.Equals) throw NotSup(sv);
                        items.Add(e); cols.Add(new Col("", t));
                        break;
                    }
                default: throw NotSup(el);
            }
        }
        if (items.Count == 0) items.Add("*");
        applies.TryGetValue(qs, out var apply);
        if (apply != null)
        {
            var keySql = apply.Keys.Select(k => k.inner != null ? E(k.inner, sc, out _) : Q(k.via) + "." + Q(k.name)).ToList();
            items.AddRange(keySql.Select((k, i) => k + " AS " + Q(apply.Keys[i].name)));
            if (apply.RowNumber)
                items.Add("row_number() OVER (PARTITION BY " + string.Join(", ", keySql)
                          + (qs.OrderByClause == null ? "" : " ORDER BY " + string.Join(", ", qs.OrderByClause.OrderByElements.Select(o => E(o.Expression, sc, out _) + (o.SortOrder == SortOrder.Descending ? " DESC" : "")))) + ") AS \"__rn\"");
        }
        if (qs.ForClause != null)
        {
            // FOR XML PATH('') over one unnamed column: the classic string concatenation
            if (qs.ForClause is XmlForClause x && x.Options.Count == 1 && x.Options[0].OptionKind == XmlForClauseOptions.Path && (x.Options[0].Value == null || x.Options[0].Value.Value == "") && items.Count == 1)
            {
                // The values are joined as they are, with no escaping of &, < or >, which SQL
                // Server's FOR XML PATH('') writes as entities. Any other FOR XML or FOR JSON form
                // is refused.
                var inner = "SELECT " + items[0] + " AS \"v\"" + from + Where(qs, sc) + OrderLimit(qs.OrderByClause, qs.OffsetClause, qs.TopRowFilter, sc);
                cols = new List<Col> { new Col("", SqlType.NVar()) };
                return "SELECT group_concat(\"v\", '') FROM (" + inner + ")";
            }
            throw NotSup(qs.ForClause);
        }
        var sb = new StringBuilder("SELECT ");
        if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
        sb.Append(string.Join(", ", items)).Append(from).Append(Where(qs, sc));
        // Only plain expressions may be grouped. ROLLUP, CUBE and GROUPING SETS are refused,
        // though SQL Server accepts them.
        if (qs.GroupByClause != null)
            sb.Append(" GROUP BY ").Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g => g is ExpressionGroupingSpecification eg ? E(eg.Expression, sc, out _) : throw NotSup(g))));
        if (qs.HavingClause != null) sb.Append(" HAVING ").Append(B(qs.HavingClause.SearchCondition, sc));
        // ORDER BY may name the select list's aliases
        var osc = new Scope(sc);
        osc.Srcs.Add(new Src { Alias = "", Cols = cols });
        if (apply?.RowNumber != true) sb.Append(OrderLimit(qs.OrderByClause, qs.OffsetClause, qs.TopRowFilter, osc));
        return sb.ToString();
    }
    string Where(QuerySpecification qs, Scope sc)
    {
        if (qs.WhereClause?.SearchCondition == null) return "";
        if (!applies.TryGetValue(qs, out var ai) || ai.Skip.Count == 0) return " WHERE " + B(qs.WhereClause.SearchCondition, sc);
        var rest = Conj(qs.WhereClause.SearchCondition).Where(c => !ai.Skip.Contains(c)).Select(c => "(" + B(c, sc) + ")").ToList();
        return rest.Count == 0 ? "" : " WHERE " + string.Join(" AND ", rest);
    }

    // ------------------------------------------------------------ CROSS/OUTER APPLY
    // SQLite has no LATERAL: the applied query's correlated equalities become join keys (exposed as
    // __kN columns) and its TOP n becomes ROW_NUMBER() per key.
    sealed class ApplyInfo { public HashSet<BooleanExpression> Skip = new(); public List<(string name, ScalarExpression inner, string via)> Keys = new(); public bool RowNumber; }
    readonly Dictionary<QuerySpecification, ApplyInfo> applies = new();
    int keyCount;

    static IEnumerable<BooleanExpression> Conj(BooleanExpression b)
    {
        if (b is BooleanBinaryExpression bb && bb.BinaryExpressionType == BooleanBinaryExpressionType.And) return Conj(bb.FirstExpression).Concat(Conj(bb.SecondExpression));
        if (b is BooleanParenthesisExpression p) return Conj(p.Expression);
        return new[] { b };
    }
    sealed class RefVisitor : TSqlFragmentVisitor { public readonly List<ColumnReferenceExpression> Refs = new(); public override void Visit(ColumnReferenceExpression n) => Refs.Add(n); }
    static List<string> Quals(TSqlFragment f)
    {
        var v = new RefVisitor(); f.Accept(v);
        return v.Refs.Select(r => r.MultiPartIdentifier?.Identifiers is { Count: > 1 } ids ? ids[ids.Count - 2].Value : "").ToList();
    }
    static void Aliases(TableReference t, HashSet<string> into)
    {
        switch (t)
        {
            case NamedTableReference n: into.Add(n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value); break;
            case TableReferenceWithAlias a when a.Alias != null: into.Add(a.Alias.Value); break;
            case JoinTableReference j: Aliases(j.FirstTableReference, into); Aliases(j.SecondTableReference, into); break;
            case JoinParenthesisTableReference jp: Aliases(jp.Join, into); break;
        }
    }

    List<(string name, ScalarExpression outer)> Decorrelate(QuerySpecification qs, HashSet<string> outer)
    {
        var ai = new ApplyInfo(); applies[qs] = ai;
        var res = new List<(string, ScalarExpression)>();
        var inner = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (qs.FromClause != null) foreach (var t in qs.FromClause.TableReferences) Aliases(t, inner);
        bool IsOuter(TSqlFragment f) { var q = Quals(f); return q.Count > 0 && q.All(x => x != "" && !inner.Contains(x) && outer.Contains(x)); }
        bool IsInner(TSqlFragment f) => Quals(f).All(x => x == "" || inner.Contains(x) || !outer.Contains(x));
        if (qs.WhereClause?.SearchCondition != null)
            foreach (var c in Conj(qs.WhereClause.SearchCondition))
            {
                if (IsInner(c)) continue;
                // A correlated condition that is not an equality between an outer and an inner
                // expression is refused, while SQL Server's APPLY accepts any correlation.
                if (c is not BooleanComparisonExpression { ComparisonType: BooleanComparisonType.Equals } cmp) throw NotSup(c);
                ScalarExpression i, o;
                if (IsOuter(cmp.FirstExpression) && IsInner(cmp.SecondExpression)) { o = cmp.FirstExpression; i = cmp.SecondExpression; }
                else if (IsOuter(cmp.SecondExpression) && IsInner(cmp.FirstExpression)) { o = cmp.SecondExpression; i = cmp.FirstExpression; }
                else throw NotSup(c);
                var name = "__k" + keyCount++;
                ai.Skip.Add(c); ai.Keys.Add((name, i, null)); res.Add((name, o));
            }
        if (qs.FromClause?.TableReferences.Count == 1 && qs.FromClause.TableReferences[0] is QueryDerivedTable qd && qd.QueryExpression is QuerySpecification nested)
            foreach (var (n, o) in Decorrelate(nested, outer)) { ai.Keys.Add((n, null, qd.Alias.Value)); res.Add((n, o)); }
        return res;
    }

    string Apply(UnqualifiedJoin uj, Scope sc)
    {
        var left = From(uj.FirstTableReference, sc);
        // Only a parenthesised SELECT may be applied. APPLY over a table-valued function, which
        // SQL Server allows, is refused.
        if (uj.SecondTableReference is not QueryDerivedTable qd || qd.QueryExpression is not QuerySpecification qs) throw NotSup(uj);
        var outer = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (var s = sc; s != null; s = s.Parent) foreach (var src in s.Srcs) outer.Add(src.Alias);
        var keys = Decorrelate(qs, outer);
        var ai = applies[qs];
        ai.RowNumber = qs.TopRowFilter != null && keys.Count > 0;
        var sub = Query(qs, sc.Parent, out var cols);
        var alias = qd.Alias.Value;
        sc.Srcs.Add(new Src { Alias = alias, Cols = cols });
        var on = keys.Select(k => Q(alias) + "." + Q(k.name) + " = " + E(k.outer, sc, out _)).ToList();
        if (ai.RowNumber) on.Add(Q(alias) + ".\"__rn\" <= " + E(qs.TopRowFilter.Expression, sc, out _));
        return left + (uj.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply ? " INNER JOIN (" : " LEFT JOIN (") + sub + ") AS " + Q(alias) + " ON " + (on.Count == 0 ? "1" : string.Join(" AND ", on));
    }

    public string From(TableReference tr, Scope sc)
    {
        switch (tr)
        {
            case NamedTableReference nt:
                {
                    var n = nt.SchemaObject;
                    var alias = nt.Alias?.Value;
                    var schema = n.SchemaIdentifier?.Value;
                    if (schema != null && (schema.Equals("sys", StringComparison.OrdinalIgnoreCase) || schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
                    {
                        var (sql, cols) = S.SysView(schema.ToLowerInvariant() + "." + n.BaseIdentifier.Value.ToLowerInvariant(), n.DatabaseIdentifier?.Value);
                        alias ??= n.BaseIdentifier.Value;
                        sc.Srcs.Add(new Src { Alias = alias, Cols = cols });
                        return "(" + sql + ") AS " + Q(alias);
                    }
                    if (n.DatabaseIdentifier == null && schema == null && Ctes.TryGetValue(n.BaseIdentifier.Value, out var cc))
                    {
                        alias ??= n.BaseIdentifier.Value;
                        sc.Srcs.Add(new Src { Alias = alias, Cols = cc });
                        return Q(n.BaseIdentifier.Value) + " AS " + Q(alias);
                    }
                    var o = Obj(n);
                    var ti = S.Table(o.schema, o.name);
                    alias ??= o.name;
                    sc.Srcs.Add(new Src { Alias = alias, Table = ti, Cols = ti?.Cols.Select(c => new Col(c.Name, c.Type, c.Type?.Identity == true)).ToList() ?? new() });
                    return ObjSql(o) + " AS " + Q(alias);
                }
            case QueryDerivedTable qd:
                {
                    var sql = Query(qd.QueryExpression, sc.Parent, out var cols);
                    var alias = qd.Alias?.Value ?? "";
                    sc.Srcs.Add(new Src { Alias = alias, Cols = Rename(cols, qd.Columns) });
                    if (qd.Columns.Count > 0)
                        sql = "WITH \"__d\"(" + string.Join(", ", qd.Columns.Select(c => Q(c.Value))) + ") AS (" + sql + ") SELECT * FROM \"__d\"";
                    return "(" + sql + ") AS " + Q(alias);
                }
            case InlineDerivedTable it:
                {
                    var rows = it.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(v => E(v, sc, out _))) + ")").ToList();
                    // Column types come from the first row alone, where SQL Server takes the type
                    // of highest precedence over all rows: VALUES (1), (2.5) is typed int here and
                    // numeric in SQL Server.
                    var types = it.RowValues[0].ColumnValues.Select(v => { E(v, sc, out var t); return t; }).ToList();
                    var alias = it.Alias.Value;
                    sc.Srcs.Add(new Src { Alias = alias, Cols = it.Columns.Select((c, i) => new Col(c.Value, types[i])).ToList() });
                    return "(SELECT " + string.Join(", ", it.Columns.Select((c, i) => "column" + (i + 1) + " AS " + Q(c.Value))) + " FROM (VALUES " + string.Join(", ", rows) + ")) AS " + Q(alias);
                }
            case QualifiedJoin qj:
                {
                    var l = From(qj.FirstTableReference, sc);
                    var r = From(qj.SecondTableReference, sc);
                    var kind = qj.QualifiedJoinType switch { QualifiedJoinType.Inner => "INNER JOIN", QualifiedJoinType.LeftOuter => "LEFT JOIN", QualifiedJoinType.RightOuter => "RIGHT JOIN", _ => "FULL JOIN" };
                    return l + " " + kind + " " + r + " ON " + B(qj.SearchCondition, sc);
                }
            case UnqualifiedJoin uj:
                {
                    if (uj.UnqualifiedJoinType is UnqualifiedJoinType.CrossApply or UnqualifiedJoinType.OuterApply) return Apply(uj, sc);
                    if (uj.UnqualifiedJoinType != UnqualifiedJoinType.CrossJoin) throw NotSup(uj);
                    return From(uj.FirstTableReference, sc) + " CROSS JOIN " + From(uj.SecondTableReference, sc);
                }
            case JoinParenthesisTableReference jp: return "(" + From(jp.Join, sc) + ")";
            case VariableTableReference vt:
                {
                    var name = "@" + vt.Variable.Name.TrimStart('@').ToLowerInvariant();
                    var ti = S.Table("temp", name) ?? throw new SqlErr(1087, $"Must declare the table variable \"{vt.Variable.Name}\".");
                    var alias = vt.Alias?.Value ?? name;
                    sc.Srcs.Add(new Src { Alias = alias, Table = ti, Cols = ti.Cols.Select(c => new Col(c.Name, c.Type)).ToList() });
                    return "temp." + Q(name) + " AS " + Q(alias);
                }
        }
        throw NotSup(tr);
    }

    // ------------------------------------------------------------ columns
    static Src Find(Scope sc, ColumnReferenceExpression c, out Col col)
    {
        col = null;
        var ids = c.MultiPartIdentifier?.Identifiers;
        if (ids == null || ids.Count == 0) return null;
        var name = ids.Last().Value;
        var qual = ids.Count > 1 ? ids[ids.Count - 2].Value : null;
        for (var s = sc; s != null; s = s.Parent)
            foreach (var src in s.Srcs)
            {
                if (qual != null && !src.Alias.Equals(qual, StringComparison.OrdinalIgnoreCase)) continue;
                var hit = src.Cols.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (hit != null) { col = hit; return src; }
                if (qual != null && src.Table == null && src.Cols.Count == 0) return src;
            }
        return null;
    }

    string Param(string var, out SqlType t)
    {
        var name = var.ToLowerInvariant();
        if (!S.Vars.TryGetValue(name, out var v)) throw new SqlErr(137, $"Must declare the scalar variable \"{var}\".");
        t = v.Type;
        if (!Params.TryGetValue(name, out var p)) Params[name] = p = "@v" + Params.Count;
        return p;
    }

    // ------------------------------------------------------------ scalar expressions
    public string E(ScalarExpression e, Scope sc, out SqlType t)
    {
        t = null;
        switch (e)
        {
            case ColumnReferenceExpression c:
                {
                    if (c.ColumnType == ColumnType.Wildcard) return "*";
                    if (c.MultiPartIdentifier == null) throw NotSup(c);
                    var ids = c.MultiPartIdentifier.Identifiers;
                    var src = Find(sc, c, out var col);
                    t = col?.Type;
                    if (ids.Count == 1) return Q(ids[0].Value);
                    return (src != null && src.Alias == "" ? "" : Q(src?.Alias ?? ids[ids.Count - 2].Value) + ".") + Q(ids.Last().Value);
                }
            case IntegerLiteral i:
                // An integer literal beyond the int range is typed bigint, while SQL Server types
                // it numeric, for example 3000000000 as numeric(10,0).
                t = long.TryParse(i.Value, out var iv) && iv is >= int.MinValue and <= int.MaxValue ? new SqlType("int") : new SqlType("bigint");
                return i.Value;
            case NumericLiteral n:
                {
                    var v = n.Value.TrimStart('+');
                    int dot = v.IndexOf('.');
                    int scale = dot < 0 ? 0 : v.Length - dot - 1, digits = v.Count(char.IsDigit);
                    t = new SqlType("decimal", 0, Math.Max(1, Math.Min(38, digits)), scale);
                    return v.StartsWith('.') ? "0" + v : v.EndsWith('.') ? v + "0" : v;
                }
            case RealLiteral r: t = new SqlType("float"); return r.Value;
            case MoneyLiteral m: t = new SqlType("money"); return m.Value.TrimStart('$');
            case StringLiteral s: t = new SqlType(s.IsNational ? "nvarchar" : "varchar", Math.Max(1, s.Value.Length)); return Lit(s.Value);
            case NullLiteral: t = SqlType.NullT; return "NULL";
            // An odd number of hex digits gets a trailing 0 here, so 0x123 becomes bytes 12 30,
            // while SQL Server pads in front and gives 0x0123.
            case BinaryLiteral bl: t = new SqlType("varbinary", Math.Max(1, (bl.Value.Length - 2) / 2)); return "X'" + bl.Value[2..] + (bl.Value.Length % 2 == 1 ? "0" : "") + "'";
            case VariableReference vr: return Param(vr.Name, out t);
            case GlobalVariableExpression g: return Global(g, out t);
            case ParenthesisExpression p: return "(" + E(p.Expression, sc, out t) + ")";
            case UnaryExpression u:
                {
                    var x = E(u.Expression, sc, out t);
                    return u.UnaryExpressionType switch { UnaryExpressionType.Negative => "(-" + x + ")", UnaryExpressionType.Positive => x, _ => "(~" + x + ")" };
                }
            case BinaryExpression b: return Binary(b, sc, out t);
            case FunctionCall f: return Fn(f, sc, out t);
            case LeftFunctionCall lf: { var a = E(lf.Parameters[0], sc, out t); return "substr(" + a + ", 1, " + E(lf.Parameters[1], sc, out _) + ")"; }
            case RightFunctionCall rf: { var a = E(rf.Parameters[0], sc, out t); return "t_right(" + a + ", " + E(rf.Parameters[1], sc, out _) + ")"; }
            case CastCall cc: return Convert(cc.Parameter, cc.DataType, null, false, sc, out t);
            case ConvertCall cv: return Convert(cv.Parameter, cv.DataType, cv.Style, false, sc, out t);
            case TryCastCall tc: return Convert(tc.Parameter, tc.DataType, null, true, sc, out t);
            case TryConvertCall tv: return Convert(tv.Parameter, tv.DataType, tv.Style, true, sc, out t);
            case SearchedCaseExpression sce:
                {
                    var sb = new StringBuilder("CASE");
                    foreach (var w in sce.WhenClauses) { sb.Append(" WHEN ").Append(B(w.WhenExpression, sc)).Append(" THEN ").Append(E(w.ThenExpression, sc, out var wt)); t = SqlType.Higher(t, wt); }
                    if (sce.ElseExpression != null) { sb.Append(" ELSE ").Append(E(sce.ElseExpression, sc, out var et)); t = SqlType.Higher(t, et); }
                    return sb.Append(" END").ToString();
                }
            case SimpleCaseExpression sce:
                {
                    var sb = new StringBuilder("CASE ").Append(E(sce.InputExpression, sc, out var it));
                    foreach (var w in sce.WhenClauses)
                    {
                        var we = E(w.WhenExpression, sc, out var wht);
                        if (it?.Cat == Cat.Date) we = DateFix(we, wht, w.WhenExpression);
                        sb.Append(" WHEN ").Append(we).Append(" THEN ").Append(E(w.ThenExpression, sc, out var wt)); t = SqlType.Higher(t, wt);
                    }
                    if (sce.ElseExpression != null) { sb.Append(" ELSE ").Append(E(sce.ElseExpression, sc, out var et)); t = SqlType.Higher(t, et); }
                    return sb.Append(" END").ToString();
                }
            case IIfCall ii:
                {
                    var a = E(ii.ThenExpression, sc, out var at); var b2 = E(ii.ElseExpression, sc, out var bt);
                    t = SqlType.Higher(at, bt);
                    return "CASE WHEN " + B(ii.Predicate, sc) + " THEN " + a + " ELSE " + b2 + " END";
                }
            case CoalesceExpression co:
                {
                    var parts = new List<string>();
                    foreach (var x in co.Expressions) { parts.Add(E(x, sc, out var xt)); t = SqlType.Higher(t, xt); }
                    return "coalesce(" + string.Join(", ", parts) + ")";
                }
            case NullIfExpression ni: return "nullif(" + E(ni.FirstExpression, sc, out t) + ", " + E(ni.SecondExpression, sc, out _) + ")";
            case ScalarSubquery ss:
                {
                    var q = Query(ss.QueryExpression, sc, out var cols);
                    t = cols.Count > 0 ? cols[0].Type : null;
                    return "(" + q + ")";
                }
            case ParameterlessCall pc:
                if (pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp) { t = new SqlType("datetime"); return Now(true); }
                t = SqlType.NVar(128); return Lit(S.User);
        }
        throw NotSup(e);
    }

    static string Now(bool local) => "strftime('%Y-%m-%d %H:%M:%f','now'" + (local ? ",'localtime'" : "") + ")";

    string Global(GlobalVariableExpression g, out SqlType t)
    {
        t = new SqlType("int");
        switch (g.Name.ToUpperInvariant())
        {
            case "@@ROWCOUNT": return S.RowCount.ToString(CultureInfo.InvariantCulture);
            case "@@TRANCOUNT": return S.TranCount.ToString(CultureInfo.InvariantCulture);
            case "@@ERROR": return S.LastError.ToString(CultureInfo.InvariantCulture);
            case "@@SPID": t = new SqlType("smallint"); return S.Spid.ToString(CultureInfo.InvariantCulture);
            // @@IDENTITY and SCOPE_IDENTITY() both read S.Identity. SQL Server tells them apart
            // when a trigger inserts into another table with an identity column.
            case "@@IDENTITY": t = new SqlType("numeric", 0, 38, 0); return S.Identity?.ToString(CultureInfo.InvariantCulture) ?? "NULL";
            // These are fixed: @@FETCH_STATUS is always -1 and @@DATEFIRST always 7, whatever
            // FETCH or SET DATEFIRST has run, where SQL Server reports the current state.
            case "@@FETCH_STATUS": return "-1";
            case "@@DATEFIRST": return "7";
            case "@@MAX_PRECISION": return "38";
            case "@@VERSION": t = SqlType.NVar(300); return Lit("Microsoft SQL Server 2022 (RTM) - 16.0.4096.0 (X64) stand-in on SQLite");
            case "@@SERVERNAME": t = SqlType.NVar(128); return Lit("STANDIN");
            case "@@LANGUAGE": t = SqlType.NVar(128); return Lit("us_english");
        }
        throw NotSup(g);
    }

    string Binary(BinaryExpression b, Scope sc, out SqlType t)
    {
        var l = E(b.FirstExpression, sc, out var lt);
        var r = E(b.SecondExpression, sc, out var rt);
        bool ls = lt?.Cat == Cat.Str, rs = rt?.Cat == Cat.Str;
        bool lNum = lt != null && lt.IsNumeric, rNum = rt != null && rt.IsNumeric;
        switch (b.BinaryExpressionType)
        {
            case BinaryExpressionType.Add:
                if ((ls || rs) && !lNum && !rNum) { t = SqlType.Higher(ls ? lt : null, rs ? rt : null); t = new SqlType(t.Name, -1); return "(" + l + " || " + r + ")"; }
                // Adding or subtracting a number is accepted for every date type. SQL Server
                // allows it only for datetime and smalldatetime and raises an operand type clash
                // for date, datetime2 and datetimeoffset.
                if (lt?.Cat == Cat.Date && rNum) { t = lt; return "t_dateadd('day', " + r + ", " + l + ")"; }
                t = Arith(lt, rt, '+'); return "(" + l + " + " + r + ")";
            case BinaryExpressionType.Subtract:
                if (lt?.Cat == Cat.Date && rNum) { t = lt; return "t_dateadd('day', -(" + r + "), " + l + ")"; }
                t = Arith(lt, rt, '-'); return "(" + l + " - " + r + ")";
            case BinaryExpressionType.Multiply: t = Arith(lt, rt, '*'); return "(" + l + " * " + r + ")";
            case BinaryExpressionType.Divide:
                t = Arith(lt, rt, '/');
                // Any division whose type is not an integer is done in SQLite floating point, so a
                // decimal quotient can differ in its last digits from SQL Server's exact decimal
                // result.
                return t != null && t.Cat == Cat.Int ? "(" + l + " / t_nz(" + r + "))" : "(" + l + " * 1.0 / t_nz(" + r + "))";
            case BinaryExpressionType.Modulo: t = Arith(lt, rt, '%'); return "(" + l + " % t_nz(" + r + "))";
            case BinaryExpressionType.BitwiseAnd: t = lt ?? rt; return "(" + l + " & " + r + ")";
            case BinaryExpressionType.BitwiseOr: t = lt ?? rt; return "(" + l + " | " + r + ")";
            case BinaryExpressionType.BitwiseXor: t = lt ?? rt; return "((" + l + " | " + r + ") - (" + l + " & " + r + "))";
        }
        throw NotSup(b);
    }

    static SqlType Arith(SqlType a, SqlType b, char op)
    {
        if (a == null || a.Cat is Cat.Null or Cat.Str) a = b; else if (b == null || b.Cat is Cat.Null or Cat.Str) b = a;
        if (a == null) return null;
        if (a.Cat == Cat.Float || b.Cat == Cat.Float) return new SqlType("float");
        if (a.Cat is Cat.Int or Cat.Bit && b.Cat is Cat.Int or Cat.Bit) { var h = SqlType.Higher(a, b); return h.Cat == Cat.Bit ? new SqlType("int") : h; }
        if (a.Cat == Cat.Money && b.Cat is Cat.Money or Cat.Int or Cat.Bit && op != '/') return new SqlType("money");
        if (!(a.IsNumeric && b.IsNumeric)) return SqlType.Higher(a, b);
        var (p1, s1) = a.PS; var (p2, s2) = b.PS;
        int p, s;
        switch (op)
        {
            case '*': p = p1 + p2 + 1; s = s1 + s2; break;
            case '/': s = Math.Max(6, s1 + p2 + 1); p = p1 - s1 + s2 + s; break;
            case '%': s = Math.Max(s1, s2); p = Math.Min(p1 - s1, p2 - s2) + s; break;
            default: s = Math.Max(s1, s2); p = Math.Max(p1 - s1, p2 - s2) + s + 1; break;
        }
        if (p > 38) { int d = p - 38; s = Math.Max(Math.Min(s, 6), s - d); p = 38; }
        return new SqlType("decimal", 0, p, s);
    }

    string Convert(ScalarExpression x, DataTypeReference dt, ScalarExpression style, bool tryMode, Scope sc, out SqlType t)
    {
        t = DT(dt, true);
        var v = E(x, sc, out var vt);
        if (x is NullLiteral) return "NULL";
        if (x is IntegerLiteral il && t.Cat is Cat.Int or Cat.Bit && style == null) return t.Cat == Cat.Bit ? (il.Value.Trim('0') == "" ? "0" : "1") : il.Value;
        if (x is StringLiteral sl && t.Cat == Cat.Date && style == null && !tryMode && t.Name != "date" && Conv.ParseDate(sl.Value) is DateTime d && Conv.Fits(d, t)) return Lit(Conv.Canon(d));
        var st = style == null ? "0" : E(style, sc, out _);
        return (tryMode ? "t_trycv(" : "t_cv(") + v + ", " + Lit(t.Decl()) + ", " + st + ", " + Lit(vt?.Decl() ?? "") + ")";
    }

    // A value stored into a column of type target (INSERT, UPDATE, SET @v): dates, bits, guids normalised.
    // A date literal outside datetime's range is left to t_cv, which fails when it is evaluated.
    public string Assign(string sql, SqlType vt, ScalarExpression x, SqlType target)
    {
        if (target == null || x is NullLiteral) return sql;
        var c = target.Cat;
        if (x is StringLiteral sl && c == Cat.Date && target.Name != "date" && Conv.ParseDate(sl.Value) is DateTime d && Conv.Fits(d, target)) return Lit(Conv.Canon(d));
        if (c is Cat.Date or Cat.Bit or Cat.Guid or Cat.Time || c == Cat.Int && vt != null && vt.Cat is Cat.Float or Cat.Dec or Cat.Money or Cat.Str)
        {
            if (vt != null && vt.Cat == c && (c != Cat.Date || vt.Name == target.Name || (vt.Name == "date") == (target.Name == "date") && target.Name is not ("datetime" or "smalldatetime"))) return sql;
            return "t_cv(" + sql + ", " + Lit(target.Decl()) + ", 0, " + Lit(vt?.Decl() ?? "") + ")";
        }
        return sql;
    }

    string DateFix(string sql, SqlType t, ScalarExpression x)
    {
        if (t?.Cat == Cat.Date) return sql;
        if (x is StringLiteral sl) return Lit(Conv.DateText(sl.Value));
        if (t == null || t.Cat is Cat.Str or Cat.Null) return "t_dt(" + sql + ")";
        return sql;
    }

    static string Part(ScalarExpression p) => p switch
    {
        ColumnReferenceExpression c => c.MultiPartIdentifier.Identifiers.Last().Value.ToLowerInvariant(),
        StringLiteral s => s.Value.ToLowerInvariant(),
        IdentifierLiteral il => il.Value.ToLowerInvariant(),
        _ => throw NotSup(p),
    };

    string Fn(FunctionCall f, Scope sc, out SqlType t)
    {
        t = null;
        // T-SQL needs a schema for a user-defined scalar function call, as in dbo.f(x), so every
        // such call is refused here.
        if (f.CallTarget != null) throw NotSup(f);
        var name = f.FunctionName.Value.ToUpperInvariant();
        var ps = f.Parameters;
        var types = new SqlType[ps.Count];
        string A(int i) => E(ps[i], sc, out types[i]);
        string All(int from = 0) => string.Join(", ", Enumerable.Range(from, ps.Count - from).Select(A));
        string over = "";
        if (f.OverClause != null)
        {
            var oc = f.OverClause;
            var parts = new List<string>();
            if (oc.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", oc.Partitions.Select(x => E(x, sc, out _))));
            if (oc.OrderByClause != null) parts.Add("ORDER BY " + string.Join(", ", oc.OrderByClause.OrderByElements.Select(o => E(o.Expression, sc, out _) + (o.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            // Any ROWS or RANGE frame is dropped, so SQLite's default frame applies instead of the
            // written one.
            over = " OVER (" + string.Join(" ", parts) + ")";
        }
        string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
        switch (name)
        {
            case "COUNT": case "COUNT_BIG":
                t = new SqlType(name == "COUNT" ? "int" : "bigint");
                return "count(" + distinct + (ps.Count == 0 ? "*" : A(0)) + ")" + over;
            case "SUM": case "AVG": case "MIN": case "MAX":
                {
                    var a = A(0); var at = types[0];
                    t = at;
                    if (name == "SUM" && at?.Cat == Cat.Dec) t = new SqlType("decimal", 0, 38, at.Scale);
                    if (name == "AVG" && at?.Cat == Cat.Dec) t = new SqlType("decimal", 0, 38, Math.Max(6, at.Scale));
                    if (name is "SUM" or "AVG" && at?.Cat == Cat.Bit) throw new SqlErr(8117, "Operand data type bit is invalid for " + name.ToLowerInvariant() + " operator.");
                    if (name is "SUM" or "AVG" && at?.Name is "tinyint" or "smallint") t = new SqlType("int");
                    var core = name.ToLowerInvariant() + "(" + distinct + a + ")" + over;
                    if (name == "AVG" && at?.Cat == Cat.Int) core = "CAST(" + core + " AS INTEGER)";
                    return core;
                }
            // A WITHIN GROUP (ORDER BY ...) clause is not used, so the pieces come in SQLite's
            // order rather than the order SQL Server is given.
            case "STRING_AGG": t = SqlType.NVar(); return "group_concat(" + A(0) + ", " + A(1) + ")" + over;
            case "ROW_NUMBER": case "RANK": case "DENSE_RANK": case "NTILE": t = new SqlType("bigint"); return name.ToLowerInvariant() + "(" + All() + ")" + over;
            case "LAG": case "LEAD": case "FIRST_VALUE": case "LAST_VALUE": { var s = name.ToLowerInvariant() + "(" + All() + ")" + over; t = types[0]; return s; }
            case "ISNULL":
                {
                    var a = A(0); var b = A(1);
                    t = types[0]?.Cat is null or Cat.Null ? types[1] : types[0];
                    if (t?.Cat == Cat.Date) b = DateFix(b, types[1], ps[1]);
                    return "ifnull(" + a + ", " + b + ")";
                }
            case "LEN": t = new SqlType("int"); return "t_len(" + A(0) + ")";
            case "DATALENGTH": t = new SqlType("int"); return "t_datalength(" + A(0) + ")";
            case "SUBSTRING": { var s = "substr(" + All() + ")"; t = types[0]; return s; }
            case "CHARINDEX": t = new SqlType("int"); return "t_charindex(" + All() + ")";
            case "PATINDEX": t = new SqlType("int"); return "t_patindex(" + All() + ")";
            case "LTRIM": case "RTRIM": case "TRIM": { var s = name.ToLowerInvariant() + "(" + A(0) + ")"; t = types[0]; return s; }
            case "UPPER": case "LOWER": case "REVERSE": { var s = "t_" + name.ToLowerInvariant() + "(" + A(0) + ")"; t = types[0]; return s; }
            case "REPLACE": case "STUFF": { var s = "t_" + name.ToLowerInvariant() + "(" + All() + ")"; t = types[0] == null ? SqlType.NVar() : new SqlType(types[0].Name, -1); return s; }
            case "REPLICATE": { var s = "t_replicate(" + All() + ")"; t = new SqlType(types[0]?.Name ?? "varchar", -1); return s; }
            case "SPACE": t = new SqlType("varchar", -1); return "t_replicate(' ', " + A(0) + ")";
            case "CONCAT": t = SqlType.NVar(); return "(" + string.Join(" || ", Enumerable.Range(0, ps.Count).Select(i => "ifnull(t_str(" + A(i) + "), '')")) + ")";
            case "FORMAT": t = SqlType.NVar(4000); return "t_format(" + All() + ")";
            // The type is always varchar(10), whereas SQL Server's STR returns the length its
            // second argument asks for.
            case "STR": t = new SqlType("varchar", 10); return "t_strfn(" + All() + ")";
            // Code points are used as they are: CHAR(300) yields a character here but NULL in SQL
            // Server, and ASCII of a non-ASCII character gives its code point rather than its
            // code-page byte.
            case "CHAR": case "NCHAR": t = new SqlType(name == "CHAR" ? "char" : "nchar", 1); return "char(" + A(0) + ")";
            case "ASCII": case "UNICODE": t = new SqlType("int"); return "unicode(" + A(0) + ")";
            // Only the bracket form is made: a second argument such as '''' is ignored, and input
            // over 128 characters is still quoted, where SQL Server returns NULL.
            case "QUOTENAME": t = SqlType.NVar(258); return "('[' || t_replace(" + A(0) + ", ']', ']]') || ']')";
            // SYSDATETIMEOFFSET is typed datetime2 and carries no offset, and the strftime text
            // keeps only milliseconds. In SQL Server it is datetimeoffset, and SYSDATETIME has
            // seven fractional digits.
            case "GETDATE": case "SYSDATETIME": case "SYSDATETIMEOFFSET": t = new SqlType(name == "GETDATE" ? "datetime" : "datetime2"); return Now(true);
            case "GETUTCDATE": case "SYSUTCDATETIME": t = new SqlType(name == "GETUTCDATE" ? "datetime" : "datetime2"); return Now(false);
            case "DATEADD":
                {
                    var s = "t_dateadd(" + Lit(Part(ps[0])) + ", " + A(1) + ", " + A(2) + ")";
                    t = types[2]?.Cat == Cat.Date ? types[2] : new SqlType("datetime");
                    return s;
                }
            case "DATEDIFF": case "DATEDIFF_BIG": t = new SqlType(name == "DATEDIFF" ? "int" : "bigint"); return "t_datediff(" + Lit(Part(ps[0])) + ", " + A(1) + ", " + A(2) + ")";
            case "DATEPART": t = new SqlType("int"); return "t_datepart(" + Lit(Part(ps[0])) + ", " + A(1) + ")";
            case "DATENAME": t = SqlType.NVar(30); return "t_datename(" + Lit(Part(ps[0])) + ", " + A(1) + ")";
            case "YEAR": case "MONTH": case "DAY": t = new SqlType("int"); return "t_datepart(" + Lit(name.ToLowerInvariant()) + ", " + A(0) + ")";
            case "EOMONTH": t = new SqlType("date"); return "t_eomonth(" + All() + ")";
            case "DATEFROMPARTS": t = new SqlType("date"); return "t_datefromparts(" + All() + ")";
            case "DATETIMEFROMPARTS": t = new SqlType("datetime"); return "t_datefromparts(" + All() + ")";
            case "ISDATE": t = new SqlType("int"); return "t_isdate(" + A(0) + ")";
            case "ISNUMERIC": t = new SqlType("int"); return "t_isnumeric(" + A(0) + ")";
            case "ABS": { var s = "abs(" + A(0) + ")"; t = types[0]; return s; }
            case "SIGN": case "ROUND": case "POWER": case "FLOOR": case "CEILING":
                {
                    var s = "t_" + name.ToLowerInvariant() + "(" + All() + ")";
                    t = types[0]?.Cat is Cat.Str or Cat.Null || types[0] == null ? new SqlType("float") : types[0];
                    if (name is "FLOOR" or "CEILING" && t.Cat == Cat.Dec) t = new SqlType("decimal", 0, t.Prec, 0);
                    if (name == "POWER" && t.Cat == Cat.Dec) t = new SqlType("decimal", 0, 38, t.Scale);
                    return s;
                }
            case "SQRT": case "EXP": case "LOG": case "LOG10": case "SQUARE": case "SIN": case "COS": case "TAN": case "ATAN": case "ASIN": case "ACOS":
                t = new SqlType("float"); return "t_math(" + Lit(name) + ", " + All() + ")";
            case "PI": t = new SqlType("float"); return "3.14159265358979";
            // Any seed argument is ignored and random() is drawn for each row, where SQL Server
            // evaluates RAND() once per query and gives RAND(seed) repeatably.
            case "RAND": t = new SqlType("float"); return "((random() % 1000000000 + 1000000000) / 2000000000.0)";
            case "NEWID": case "NEWSEQUENTIALID": t = new SqlType("uniqueidentifier"); return "t_newid()";
            case "SCOPE_IDENTITY": t = new SqlType("numeric", 0, 38, 0); return S.Identity?.ToString(CultureInfo.InvariantCulture) ?? "NULL";
            case "IDENT_CURRENT": t = new SqlType("numeric", 0, 38, 0); return S.IdentCurrent(Eval(ps[0], sc));
            case "OBJECT_ID": t = new SqlType("int"); return S.ObjectId(Eval(ps[0], sc))?.ToString(CultureInfo.InvariantCulture) ?? "NULL";
            // An argument is ignored: DB_NAME(id) returns the current database's name here, not
            // the name of the database with that id.
            case "DB_NAME": t = SqlType.NVar(128); return Lit(S.CurDb);
            case "DB_ID": t = new SqlType("smallint"); return S.DbId(ps.Count > 0 ? Eval(ps[0], sc) : S.CurDb);
            case "SERVERPROPERTY":
                {
                    var v = S.ServerProperty(Eval(ps[0], sc));
                    t = v is int ? new SqlType("int") : SqlType.NVar(128);
                    return v is int i ? i.ToString(CultureInfo.InvariantCulture) : Lit((string)v);
                }
            case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": case "ORIGINAL_LOGIN": case "SYSTEM_USER": t = SqlType.NVar(128); return Lit(S.User);
            // Always 'localhost', where SQL Server returns the workstation name the client sent at
            // login.
            case "HOST_NAME": t = SqlType.NVar(128); return Lit("localhost");
            case "APP_NAME": t = SqlType.NVar(128); return Lit(S.App);
            case "CHOOSE":
                {
                    var sb = new StringBuilder("CASE " + A(0));
                    for (int i = 1; i < ps.Count; i++) { sb.Append(" WHEN " + i + " THEN " + A(i)); t = SqlType.Higher(t, types[i]); }
                    return sb.Append(" END").ToString();
                }
            // SQLite's json_extract returns an object or array as JSON text, where SQL Server's
            // JSON_VALUE in lax mode returns NULL for them. It also does not take a lax or strict
            // prefix on the path.
            case "JSON_VALUE": t = SqlType.NVar(4000); return "json_extract(" + A(0) + ", " + A(1) + ")";
            case "ISJSON": t = new SqlType("int"); return "json_valid(" + A(0) + ")";
        }
        throw new SqlErr(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name.");
    }

    // The value of a constant expression (e.g. OBJECT_ID's argument), worked out by SQLite.
    string Eval(ScalarExpression x, Scope sc)
    {
        if (x is StringLiteral sl) return sl.Value;
        var sql = E(x, sc, out _);
        return Conv.Str(S.Scalar("SELECT " + sql, this));
    }

    // ------------------------------------------------------------ predicates
    public string B(BooleanExpression b, Scope sc)
    {
        switch (b)
        {
            case BooleanComparisonExpression c:
                {
                    var l = E(c.FirstExpression, sc, out var lt);
                    var r = E(c.SecondExpression, sc, out var rt);
                    if (lt?.Cat == Cat.Date) r = DateFix(r, rt, c.SecondExpression);
                    else if (rt?.Cat == Cat.Date) l = DateFix(l, lt, c.FirstExpression);
                    var op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=",
                        BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => "<>",
                        BooleanComparisonType.NotLessThan => ">=", BooleanComparisonType.NotGreaterThan => "<=",
                        _ => throw NotSup(c),
                    };
                    return l + " " + op + " " + r;
                }
            case BooleanBinaryExpression bb:
                return "(" + B(bb.FirstExpression, sc) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + B(bb.SecondExpression, sc) + ")";
            case BooleanNotExpression n: return "NOT (" + B(n.Expression, sc) + ")";
            case BooleanParenthesisExpression p: return "(" + B(p.Expression, sc) + ")";
            case BooleanIsNullExpression isn: return E(isn.Expression, sc, out _) + (isn.IsNot ? " IS NOT NULL" : " IS NULL");
            case InPredicate ip:
                {
                    var x = E(ip.Expression, sc, out var xt);
                    string list;
                    if (ip.Subquery != null) list = Query(ip.Subquery.QueryExpression, sc, out _);
                    else list = string.Join(", ", ip.Values.Select(v => { var s = E(v, sc, out var vt); return xt?.Cat == Cat.Date ? DateFix(s, vt, v) : s; }));
                    return x + (ip.NotDefined ? " NOT IN (" : " IN (") + list + ")";
                }
            case LikePredicate lp:
                {
                    var x = E(lp.FirstExpression, sc, out _);
                    var pat = E(lp.SecondExpression, sc, out _);
                    // Only a literal pattern holding '[' goes to t_like. A pattern from a
                    // variable, a column or another expression uses SQLite's LIKE, which has no
                    // bracket classes, unlike SQL Server.
                    if (lp.EscapeExpression == null && lp.SecondExpression is StringLiteral sl && sl.Value.Contains('['))
                        return (lp.NotDefined ? "NOT " : "") + "t_like(" + x + ", " + pat + ")";
                    return x + (lp.NotDefined ? " NOT LIKE " : " LIKE ") + pat + (lp.EscapeExpression != null ? " ESCAPE " + E(lp.EscapeExpression, sc, out _) : "");
                }
            case BooleanTernaryExpression bt:
                {
                    var x = E(bt.FirstExpression, sc, out var xt);
                    var a = E(bt.SecondExpression, sc, out var at);
                    var c2 = E(bt.ThirdExpression, sc, out var ct);
                    if (xt?.Cat == Cat.Date) { a = DateFix(a, at, bt.SecondExpression); c2 = DateFix(c2, ct, bt.ThirdExpression); }
                    return x + (bt.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") + a + " AND " + c2;
                }
            case ExistsPredicate ep: return "EXISTS (" + Query(ep.Subquery.QueryExpression, sc, out _) + ")";
            // Only = ANY and = SOME become IN. Other comparisons with ANY, SOME or ALL are
            // refused.
            case SubqueryComparisonPredicate sp when sp.ComparisonType == BooleanComparisonType.Equals && sp.SubqueryComparisonPredicateType != SubqueryComparisonPredicateType.All:
                return E(sp.Expression, sc, out _) + " IN (" + Query(sp.Subquery.QueryExpression, sc, out _) + ")";
        }
        throw NotSup(b);
    }

    // ------------------------------------------------------------ DML
    public string Insert(InsertSpecification ins, out TableInfo target, Scope outer = null)
    {
        if (ins.Target is not NamedTableReference nt) throw NotSup(ins.Target);
        (string schema, string name) o = nt.SchemaObject.BaseIdentifier.Value.StartsWith('@') ? ("temp", nt.SchemaObject.BaseIdentifier.Value) : Obj(nt.SchemaObject);
        target = S.Table(o.schema, o.name) ?? throw new SqlErr(208, $"Invalid object name '{o.name}'.");
        var t = target;
        var cols = ins.Columns.Count > 0
            ? ins.Columns.Select(c => { var n = c.MultiPartIdentifier.Identifiers.Last().Value; return t.Col(n) ?? throw new SqlErr(207, $"Invalid column name '{n}'."); }).ToList()
            : target.Cols.Where(c => !c.Type.Identity).ToList();
        var sb = new StringBuilder("INSERT INTO " + ObjSql(o));
        var sc = new Scope(outer);
        switch (ins.InsertSource)
        {
            case ValuesInsertSource v when v.IsDefaultValues: return sb.Append(" DEFAULT VALUES").ToString();
            case ValuesInsertSource v:
                {
                    sb.Append(" (").Append(string.Join(", ", cols.Select(c => Q(c.Name)))).Append(") VALUES ");
                    sb.Append(string.Join(", ", v.RowValues.Select(r =>
                    {
                        // The same error 110 is raised when there are fewer values than columns, a
                        // case for which SQL Server raises 109.
                        if (r.ColumnValues.Count != cols.Count) throw new SqlErr(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause.");
                        return "(" + string.Join(", ", r.ColumnValues.Select((x, i) => x is DefaultLiteral ? (cols[i].Default ?? "NULL") : Assign(E(x, sc, out var xt), xt, x, cols[i].Type))) + ")";
                    })));
                    return sb.ToString();
                }
            case SelectInsertSource s:
                {
                    var q = Query(s.Select, sc, out var qc, cols.Select(c => c.Type).ToList());
                    // Error 120 is raised for a longer select list too, where SQL Server raises
                    // 121.
                    if (qc.Count != cols.Count) throw new SqlErr(120, "The select list for the INSERT statement contains fewer items than the insert list. The number of SELECT values must match the number of INSERT columns.");
                    return sb.Append(" (").Append(string.Join(", ", cols.Select(c => Q(c.Name)))).Append(") ").Append(q).ToString();
                }
        }
        throw NotSup(ins.InsertSource);
    }

    // UPDATE/DELETE with FROM: the rows to change are found by a SELECT over the statement's own FROM.
    (string table, string alias, string inner, TableInfo ti) Target(TableReference target, FromClause from, WhereClause where, Scope sc)
    {
        if (target is not NamedTableReference nt) throw NotSup(target);
        var tname = nt.SchemaObject.BaseIdentifier.Value;
        var fromSql = from == null ? null : string.Join(", ", from.TableReferences.Select(t => From(t, sc)));
        Src src = sc.Srcs.FirstOrDefault(s => s.Alias.Equals(tname, StringComparison.OrdinalIgnoreCase) && s.Table != null)
                  ?? (nt.SchemaObject.SchemaIdentifier == null ? sc.Srcs.FirstOrDefault(s => s.Table != null && s.Table.Name.Equals(tname, StringComparison.OrdinalIgnoreCase)) : null);
        string alias;
        TableInfo ti;
        if (src == null)
        {
            var o = Obj(nt.SchemaObject);
            ti = S.Table(o.schema, o.name) ?? throw new SqlErr(208, $"Invalid object name '{o.name}'.");
            alias = nt.Alias?.Value ?? o.name;
            sc.Srcs.Insert(0, new Src { Alias = alias, Table = ti, Cols = ti.Cols.Select(c => new Col(c.Name, c.Type)).ToList() });
            fromSql = ObjSql(o) + " AS " + Q(alias) + (fromSql == null ? "" : ", " + fromSql);
        }
        else { ti = src.Table; alias = src.Alias; }
        var w = where?.SearchCondition == null ? "" : " WHERE " + B(where.SearchCondition, sc);
        return (ti.Sql(ViewBody), alias, " FROM " + fromSql + w, ti);
    }

    public string Update(UpdateSpecification u, out TableInfo ti)
    {
        var sc = new Scope(null);
        var (table, alias, inner, t) = Target(u.Target, u.FromClause, u.WhereClause, sc);
        ti = t;
        var sets = new List<(string col, string val)>();
        foreach (var c in u.SetClauses)
        {
            // Compound assignments such as col += 1, and SET @v = col, are refused, though SQL
            // Server accepts both in UPDATE.
            if (c is not AssignmentSetClause a || a.Column == null || a.AssignmentKind != AssignmentKind.Equals) throw NotSup(c);
            var name = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
            var col = t.Col(name) ?? throw new SqlErr(207, $"Invalid column name '{name}'.");
            var v = a.NewValue is DefaultLiteral ? (col.Default ?? "NULL") : Assign(E(a.NewValue, sc, out var vt), vt, a.NewValue, col.Type);
            sets.Add((col.Name, v));
        }
        if (u.TopRowFilter != null) inner += " LIMIT " + E(u.TopRowFilter.Expression, sc, out _);
        if (u.FromClause == null && u.TopRowFilter == null)
            return "UPDATE " + table + " AS " + Q(alias) + " SET " + string.Join(", ", sets.Select(s => Q(s.col) + " = " + s.val)) + inner[(inner.IndexOf(" WHERE ", StringComparison.Ordinal) is var wi && wi >= 0 ? wi : inner.Length)..];
        return "UPDATE " + table + " AS \"__t\" SET " + string.Join(", ", sets.Select((s, i) => Q(s.col) + " = \"__u\".\"v" + i + "\""))
               + " FROM (SELECT " + Q(alias) + ".rowid AS \"__rid\"" + string.Concat(sets.Select((s, i) => ", " + s.val + " AS \"v" + i + "\"")) + inner + ") AS \"__u\" WHERE \"__t\".rowid = \"__u\".\"__rid\"";
    }

    public string Delete(DeleteSpecification d, out TableInfo ti)
    {
        var sc = new Scope(null);
        var (table, alias, inner, t) = Target(d.Target, d.FromClause, d.WhereClause, sc);
        ti = t;
        if (d.TopRowFilter != null) inner += " LIMIT " + E(d.TopRowFilter.Expression, sc, out _);
        if (d.FromClause == null && d.TopRowFilter == null)
            return "DELETE FROM " + table + " AS " + Q(alias) + inner[(inner.IndexOf(" WHERE ", StringComparison.Ordinal) is var wi && wi >= 0 ? wi : inner.Length)..];
        return "DELETE FROM " + table + " WHERE rowid IN (SELECT " + Q(alias) + ".rowid" + inner + ")";
    }
}
