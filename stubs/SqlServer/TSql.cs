// Part of the SQL Server stand-in (see SqlServer.cs): the T-SQL that BrineBex sends, rewritten for
// SQLite or carried out here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>One T-SQL batch: rewritten for SQLite, or carried out here where SQLite has no such
    /// statement (databases as files, ALTER TABLE by rebuilding the table, the system catalogs).</summary>
    sealed class TSql
    {
        // The column types the stand-in knows: syscolumns xtype and length (0: the declared length).
        static readonly Dictionary<string, short[]> Types = new Dictionary<string, short[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "uniqueidentifier", new short[] { 36, 16 } }, { "varchar", new short[] { 167, 0 } }, { "int", new short[] { 56, 4 } },
            { "float", new short[] { 62, 8 } }, { "bit", new short[] { 104, 1 } }, { "datetime", new short[] { 61, 8 } },
        };
        static readonly Regex Token = new Regex(@"\s+|'(?:[^']|'')*'|\[[^\]]*\]|[A-Za-z_@#][\w@#$]*|" +
            @"\d+(?:\.\d*)?(?:[eE][-+]?\d+)?|\.\d+|<>|!=|<=|>=|\|\||.", RegexOptions.Singleline);
        // NEWID(): a random GUID as lower-case text (uniqueidentifier columns compare case-insensitively).
        const string NewId = "lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || substr(hex(randomblob(2)), 2) || '-' || " +
            "hex(randomblob(2)) || '-' || hex(randomblob(6)))";
        const string None = "SELECT 0 WHERE 0";

        sealed class Col { public string Name, Type, Size, DefName, Def; public bool Null = true; }
        sealed class Tbl { public string Name, PkName, Pk; public List<Col> Cols = new List<Col>(); public List<string[]> Fks = new List<string[]>(); }

        readonly SqlServerConnection conn;
        readonly string text;
        readonly List<string> t;
        int p;
        bool stored; // parsing a table's stored definition rather than a statement
        HashSet<string> textColumns;

        public TSql(SqlServerConnection conn, string text)
        {
            this.conn = conn;
            this.text = text;
            t = Token.Matches(text).Cast<Match>().Select(m => m.Value).Where(s => !char.IsWhiteSpace(s[0])).ToList();
            while (t.Count > 0 && t[t.Count - 1] == ";") t.RemoveAt(t.Count - 1);
        }

        /// <summary>Returns the SQLite text to run for the batch (after doing what it does itself).</summary>
        public string Translate()
        {
            p = 2;
            switch (string.Join(" ", t.Take(2)).ToUpperInvariant())
            {
                case "CREATE DATABASE": return CreateDatabase();
                case "CREATE TABLE": { Tbl tb = ParseTable(); End(); return Ddl(tb); }
                case "ALTER TABLE": return AlterTable();
                case "DROP DATABASE": Remove(Name(), true); End(); return None;
            }
            p = 0;
            if (Is("SELECT") || Is("INSERT") || Is("UPDATE") || Is("DELETE")) return Dml();
            // A batch that is none of the statements above must begin with sp_detach_db itself.
            // EXEC sp_detach_db, which SQL Server accepts, throws here. EXEC, TRUNCATE and the
            // other statements SQL Server runs also throw.
            if (!Accept("sp_detach_db")) throw Bad();
            Remove(Name(), false);
            End();
            return None;
        }

        // ---- tokens ----------------------------------------------------------------------------

        string Peek(int k = 0) { return p + k < t.Count ? t[p + k] : ""; }
        bool Is(string w, int k = 0) { return Same(Peek(k), w); }
        bool Accept(string w) { if (!Is(w)) return false; p++; return true; }
        void Expect(string w) { if (!Accept(w)) throw Bad(); }
        void End() { if (p != t.Count) throw Bad(); }
        Exception Bad() { return new SqlServerException("The SQL Server stand-in does not understand this statement (at '" + Peek() + "'): " + text); }
        static Exception Error(string message) { return new SqlServerException(message); }
        static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
        static bool At(List<string> s, int i, string w) { return i >= 0 && i < s.Count && Same(s[i], w); }
        static bool IsWord(string s) { return s.Length > 0 && (char.IsLetter(s[0]) || "_[".IndexOf(s[0]) >= 0); }
        static string Unq(string s) { return s.Length > 1 && "['".IndexOf(s[0]) >= 0 ? s.Substring(1, s.Length - 2).Replace("''", "'") : s; }
        static string Q(string s) { return "[" + s + "]"; }

        /// <summary>A name, possibly qualified (db.schema.name): the last part, unquoted.</summary>
        string Name()
        {
            string n;
            do
            {
                if (!IsWord(Peek())) throw Bad();
                n = Unq(t[p++]);
            } while (Accept("."));
            return n;
        }

        List<string> Group()
        {
            Expect("(");
            int start = p;
            p = Match(t, p - 1, 1) + 1;
            return t.GetRange(start, p - 1 - start);
        }

        static int Match(List<string> s, int i, int dir)
        {
            for (int depth = 0; i >= 0 && i < s.Count; i += dir)
            {
                if (s[i] == "(") depth += dir; else if (s[i] == ")") depth -= dir;
                if (depth == 0) return i;
            }
            throw Error("Unbalanced parentheses.");
        }

        // ---- SELECT / INSERT / UPDATE / DELETE / DROP TABLE ------------------------------------

        string Dml()
        {
            List<string> s = Rewrite(t);
            BitParameters(s);
            if (s.Exists(x => Same(Unq(x), "sysobjects") || Same(Unq(x), "syscolumns") || x == "sys_objects")) FillCatalog();
            int output = s.FindIndex(x => Same(x, "OUTPUT"));
            if (!Same(s[0], "INSERT") || output < 0) return string.Join(" ", s);
            // INSERT ... OUTPUT INSERTED.x ...: the insert, then the new row read back by rowid.
            int values = s.FindIndex(output, x => Same(x, "VALUES") || Same(x, "SELECT") || Same(x, "DEFAULT"));
            if (values < 0) throw Bad();
            var cols = new List<string>();
            for (int i = output + 1; i + 2 < values; i++)
                if (Same(s[i], "INSERTED") && s[i + 1] == ".") cols.Add(s[i + 2] == "*" ? "*" : Q(Unq(s[i + 2])));
            string table = s[Same(s[1], "INTO") ? 2 : 1];
            s.RemoveRange(output, values - output);
            // Only the row given by last_insert_rowid is read back, so an INSERT of several rows
            // or INSERT ... SELECT returns one row here, where SQL Server's OUTPUT returns one for
            // each inserted row; OUTPUT items other than INSERTED.column are dropped.
            return string.Join(" ", s) + "; SELECT " + string.Join(", ", cols) + " FROM " + table + " WHERE rowid = last_insert_rowid()";
        }

        /// <summary>A parameter that is the whole value of a bit column in INSERT (columns) VALUES (...) or UPDATE ... SET:
        /// the strings 'true' and 'false', in any case, become 1 and 0, as SQL Server converts them.</summary>
        void BitParameters(List<string> s)
        {
            bool insert = Same(s[0], "INSERT");
            int at = insert && At(s, 1, "INTO") ? 2 : 1, i = s.FindIndex(x => Same(x, insert ? "VALUES" : "SET")) + (insert ? 2 : 1);
            Tbl tb = i > at + 1 && (insert ? At(s, at + 1, "(") && At(s, i - 1, "(") : Same(s[0], "UPDATE")) ? Load(Unq(s[at])) : null;
            if (tb == null) return;
            List<string> names = insert ? s.GetRange(at + 2, Match(s, at + 1, 1) - at - 2).Where(x => x != ",").Select(Unq).ToList() : null;
            for (int n = 0; ; n++, i++)
            {
                int end = i, value = insert ? i : i + 2;
                for (int depth = 0; end < s.Count && (depth > 0 || (s[end] != "," && s[end] != ")" && !Same(s[end], "WHERE") && !Same(s[end], "FROM"))); end++)
                    depth += s[end] == "(" ? 1 : s[end] == ")" ? -1 : 0;
                string column = insert ? (n < names.Count ? names[n] : "") : Unq(s[i]);
                if (end == value + 1 && s[value].StartsWith("@") && tb.Cols.Exists(c => c.Type == "bit" && Same(c.Name, column)))
                    s[value] = "CASE lower(" + s[value] + ") WHEN 'true' THEN 1 WHEN 'false' THEN 0 ELSE " + s[value] + " END";
                if (!At(s, end, ",")) return;
                i = end;
            }
        }

        /// <summary>[dbo]. prefixes, NEWID(), COLLATE, sys.objects, and + between strings.</summary>
        List<string> Rewrite(List<string> tokens)
        {
            // Any COLLATE in a query becomes NOCASE, so even a case-sensitive collation named
            // there compares case-insensitively here, unlike SQL Server.
            var s = new List<string>(tokens);
            for (int i = 0; i < s.Count; i++)
            {
                if (Same(Unq(s[i]), "dbo") && At(s, i + 1, ".")) { s.RemoveRange(i, 2); i--; }
                else if (Same(s[i], "NEWID") && At(s, i + 1, "(") && At(s, i + 2, ")")) { s[i] = NewId; s.RemoveRange(i + 1, 2); }
                else if (Same(s[i], "COLLATE") && i + 1 < s.Count) s[i + 1] = "NOCASE";
                else if (Same(s[i], "sys") && At(s, i + 1, ".") && At(s, i + 2, "objects")) { s[i] = "sys_objects"; s.RemoveRange(i + 1, 2); }
            }
            for (int i = 0; i < s.Count; i++)
                if (s[i] == "+" && (IsText(s, i, -1) || IsText(s, i, 1))) s[i] = "||";
            return s;
        }

        /// <summary>Whether the operand beside the '+' at i (to the left: dir -1) is a string: a literal
        /// or a varchar column.</summary>
        bool IsText(List<string> s, int i, int dir)
        {
            int lo = i + dir, hi = lo;
            if (lo < 0 || lo >= s.Count) return false;
            if (dir < 0)
            {
                if (s[hi] == ")") { lo = Match(s, hi, -1); if (lo > 0 && IsWord(s[lo - 1])) lo--; }
                else while (lo >= 2 && s[lo - 1] == ".") lo -= 2;
            }
            else if (s[lo] == "(" || (IsWord(s[lo]) && At(s, lo + 1, "("))) hi = Match(s, s[lo] == "(" ? lo : lo + 1, 1);
            else while (hi + 2 < s.Count && s[hi + 1] == ".") hi += 2;
            while (lo < hi && s[lo] == "(" && Match(s, lo, 1) == hi) { lo++; hi--; }
            if (lo == hi && s[lo].StartsWith("'")) return true;
            if (!IsWord(s[hi]) || (lo != hi && s[hi - 1] != ".")) return false;
            if (textColumns == null)
                textColumns = new HashSet<string>(Tables().SelectMany(tb => tb.Cols).Where(c => c.Type == "varchar").Select(c => c.Name),
                    StringComparer.OrdinalIgnoreCase);
            return textColumns.Contains(Unq(s[hi]));
        }

        // ---- databases -------------------------------------------------------------------------

        /// <summary>CREATE DATABASE name [ON PRIMARY (..., FILENAME = '...mdf', ...)] [LOG ON (...)] [FOR ATTACH]</summary>
        string CreateDatabase()
        {
            // Only FILENAME is read: LOG ON and SIZE settings are skipped. A new database is a
            // single empty file, where SQL Server also creates a log file. With FOR ATTACH the
            // file is only checked to exist.
            string name = Name(), file = null;
            for (int i = p; i + 2 < t.Count && file == null; i++)
                if (At(t, i, "FILENAME") && t[i + 1] == "=") file = Unq(t[i + 2]);
            bool attach = At(t, t.Count - 2, "FOR") && At(t, t.Count - 1, "ATTACH");
            file = file == null ? Path.Combine(SqlServerFactory.DataFolder, name + ".mdf") : Path.GetFullPath(file.Replace('\\', '/'));
            if (Scalar("SELECT 1 FROM master.sysdatabases WHERE name = @p0", name) != null)
                throw Error("Database '" + name + "' already exists. Choose a different database name.");
            if (attach)
            {
                if (!File.Exists(file))
                    throw Error("Unable to open the physical file \"" + file + "\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
            }
            else if (File.Exists(file))
                throw Error("Cannot create file '" + file + "' because it already exists. Change the file path or the file name, and retry the operation.");
            else if (!Directory.Exists(Path.GetDirectoryName(file)))
                throw Error("Directory lookup for the file \"" + file + "\" failed with the operating system error 2(The system cannot find the file specified.).");
            else
                File.Create(file).Dispose(); // an empty file is an empty SQLite database
            Exec("INSERT INTO master.sysdatabases (name, dbid, crdate, filename) SELECT @p0, ifnull(max(dbid), 4) + 1, " +
                "datetime('now', 'localtime'), @p1 FROM master.sysdatabases", name, file);
            return None;
        }

        /// <summary>DROP DATABASE (unregisters and deletes the file) or sp_detach_db (unregisters only).</summary>
        void Remove(string name, bool drop)
        {
            string file = Scalar("SELECT filename FROM master.sysdatabases WHERE name = @p0", name) as string;
            if (file == null)
                throw Error(drop ? "Cannot drop the database '" + name + "', because it does not exist or you do not have permission."
                                 : "The database '" + name + "' does not exist. Supply a valid database name.");
            // Only this connection's own database counts as in use. SQL Server refuses while any
            // session uses the database, but other open connections to the file are not seen here.
            if (Same(name, conn.Database))
                throw Error("Cannot " + (drop ? "drop" : "detach") + " database \"" + name + "\" because it is currently in use.");
            Exec("DELETE FROM master.sysdatabases WHERE name = @p0", name);
            if (drop) File.Delete(file);
        }

        // ---- tables ----------------------------------------------------------------------------

        /// <summary>name ( items ) [ON [PRIMARY]]: the part of CREATE TABLE after the keywords.</summary>
        Tbl ParseTable()
        {
            var tb = new Tbl { Name = Name() };
            Expect("(");
            do Item(tb); while (Accept(","));
            Expect(")");
            Storage();
            return tb;
        }

        void Storage()
        {
            if (Accept("WITH")) Group();
            if (Accept("ON")) Name();
        }

        /// <summary>A column or a table constraint, in CREATE TABLE or ALTER TABLE ... ADD.</summary>
        void Item(Tbl tb)
        {
            if (Is(",") || Is(")") || p >= t.Count) return; // SQL Server takes a trailing comma
            string name = Accept("CONSTRAINT") ? Name() : null;
            if (Accept("PRIMARY"))
            {
                Expect("KEY");
                Accept("CLUSTERED");
                tb.PkName = name;
                tb.Pk = Cols();
                Storage();
            }
            else if (Accept("FOREIGN"))
            {
                Expect("KEY");
                string cols = Cols();
                Expect("REFERENCES");
                string table = Name(), refCols = Cols();
                Tbl parent = stored ? null : Same(table, tb.Name) ? tb : Load(table);
                if (!stored && parent == null) throw Error("Foreign key '" + name + "' references invalid table '" + table + "'.");
                if (!stored && !Same(parent.Pk, refCols))
                    throw Error("There are no primary or candidate keys in the referenced table '" + table + "' that match the referencing column list in the foreign key '" + name + "'.");
                tb.Fks.Add(new[] { name, cols, table, refCols });
            }
            else if (name != null && Accept("DEFAULT"))
            {
                string def = Default();
                Expect("FOR");
                Col c = Find(tb, Name());
                if (c.Def != null) throw Error("Column '" + c.Name + "' in table '" + tb.Name + "' already has a DEFAULT bound to it.");
                c.DefName = name;
                c.Def = def;
            }
            else if (name == null)
            {
                Col c = Column(tb);
                if (tb.Cols.Exists(x => Same(x.Name, c.Name)))
                    throw Error("Column names in each table must be unique. Column name '" + c.Name + "' in table '" + tb.Name + "' is specified more than once.");
                tb.Cols.Add(c);
            }
            else throw Bad();
        }

        Col Column(Tbl tb)
        {
            // After the type, only a named DEFAULT, COLLATE, NULL and NOT NULL are read. IDENTITY,
            // an inline PRIMARY KEY or an unnamed DEFAULT end the column, and the statement then
            // throws where SQL Server accepts it.
            var c = new Col { Name = Name(), Type = Name().ToLowerInvariant() };
            // A type that is not in Types, such as nvarchar or decimal, throws here, though SQL
            // Server has it.
            if (!Types.ContainsKey(c.Type)) throw Error("Column or parameter '" + c.Name + "': Cannot find data type " + c.Type + ".");
            if (Is("(")) c.Size = string.Join("", Group());
            for (;;)
            {
                if (Accept("CONSTRAINT")) { c.DefName = Name(); Expect("DEFAULT"); c.Def = Default(); }
                else if (Accept("COLLATE")) Name(); // text is always compared case-insensitively
                else if (Accept("NOT")) { Expect("NULL"); c.Null = false; }
                else if (Accept("NULL")) c.Null = true;
                else return c;
            }
        }

        string Default()
        {
            var e = Is("(") ? Group() : new List<string> { t[p++] };
            if (e.Count == 1 && Is("(")) { e.Add("("); e.AddRange(Group()); e.Add(")"); } // DEFAULT NEWID()
            return string.Join(" ", Rewrite(e));
        }

        string Cols()
        {
            Expect("(");
            var names = new List<string>();
            do { names.Add(Q(Name())); if (!Accept("ASC")) Accept("DESC"); } while (Accept(","));
            Expect(")");
            return string.Join(", ", names);
        }

        static Col Find(Tbl tb, string name)
        {
            return tb.Cols.Find(c => Same(c.Name, name)) ?? throw Error("Invalid column name '" + name + "'.");
        }

        /// <summary>ALTER TABLE name [WITH CHECK] ADD items | ALTER COLUMN column | DROP CONSTRAINT default |
        /// CHECK CONSTRAINT foreign key: the table is rebuilt with its data.</summary>
        string AlterTable()
        {
            string name = Name();
            Tbl tb = Load(name) ?? throw Error("Cannot find the object \"" + name + "\" because it does not exist or you do not have permissions.");
            if (Accept("WITH")) Expect("CHECK");
            // Only checks that the foreign key exists. SQL Server's WITH CHECK CHECK CONSTRAINT
            // also tests the existing rows against the key and fails on a violating row, which
            // never happens here.
            if (Accept("CHECK"))
            {
                Expect("CONSTRAINT");
                string c = Name();
                if (!tb.Fks.Exists(f => Same(f[0], c))) throw Error("Constraint '" + c + "' does not exist.");
                End();
                return None;
            }
            List<string> before = tb.Cols.Select(c => c.Name).ToList();
            if (Accept("ADD")) { do Item(tb); while (Accept(",")); }
            else if (Accept("ALTER"))
            {
                Expect("COLUMN");
                Col c = Column(tb), was = Find(tb, c.Name);
                c.Name = was.Name;
                c.DefName = was.DefName;
                c.Def = was.Def;
                tb.Cols[tb.Cols.IndexOf(was)] = c;
            }
            else if (Accept("DROP"))
            {
                Expect("CONSTRAINT");
                string c = Name();
                Col d = tb.Cols.Find(x => x.Def != null && Same(x.DefName, c)) ?? throw Error("'" + c + "' is not a constraint.");
                d.Def = d.DefName = null;
            }
            else throw Bad();
            End();
            Rebuild(tb, before);
            return None;
        }

        /// <summary>Replaces the table by the new definition, keeping the rows of the columns it still has.</summary>
        void Rebuild(Tbl tb, List<string> before)
        {
            string cols = string.Join(", ", tb.Cols.Where(c => before.Exists(b => Same(b, c.Name))).Select(c => Q(c.Name)));
            Exec("PRAGMA foreign_keys = OFF");
            try
            {
                Exec("BEGIN");
                try
                {
                    Exec("DROP TABLE IF EXISTS temp.[#copy]; CREATE TEMP TABLE [#copy] AS SELECT * FROM " + Q(tb.Name) + "; DROP TABLE " + Q(tb.Name) +
                        "; " + Ddl(tb) + "; INSERT INTO " + Q(tb.Name) + " (" + cols + ") SELECT " + cols + " FROM temp.[#copy]; DROP TABLE temp.[#copy]");
                    if (Scalar("SELECT 1 FROM pragma_foreign_key_check(@p0)", tb.Name) != null)
                        throw Error("The ALTER TABLE statement conflicted with a FOREIGN KEY constraint of table \"" + tb.Name + "\".");
                    Exec("COMMIT");
                }
                catch { Exec("ROLLBACK"); throw; }
            }
            finally { Exec("PRAGMA foreign_keys = ON"); }
        }

        /// <summary>The SQLite table definition; it keeps the constraint names, and is read back by ParseTable.</summary>
        static string Ddl(Tbl tb)
        {
            var items = tb.Cols.Select(c => Q(c.Name) + " " + c.Type + (c.Size == null ? "" : "(" + c.Size + ")") +
                (c.Type == "varchar" || c.Type == "uniqueidentifier" ? " COLLATE NOCASE" : "") +
                (c.Def == null ? "" : " CONSTRAINT " + Q(c.DefName) + " DEFAULT (" + (c.Type == "bit" ? Bit(c.Def) : c.Def) + ")") +
                (c.Null ? " NULL" : " NOT NULL")).ToList();
            if (tb.Pk != null) items.Add("CONSTRAINT " + Q(tb.PkName) + " PRIMARY KEY (" + tb.Pk + ")");
            foreach (string[] f in tb.Fks) items.Add("CONSTRAINT " + Q(f[0]) + " FOREIGN KEY (" + f[1] + ") REFERENCES " + Q(f[2]) + " (" + f[3] + ")");
            return "CREATE TABLE " + Q(tb.Name) + " (" + string.Join(", ", items) + ")";
        }

        static string Bit(string def)
        {
            return Same(def, "'true'") ? "1" : Same(def, "'false'") ? "0" : def;
        }

        Tbl Load(string name)
        {
            return Parse(Strings("SELECT sql FROM main.sqlite_master WHERE type = 'table' AND name = @p0 COLLATE NOCASE", name).FirstOrDefault());
        }

        IEnumerable<Tbl> Tables()
        {
            return Strings("SELECT sql FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY rowid").Select(Parse);
        }

        Tbl Parse(string sql)
        {
            return sql == null ? null : new TSql(conn, sql) { p = 2, stored = true }.ParseTable();
        }

        /// <summary>sysobjects, syscolumns and sys.objects of the current database, as temp tables.</summary>
        void FillCatalog()
        {
            Exec("CREATE TEMP TABLE IF NOT EXISTS sysobjects (id int, name varchar(128) COLLATE NOCASE, xtype char(2), type char(2), parent_obj int); " +
                "CREATE TEMP TABLE IF NOT EXISTS syscolumns (id int, name varchar(128) COLLATE NOCASE, colid smallint, xtype tinyint, length smallint, isnullable int); " +
                "CREATE TEMP TABLE IF NOT EXISTS sys_objects (object_id int, name varchar(128) COLLATE NOCASE, type char(2), type_desc varchar(60), parent_object_id int); " +
                "DELETE FROM temp.sysobjects; DELETE FROM temp.syscolumns; DELETE FROM temp.sys_objects");
            Action<int, string, string, string, int> obj = (id, name, type, desc, parent) => Exec(
                "INSERT INTO temp.sysobjects VALUES (@p0, @p1, @p2, @p2, @p4); INSERT INTO temp.sys_objects VALUES (@p0, @p1, @p2, @p3, @p4)",
                id, name, type, desc, parent);
            // Ids are numbered from 1 in table order each time the catalog is filled, so they are
            // not stable as SQL Server object ids are: a table rebuilt by ALTER TABLE can move to
            // the end, and the ids after it change. The catalog holds only tables and their
            // primary key, foreign key and default constraints.
            int next = 0;
            foreach (Tbl tb in Tables())
            {
                int table = ++next, colid = 0;
                obj(table, tb.Name, "U", "USER_TABLE", 0);
                foreach (Col c in tb.Cols)
                {
                    short[] x = Types[c.Type];
                    int length = x[1] != 0 ? x[1] : c.Size == null ? 1 : Same(c.Size, "max") ? -1 : int.Parse(c.Size);
                    Exec("INSERT INTO temp.syscolumns VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", table, c.Name, ++colid, x[0], length, c.Null ? 1 : 0);
                    if (c.Def != null) obj(++next, c.DefName, "D", "DEFAULT_CONSTRAINT", table);
                }
                if (tb.Pk != null) obj(++next, tb.PkName, "PK", "PRIMARY_KEY_CONSTRAINT", table);
                foreach (string[] f in tb.Fks) obj(++next, f[0], "F", "FOREIGN_KEY_CONSTRAINT", table);
            }
        }

        // ---- running SQLite statements of our own ---------------------------------------------

        /// <summary>A command on the open database whose values are the parameters @p0, @p1, ...</summary>
        SqliteCommand Command(string sql, object[] values)
        {
            var c = new SqliteCommand(sql, conn.Inner);
            for (int i = 0; i < values.Length; i++) c.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
            return c;
        }

        void Exec(string sql, params object[] values)
        {
            using (var c = Command(sql, values)) c.ExecuteNonQuery();
        }

        object Scalar(string sql, params object[] values)
        {
            using (var c = Command(sql, values)) return c.ExecuteScalar();
        }

        List<string> Strings(string sql, params object[] values)
        {
            var list = new List<string>();
            using (var c = Command(sql, values))
            using (var r = c.ExecuteReader())
                while (r.Read()) list.Add(r.GetString(0));
            return list;
        }
    }
}
