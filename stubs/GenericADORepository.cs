// 替代品(stub)：代替作者自家框架中未公開的 Core.Repository.GenericADORepository<T>，
// 經 DbProviderFactories 取得的 ADO.NET 提供者執行子類別給的 SQL。
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;

namespace Core.Repository
{
    public abstract class GenericADORepository<T> where T : class, new()
    {
        private readonly string _connectionString;
        private readonly DbProviderFactory _factory;

        /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="pConnectionString">連接字串</param>
        /// <param name="pProviderName">提供者名稱</param>
        protected GenericADORepository(string pConnectionString, string pProviderName)
        {
            _connectionString = pConnectionString;
            _factory = DbProviderFactories.GetFactory(pProviderName);
        }

        protected abstract string SelectSQL();
        protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);
        protected abstract string InsertSQL();
        protected abstract string DeleteSQL(string pWHERE);
        protected abstract string UpdateSQL(string pSET, string pWHERE);

        public IEnumerable<T> SelectData(T pEntity)
        {
            return Execute(SelectSQL(), pEntity, ReadAll);
        }

        public IEnumerable<T> SelectAnyData(string pSELECT, string pWHERE, string pORDER)
        {
            return Execute(SelectAnySQL(pSELECT, pWHERE, pORDER), null, ReadAll);
        }

        public int InsertData(T pEntity)
        {
            return Execute(InsertSQL(), pEntity, pCommand => pCommand.ExecuteNonQuery());
        }

        public int UpdateData(T pEntity)
        {
            return Execute(UpdateSQL(string.Empty, string.Empty), pEntity, pCommand => pCommand.ExecuteNonQuery());
        }

        public int DeleteData(T pEntity)
        {
            return Execute(DeleteSQL(string.Empty), pEntity, pCommand => pCommand.ExecuteNonQuery());
        }

        /// <summary>
        /// 以一個連線執行 SQL，T 的每個公開屬性成為一個 @屬性名 參數
        /// </summary>
        private TResult Execute<TResult>(string pSQL, T pEntity, Func<DbCommand, TResult> pRun)
        {
            using (DbConnection xConnection = _factory.CreateConnection())
            using (DbCommand xCommand = _factory.CreateCommand())
            {
                xConnection.ConnectionString = _connectionString;
                xCommand.Connection = xConnection;
                xCommand.CommandText = pSQL;
                if (pEntity != null)
                {
                    foreach (PropertyInfo xProperty in typeof(T).GetProperties())
                    {
                        DbParameter xParameter = xCommand.CreateParameter();
                        xParameter.ParameterName = "@" + xProperty.Name;
                        xParameter.Value = xProperty.GetValue(pEntity) ?? DBNull.Value;
                        xCommand.Parameters.Add(xParameter);
                    }
                }
                xConnection.Open();
                return pRun(xCommand);
            }
        }

        /// <summary>
        /// 依欄位名稱將每一列轉成新的 T
        /// </summary>
        private static List<T> ReadAll(DbCommand pCommand)
        {
            List<T> xResult = new List<T>();
            using (DbDataReader xReader = pCommand.ExecuteReader())
            {
                while (xReader.Read())
                {
                    T xItem = new T();
                    for (int i = 0; i < xReader.FieldCount; i++)
                    {
                        PropertyInfo xProperty = typeof(T).GetProperty(xReader.GetName(i));
                        if (xProperty == null || xReader.IsDBNull(i)) { continue; }
                        Type xType = Nullable.GetUnderlyingType(xProperty.PropertyType) ?? xProperty.PropertyType;
                        xProperty.SetValue(xItem, Convert.ChangeType(xReader.GetValue(i), xType));
                    }
                    xResult.Add(xItem);
                }
            }
            return xResult;
        }
    }
}
