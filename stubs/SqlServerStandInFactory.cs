// 替代品(stub)：代替 SQL Server 的 ADO.NET 提供者。命令把儲存庫送出的三種 T-SQL 寫法
// 改成 SQLite 的寫法，其餘都交給 Mono 的 SQLite 提供者(Mono.Data.Sqlite)執行。
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Stubs
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        private static readonly DbProviderFactory Sqlite = DbProviderFactories.GetFactory("Mono.Data.Sqlite");

        public override DbConnection CreateConnection()
        {
            // Gives a SQLite connection from the Mono provider, where SQL Server's factory gives a
            // SqlConnection, so the connection string is read by SQLite.
            return Sqlite.CreateConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInCommand(Sqlite.CreateCommand());
        }

        /// <summary>
        /// 改寫 T-SQL 後交給 SQLite 命令
        /// </summary>
        private sealed class StandInCommand : DbCommand
        {
            private readonly DbCommand _inner;

            public StandInCommand(DbCommand pInner)
            {
                _inner = pInner;
            }

            public override string CommandText
            {
                get { return _inner.CommandText; }
                // The setter rewrites three T-SQL forms before storing the text, so the getter
                // returns the rewritten text. SqlCommand returns the text as set and sends it
                // unchanged.
                set
                {
                    string xSQL = Regex.Replace(value, @"\bSELECT\s+TOP\s+100\s+PERCENT\b", "SELECT");
                    xSQL = Regex.Replace(xSQL, @"\bDELETE\s+(\w+)\s+FROM\s+(\w+)\s+\1\b", "DELETE FROM $2 AS $1");
                    _inner.CommandText = Regex.Replace(xSQL, @"(?s)\bUPDATE\s+(\w+)\s+(SET\b.*?)\bFROM\s+(\w+)\s+\1\b", "UPDATE $3 AS $1 $2");
                }
            }

            public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }
            public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }
            public override bool DesignTimeVisible { get { return _inner.DesignTimeVisible; } set { _inner.DesignTimeVisible = value; } }
            public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }
            protected override DbConnection DbConnection { get { return _inner.Connection; } set { _inner.Connection = value; } }
            protected override DbTransaction DbTransaction { get { return _inner.Transaction; } set { _inner.Transaction = value; } }
            protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }

            public override void Cancel() { _inner.Cancel(); }
            public override int ExecuteNonQuery() { return _inner.ExecuteNonQuery(); }
            public override object ExecuteScalar() { return _inner.ExecuteScalar(); }
            public override void Prepare() { _inner.Prepare(); }
            protected override DbParameter CreateDbParameter() { return _inner.CreateParameter(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior pBehavior) { return _inner.ExecuteReader(pBehavior); }

            protected override void Dispose(bool pDisposing)
            {
                if (pDisposing) { _inner.Dispose(); }
                base.Dispose(pDisposing);
            }
        }
    }
}
