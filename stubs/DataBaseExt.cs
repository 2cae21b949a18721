// 替代品(stub)：代替作者自家函式庫中未公開的 MyLibrary.DataBaseExt，
// 依傳入的 SELECT、WHERE、SET、ORDER 改寫儲存庫的 SQL 語法；空字串不改寫。
using System;
using System.Text.RegularExpressions;

namespace MyLibrary
{
    public static class DataBaseExt
    {
        /// <summary>
        /// 查詢：pSELECT 取代 * 欄位，pWHERE 接在 WHERE 1 = 1 之後，pORDER 取代 ORDER BY 的欄位
        /// </summary>
        public static string SelectExtension(string pSQL, string pSELECT, string pWHERE, string pORDER)
        {
            if (!string.IsNullOrEmpty(pSELECT)) { pSQL = new Regex(@"\*").Replace(pSQL, pSELECT, 1); }
            if (!string.IsNullOrEmpty(pORDER)) { pSQL = Regex.Replace(pSQL, @"ORDER BY[^\r\n]*", "ORDER BY " + pORDER); }
            return AddWhere(pSQL, pWHERE);
        }

        /// <summary>
        /// 刪除：pWHERE 接在 WHERE 1 = 1 之後
        /// </summary>
        public static string DeleteSqlExtension(string pSQL, string pWHERE)
        {
            return AddWhere(pSQL, pWHERE);
        }

        /// <summary>
        /// 修改：pSET 取代 SET 的欄位，pWHERE 接在 WHERE 1 = 1 之後
        /// </summary>
        public static string UpdateSqlExtension(string pSQL, string pSET, string pWHERE)
        {
            if (!string.IsNullOrEmpty(pSET)) { pSQL = Regex.Replace(pSQL, @"(?s)\bSET\b.*?(?=\bFROM\b)", "SET " + pSET + Environment.NewLine); }
            return AddWhere(pSQL, pWHERE);
        }

        private static string AddWhere(string pSQL, string pWHERE)
        {
            if (string.IsNullOrEmpty(pWHERE)) { return pSQL; }
            return pSQL.Replace("WHERE 1 = 1", "WHERE 1 = 1" + Environment.NewLine + pWHERE);
        }
    }
}
