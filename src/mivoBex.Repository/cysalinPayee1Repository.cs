/*
 * Builds the SQL text used to query, insert, update and delete rows of the cysalinPayee1 table,
 * for the generic ADO repository it extends. The select, delete and update statements filter on
 * cysalinPayeeKind and cysalinPayeeNo1, with parameters named after their columns. The free-form
 * select, delete and update text is passed to DataBaseExt helpers together with the caller's
 * fragments.
 */
using System.Data.Common;
using Core;
using Core.Repository;
using mivoBex.Domain;
using mivoBex.Interface;
using mivoBex.Interface.Repository;
using MyLibrary;

namespace mivoBex.Repository
{
    /// <summary>
    /// Only the connection string and provider name are stored, and they go to the base class; this
    /// class keeps no state of its own.
    /// </summary>
    public class cysalinPayee1Repository : GenericADORepository<cysalinPayee1>, ItsbPayee1Repository
    {
        #region -- 建构函式 --
        /// <summary>
        /// 建构函式
        /// </summary>
        /// <param name="pConnectionString">连接字符串</param>
        /// <param name="pProviderName">提供者名称</param>
        public cysalinPayee1Repository(string pConnectionString, string pProviderName)
            : base(pConnectionString, pProviderName)
        {
        }
        #endregion  //建构函式

        #region -- ICRUD 的实作 --
        /// <summary>
        /// 查询(fttd02S#sqs#fttd02T.Repository.fttd02S.SelectSQL.vm)
        /// </summary>
        /// <returns>SQL 语法</returns>
        protected override string SelectSQL()
        {
            // Each filter has the form "column = @p OR @p IS NULL", so a null parameter drops that
            // condition. With Kind 'A' and No1 null, every row of kind 'A' comes back, sorted by
            // No1.
            string xSQL =
@"
SELECT TOP 100 PERCENT *
    FROM cysalinPayee1 A
    WHERE 1 = 1
    --AND (A.{@Key} = @{@Key} OR {@Key} IS NULL)
	AND (A.cysalinPayeeKind = @cysalinPayeeKind OR @cysalinPayeeKind IS NULL)
AND (A.cysalinPayeeNo1 = @cysalinPayeeNo1 OR @cysalinPayeeNo1 IS NULL)

    ORDER BY  A.cysalinPayeeKind ,A.cysalinPayeeNo1             --A.{@Key}
";
            return xSQL;
        }

        /// <summary>
        /// 任意查询(fttd02S#sqs#fttd02T.Repository.fttd02S.SelectAll.vm)
        /// </summary>
        /// <param name="pSELECT">SELECT语法</param>
        /// <param name="pWHERE">WHERE语法</param>
        /// <param name="pORDER">ORDER语法</param>
        /// <returns></returns>
        protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
        {
            // The base query has no filters of its own, so any narrowing comes from pWHERE.
            string xSQL =
@"
SELECT TOP 100 PERCENT *
    FROM cysalinPayee1 A
    WHERE 1 = 1
    ORDER BY   A.cysalinPayeeKind ,A.cysalinPayeeNo1       
";
            // The final statement comes from SelectExtension, built from this base text and the
            // three fragments.
            return DataBaseExt.SelectExtension(xSQL, pSELECT, pWHERE,
                pORDER);//查询
        }

        /// <summary>
        /// 新增(fttd02S#sqs#fttd02T.Repository.fttd02S.InsertSQL.vm)
        /// </summary>
        /// <returns>SQL 语法</returns>
        protected override string InsertSQL()
        {
            // All 11 columns get their values from parameters that share the column's name.
            string xSQL =
@"
INSERT INTO cysalinPayee1
    ( cysalinPayeeNo1,
cysalinPayeeKind,
cysalinYear,
cysalinPayeeName,
cysalinPayeeRoleNo,
cysalinPayeePropertyNo,
cysalinCityID,
cysalinCityAreaNo,
CreateDate,
StopFlag,
StopDate
)
VALUES
    (@cysalinPayeeNo1,
@cysalinPayeeKind,
@cysalinYear,
@cysalinPayeeName,
@cysalinPayeeRoleNo,
@cysalinPayeePropertyNo,
@cysalinCityID,
@cysalinCityAreaNo,
@CreateDate,
@StopFlag,
@StopDate
)
";
            return xSQL;
        }

        /// <summary>
        /// 刪除(fttd02S#sqs#fttd02T.Repository.fttd02S.DeleteSQL.vm)
        /// </summary>
        /// <param name="pWHERE">传入 where 条件式</param>
        /// <returns>SQL 语法</returns>
        protected override string DeleteSQL(string pWHERE)
        {
            // The same null-skipping filters apply here, so if both keys are null every row in the
            // table matches.
            string xSQL =
@"
DELETE A
    FROM cysalinPayee1 A
    WHERE 1 = 1
	AND (A.cysalinPayeeKind = @cysalinPayeeKind OR @cysalinPayeeKind IS NULL)
AND (A.cysalinPayeeNo1 = @cysalinPayeeNo1 OR @cysalinPayeeNo1 IS NULL)

";
            // DeleteSqlExtension gets the base delete and pWHERE, and its result is the statement
            // returned.
            return DataBaseExt.DeleteSqlExtension(xSQL,
                    pWHERE);
        }

        /// <summary>
        /// 修改(fttd02S#sqs#fttd02T.Repository.fttd02S.UpdateSQL.vm)
        /// </summary>
        /// <param name="pSET">传入 set 栏位</param>
        /// <param name="pWHERE">传入 where 条件</param>
        /// <returns>SQL 语法</returns>
        protected override string UpdateSQL(string pSET,//update set
            string pWHERE)//update where
        {
            // The two key columns are set from the same parameters used in the WHERE clause. A
            // matched row therefore keeps its key, so this statement cannot move a row to a new
            // key.
            string xSQL =
@"
UPDATE A
    SET cysalinPayeeNo1 = @cysalinPayeeNo1,
cysalinPayeeKind = @cysalinPayeeKind,
cysalinYear = @cysalinYear,
cysalinPayeeName = @cysalinPayeeName,
cysalinPayeeRoleNo = @cysalinPayeeRoleNo,
cysalinPayeePropertyNo = @cysalinPayeePropertyNo,
cysalinCityID = @cysalinCityID,
cysalinCityAreaNo = @cysalinCityAreaNo,
CreateDate = @CreateDate,
StopFlag = @StopFlag,
StopDate = @StopDate

    FROM cysalinPayee1 A
    WHERE 1 = 1
	AND (A.cysalinPayeeKind = @cysalinPayeeKind OR @cysalinPayeeKind IS NULL)
AND (A.cysalinPayeeNo1 = @cysalinPayeeNo1 OR @cysalinPayeeNo1 IS NULL)

";
            // UpdateSqlExtension combines this base text with pSET and pWHERE.
            return DataBaseExt.UpdateSqlExtension(xSQL,
                    pSET, pWHERE);

        }
        #endregion  //ICRUD 的实作
    }
}
