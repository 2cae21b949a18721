/*
 * xUnit tests that run the payee service over the configured "mivoBex" connection, plus the yearly
 * numbering of mivoBexBase01. The static constructor sets up AutoMapper once. The instance
 * constructor builds the tables through Program.CreateTables and inserts payees A0001, A0002 and
 * B0001. Assertions that expect exactly three rows, or a set order of names, rely on the tables
 * holding only those seeded rows.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using AutoMapper;
using mivoBex.Biz;
using mivoBex.Domain.DTOs;
using mivoBex.Example;
using mivoBex.Interface.AutoMapperProfile;
using mivoBex.Interface.Service;
using mivoBex.Repository;
using mivoBex.Service;
using Xunit;

namespace mivoBex.Tests
{
    /// <summary>
    /// 繳款單位各項作業，經 cysalinPayee1Service 與設定檔的連線執行
    /// </summary>
    public class cysalinPayee1ServiceTests
    {
        private readonly cysalinPayee1Service _service;

        /// <summary>
        /// A static constructor runs once before the first instance, so the mapper is not set up
        /// again for each test.
        /// </summary>
        static cysalinPayee1ServiceTests()
        {
            Mapper.Initialize(cfg => cfg.AddProfile<cysalinPayee1Profile>());
        }

        /// <summary>
        /// xUnit creates a new instance for every test, so this setup runs before each one.
        /// </summary>
        public cysalinPayee1ServiceTests()
        {
            ConnectionStringSettings xSetting = ConfigurationManager.ConnectionStrings["mivoBex"];
            Program.CreateTables(xSetting);

            _service = new cysalinPayee1Service(new cysalinPayee1Repository(xSetting.ConnectionString, xSetting.ProviderName));
            _service.NewData(Program.NewPayee("A", "0001", "臺北市政府"));
            _service.NewData(Program.NewPayee("A", "0002", "Joe's Café"));
            _service.NewData(Program.NewPayee("B", "0001", "新北市政府"));
        }

        private static string[] Keys(IEnumerable<cysalinPayee1DTO> pData)
        {
            // Joins kind and number into one string, e.g. kind "A" and number "0002" give "A0002",
            // so content and order can be compared as one array.
            return pData.Select(x => x.cysalinPayeeKind + x.cysalinPayeeNo1).ToArray();
        }

        [Fact]
        public void NewData_AddsPayee()
        {
            Assert.Equal(1, _service.NewData(Program.NewPayee("C", "0003", "臺中市政府")));

            cysalinPayee1DTO xFound = _service.SelectDataByKeys("C", "0003").Single();
            Assert.Equal("臺中市政府", xFound.cysalinPayeeName);
            Assert.Equal(2026, xFound.cysalinYear);
            Assert.Equal(new DateTime(2026, 1, 2), xFound.CreateDate);
            Assert.Null(xFound.StopDate);
        }

        [Fact]
        public void NewData_EmptyKindAndNo_ListsEachNumberedAndAddsNothing()
        {
            Exception ex = Assert.Throws<Exception>(() => _service.NewData(Program.NewPayee("", "", "空白")));

            // Each empty field gets its own line, numbered from 1. With only the number empty,
            // that field is listed as 1.
            Assert.Equal("1. cysalinPayeeKind不得為空！" + Environment.NewLine + "2. cysalinPayeeNo1不得為空！", ex.Message);
            Assert.Equal("1. cysalinPayeeNo1不得為空！", Assert.Throws<Exception>(() => _service.NewData(Program.NewPayee("C", "", "空白"))).Message);
            // The count is still three, so no rejected insert added a row.
            Assert.Equal(3, _service.SelectAllData().Count());
        }

        [Fact]
        public void EditData_ChangesOnlyPayeeFoundByOldKeys()
        {
            Assert.Equal(1, _service.EditData(Program.NewPayee("A", "0001", "臺北市政府財政局"), "A", "0001"));
            // Old keys that match no row give 0 rather than an exception.
            Assert.Equal(0, _service.EditData(Program.NewPayee("C", "0009", "不存在"), "C", "0009"));

            Assert.Equal(new[] { "臺北市政府財政局", "Joe's Café", "新北市政府" },
                         _service.SelectAllData().Select(x => x.cysalinPayeeName));
        }

        [Fact]
        public void SelectDataByKeys_ReturnsThatPayeeOnly()
        {
            Assert.Equal(new[] { "A0002" }, Keys(_service.SelectDataByKeys("A", "0002")));
        }

        [Fact]
        public void SelectAllData_ListsAllInKeyOrder()
        {
            Assert.Equal(new[] { "A0001", "A0002", "B0001" }, Keys(_service.SelectAllData()));
        }

        [Fact]
        public void SelectDataWithSearchByPage_FiltersOrdersAndPagesWithTotal()
        {
            int iTotal;
            var xByNo = new Dictionary<string, string> { { "cysalinPayeeNo1", "0001" } };
            // Ordering by kind DESC puts B0001 before A0001. iTotal counts every match (2), not
            // just the rows on the page.
            Assert.Equal(new[] { "B0001", "A0001" }, Keys(_service.SelectDataWithSearchByPage(xByNo, "A.cysalinPayeeKind DESC", 0, 10, out iTotal)));
            Assert.Equal(2, iTotal);

            //預設排序 A.cysalinPayeeKind,A.cysalinPayeeNo1 DESC，第二頁
            var xByKind = new Dictionary<string, string> { { "cysalinPayeeKind", "A" } };
            // Under the default order the kind-A rows come as A0002 then A0001. Page index 1 of
            // size 1 skips one row and gives A0001, which shows that pages are zero-based.
            Assert.Equal(new[] { "A0001" }, Keys(_service.SelectDataWithSearchByPage(xByKind, 1, 1, out iTotal)));
            Assert.Equal(2, iTotal);
        }

        [Fact]
        public void SelectDataWithSearchByPage_EscapesQuote()
        {
            int iTotal;
            var xSearch = new Dictionary<string, string> { { "cysalinPayeeName", "Joe's" } };

            // "Joe's" finds "Joe's Café", so a name search matches more than whole names, and the
            // quote in the value does not break the query.
            Assert.Equal(new[] { "A0002" }, Keys(_service.SelectDataWithSearchByPage(xSearch, 0, 10, out iTotal)));
            Assert.Equal(1, iTotal);
        }

        [Theory]
        [InlineData("A.cysalinPayeeNo1; DROP TABLE cysalinPayee1")]
        [InlineData("A.NoSuchColumn")]
        [InlineData("A.cysalinPayeeNo1 SIDEWAYS")]
        public void SelectDataWithSearchByPage_RefusesOrderNamingNoColumn(string pORDER)
        {
            int iTotal;
            // Assert.Throws checks the exact type, so a subclass such as ArgumentNullException
            // would fail these cases.
            Assert.Throws<ArgumentException>(() => _service.SelectDataWithSearchByPage(null, pORDER, 0, 10, out iTotal));
        }

        [Fact]
        public void DeleteDataByKeys_ThroughInterface_DeletesThatPayeeOnly()
        {
            ItsbPayee1Service xService = _service;

            Assert.Equal(1, xService.DeleteDataByKeys("B", "0001"));
            Assert.Equal(new[] { "A0001", "A0002" }, Keys(_service.SelectAllData()));
        }

        [Fact]
        public void EmptyKeys_AreRefused()
        {
            // Empty strings, not only nulls, give an ArgumentNullException. ParamName carries the
            // service's parameter names, so renaming those parameters breaks these asserts.
            Assert.Equal("ptsbPayeeKind", Assert.Throws<ArgumentNullException>(() => _service.SelectDataByKeys("", "0001")).ParamName);
            Assert.Equal("ptsbPayeeNo1", Assert.Throws<ArgumentNullException>(() => _service.DeleteDataByKeys("A", "")).ParamName);
            Assert.Equal("ptsbPayeeKindOld", Assert.Throws<ArgumentNullException>(() => _service.EditData(Program.NewPayee("A", "0001", "x"), "", "0001")).ParamName);
            // None of the refused calls changed the three seeded rows.
            Assert.Equal(3, _service.SelectAllData().Count());
        }

        [Fact]
        public void GetSystemNo_CountsEachYearOnItsOwn()
        {
            mivoBexBase01 xBase = new mivoBexBase01();

            // Assert.Equal enumerates the lazy Select in order, so the calls run one after
            // another: 2026 gives 1, 2026 gives 2, 2027 gives 1 on its own counter, and 2026 gives
            // 3.
            Assert.Equal(new[] { 1, 2, 1, 3 }, new[] { 2026, 2026, 2027, 2026 }.Select(x => xBase.getSystemNo(x, "mivoBex")));

            // 同時取號也不重複
            foreach (int xYear in Enumerable.Range(2028, 25))
            {
                // For each of 25 new years, four parallel calls must give exactly 1 to 4 once
                // sorted, with no number repeated or skipped.
                Assert.Equal(Enumerable.Range(1, 4), Enumerable.Repeat(xYear, 4).AsParallel().WithDegreeOfParallelism(4).Select(x => xBase.getSystemNo(x, "mivoBex")).OrderBy(x => x));
            }
        }
    }
}
