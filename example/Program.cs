/*
 * Runs a console walk-through of the payee service against the "mivoBex" connection from the
 * config file, printing each result. It first builds the tables from schema.sql and sets up
 * AutoMapper. It then inserts, edits, reads by keys, lists, searches with paging and deletes
 * through cysalinPayee1Service. Last, it draws yearly system numbers. The tests reuse CreateTables
 * and NewPayee, so changes to either also change what the tests set up.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.IO;
using AutoMapper;
using mivoBex.Biz;
using mivoBex.Domain.DTOs;
using mivoBex.Interface.AutoMapperProfile;
using mivoBex.Interface.Service;
using mivoBex.Repository;
using mivoBex.Service;

namespace mivoBex.Example
{
    /// <summary>
    /// 範例：依設定檔連線，逐一執行繳款單位的各項作業
    /// </summary>
    public class Program
    {
        static void Main()
        {
            // The same entry supplies the provider name and the connection string to both
            // CreateTables and the repository. If the entry is missing, xSetting is null and
            // CreateTables throws a NullReferenceException.
            ConnectionStringSettings xSetting = ConfigurationManager.ConnectionStrings["mivoBex"];
            // The schema must run first so that the tables exist before the service's first
            // insert.
            CreateTables(xSetting);

            // The static AutoMapper configuration gets the payee profile before the service is
            // built and called.
            Mapper.Initialize(cfg => cfg.AddProfile<cysalinPayee1Profile>());
            cysalinPayee1Service xService = new cysalinPayee1Service(
                new cysalinPayee1Repository(xSetting.ConnectionString, xSetting.ProviderName));

            //新增
            Console.WriteLine("NewData: " + xService.NewData(NewPayee("A", "0001", "臺北市政府")));
            Console.WriteLine("NewData: " + xService.NewData(NewPayee("A", "0002", "Joe's Café")));
            Console.WriteLine("NewData: " + xService.NewData(NewPayee("B", "0001", "新北市政府")));
            // The service throws for an empty kind and number, with a message that numbers each
            // empty field. Catching it here lets the rest of the walk-through still run.
            try
            {
                xService.NewData(NewPayee("", "", "空白欄位"));
            }
            catch (Exception ex)
            {
                Console.WriteLine("NewData (empty fields): " + ex.Message);
            }

            //修改
            cysalinPayee1DTO xEdited = NewPayee("A", "0001", "臺北市政府財政局");
            // The first argument carries the new values and the last two are the old keys that
            // locate the row. Here the keys stay the same and only the name changes.
            Console.WriteLine("EditData: " + xService.EditData(xEdited, "A", "0001"));

            //依鍵值查詢
            Print("SelectDataByKeys(A, 0001)", xService.SelectDataByKeys("A", "0001"));

            //查詢所有資料
            Print("SelectAllData", xService.SelectAllData());

            //依條件查詢(分頁)
            int iTotal;
            // Each dictionary entry names a DTO field and the value to search it for.
            Dictionary<string, string> xSearch = new Dictionary<string, string> { { "cysalinPayeeKind", "A" } };
            // This overload takes no order. Pages are zero-based, so page 0 of size 1 gives the
            // first matching row, while iTotal receives the count of all matches (two kind-A rows
            // were inserted).
            IEnumerable<cysalinPayee1DTO> xPage = xService.SelectDataWithSearchByPage(xSearch, 0, 1, out iTotal);
            Print("SelectDataWithSearchByPage(kind A, page 0 of size 1), total " + iTotal, xPage);
            // The apostrophe in the value checks that quotes in search text are handled.
            xSearch = new Dictionary<string, string> { { "cysalinPayeeName", "Joe's" } };
            // The order must name a real column with the "A." prefix and an optional ASC or DESC;
            // the tests expect anything else to throw an ArgumentException.
            xPage = xService.SelectDataWithSearchByPage(xSearch, "A.cysalinPayeeNo1 ASC", 0, 10, out iTotal);
            Print("SelectDataWithSearchByPage(name Joe's), total " + iTotal, xPage);

            //刪除
            ItsbPayee1Service xPayeeService = xService;
            // The call goes through the ItsbPayee1Service interface, not the concrete class.
            Console.WriteLine("DeleteDataByKeys(B, 0001): " + xPayeeService.DeleteDataByKeys("B", "0001"));
            Print("SelectAllData", xService.SelectAllData());

            //取得年度系統編號
            mivoBexBase01 xBase = new mivoBexBase01();
            // Each year keeps its own counter, so the tests expect 2027 to start again at 1 rather
            // than continue 2026's count.
            Console.WriteLine("getSystemNo(2026): " + xBase.getSystemNo(2026, "mivoBex"));
            Console.WriteLine("getSystemNo(2026): " + xBase.getSystemNo(2026, "mivoBex"));
            Console.WriteLine("getSystemNo(2027): " + xBase.getSystemNo(2027, "mivoBex"));
        }

        /// <summary>
        /// 由 schema.sql 建立資料表
        /// </summary>
        /// <param name="pSetting">連線設定</param>
        public static void CreateTables(ConnectionStringSettings pSetting)
        {
            // GetFactory throws an ArgumentException when the provider named in the config is not
            // registered.
            DbProviderFactory xFactory = DbProviderFactories.GetFactory(pSetting.ProviderName);
            using (DbConnection xConnection = xFactory.CreateConnection())
            using (DbCommand xCommand = xFactory.CreateCommand())
            {
                xConnection.ConnectionString = pSetting.ConnectionString;
                xConnection.Open();
                xCommand.Connection = xConnection;
                // The whole schema.sql from the application directory is sent as one command text,
                // so the provider must accept several statements in one command. A missing file
                // throws a FileNotFoundException.
                xCommand.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
                xCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only kind, number and name vary; year 2026, creation date 2026-01-02 and StopFlag "N"
        /// are fixed. The tests assert those fixed values, so changing them here breaks those
        /// tests.
        /// </summary>
        public static cysalinPayee1DTO NewPayee(string pKind, string pNo1, string pName)
        {
            return new cysalinPayee1DTO
            {
                cysalinPayeeKind = pKind,
                cysalinPayeeNo1 = pNo1,
                cysalinPayeeName = pName,
                cysalinYear = 2026,
                CreateDate = new DateTime(2026, 1, 2),
                StopFlag = "N"
            };
        }

        /// <summary>
        /// Prints one line per row with the date as yyyy-MM-dd; an empty sequence prints only the
        /// title.
        /// </summary>
        private static void Print(string pTitle, IEnumerable<cysalinPayee1DTO> pData)
        {
            Console.WriteLine(pTitle + ":");
            foreach (cysalinPayee1DTO xItem in pData)
            {
                Console.WriteLine("  {0} {1} {2} {3} {4:yyyy-MM-dd} {5}", xItem.cysalinPayeeKind, xItem.cysalinPayeeNo1,
                                  xItem.cysalinPayeeName, xItem.cysalinYear, xItem.CreateDate, xItem.StopFlag);
            }
        }
    }
}
