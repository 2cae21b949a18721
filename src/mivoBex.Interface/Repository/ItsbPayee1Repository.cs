using System.Collections.Generic;
using mivoBex.Domain;

namespace mivoBex.Interface.Repository
{
    public interface ItsbPayee1Repository
    {
        /// <summary>
        /// 依主鍵查詢資料
        /// </summary>
        /// <param name="pEntity">含主鍵的資料</param>
        /// <returns></returns>
        IEnumerable<cysalinPayee1> SelectData(cysalinPayee1 pEntity);

        /// <summary>
        /// 任意查詢資料
        /// </summary>
        /// <param name="pSELECT">SELECT語法</param>
        /// <param name="pWHERE">WHERE語法</param>
        /// <param name="pORDER">ORDER語法</param>
        /// <returns></returns>
        IEnumerable<cysalinPayee1> SelectAnyData(string pSELECT, string pWHERE, string pORDER);

        /// <summary>
        /// 新增資料
        /// </summary>
        /// <param name="pEntity">資料</param>
        /// <returns>異動筆數</returns>
        int InsertData(cysalinPayee1 pEntity);

        /// <summary>
        /// 依主鍵修改資料
        /// </summary>
        /// <param name="pEntity">資料</param>
        /// <returns>異動筆數</returns>
        int UpdateData(cysalinPayee1 pEntity);

        /// <summary>
        /// 依主鍵刪除資料
        /// </summary>
        /// <param name="pEntity">含主鍵的資料</param>
        /// <returns>異動筆數</returns>
        int DeleteData(cysalinPayee1 pEntity);
    }
}
