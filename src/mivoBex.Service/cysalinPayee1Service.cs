/*
 * Creates, edits, queries and deletes cysalinPayee1 records by mapping DTOs to entities with
 * AutoMapper and passing them to an injected repository. NewData and EditData run validation, the
 * repository write and the after-save hook inside one TransactionScope, so a failure at any step
 * rolls the write back. Queries turn a dictionary of field values into AND ... LIKE clauses and
 * pass them on with an ORDER BY list that is checked against the entity's properties. Results are
 * counted, paged and mapped back to DTOs.
 */
using AutoMapper;
using System.Collections.Generic;
using System.Linq;
using mivoBex.Domain;
using System;
using System.Transactions;
using System.Reflection;
using mivoBex.Interface.Repository;
using mivoBex.Interface.Service;
using mivoBex.Domain.DTOs;

namespace mivoBex.Service
{
    /// <summary>
    /// Implements ItsbPayee1Service over a single ItsbPayee1Repository. Every method works through
    /// that repository and the static AutoMapper Mapper, and no other state is kept between calls.
    /// </summary>
    public class cysalinPayee1Service : ItsbPayee1Service
    {
        /// <summary>
        /// Set once by the constructor and shared by every read and write below.
        /// </summary>
        private ItsbPayee1Repository _cysalinPayee1Repository;

        /// <summary>
        /// Stores the supplied repository. All later calls use this instance.
        /// </summary>
        public cysalinPayee1Service(ItsbPayee1Repository cysalinPayee1Repository)
        {
            _cysalinPayee1Repository = cysalinPayee1Repository;
        }

        #region ==> 儲存資料
        /// <summary>
        /// 新增資料
        /// </summary>
        /// <param name="pDataModel">網頁Model</param>
        /// <returns></returns>
        public int NewData(cysalinPayee1DTO pDataModel)
        {
            // The scope spans validation, insert and the after-save check. If any of them throws,
            // disposing the scope without Complete rolls the insert back.
            using (var Tx = new TransactionScope())
            {
                int iResult = 0;

                try
                {
                    // A null DTO skips all work. The scope still completes and the method returns
                    // 0.
                    if (pDataModel != null)
                    {
                        //執行特定商務邏輯檢查(儲存之前)
                        CheckDataBeforeSave(pDataModel);

                        // AutoMapper builds a new entity from the DTO. The static Mapper must have
                        // a DTO-to-entity map configured for this call to succeed.
                        cysalinPayee1 newEntity = Mapper.Map<cysalinPayee1>(pDataModel);
                        iResult += _cysalinPayee1Repository.InsertData(newEntity);

                        //執行特定商務邏輯檢查(儲存之後)
                        CheckDataAfterSave(pDataModel);
                    }

                    //Commit
                    Tx.Complete();
                }
                catch (Exception ex)
                {
                    // throw; rethrows the original exception with its stack trace. Leaving the
                    // using block without Complete then aborts the transaction.
                    throw;
                }

                return iResult;
            }
        }

        /// <summary>
        /// 修改資料
        /// </summary>
        /// <param name="pDataModel">網頁Model</param>
        /// <returns></returns>
        public int EditData(cysalinPayee1DTO pDataModel,
                  string ptsbPayeeKindOld, string ptsbPayeeNo1Old)
        {
            // The old key values identify the stored row, so the DTO may carry new key values that
            // are written onto that row.
            using (var Tx = new TransactionScope())
            {
                int iResult = 0;

                try
                {
                    // Both old keys must be non-empty. An empty string raises
                    // ArgumentNullException naming the parameter.
                    if (string.IsNullOrEmpty(ptsbPayeeKindOld.ToString())) { throw new ArgumentNullException("ptsbPayeeKindOld"); }
                    if (string.IsNullOrEmpty(ptsbPayeeNo1Old.ToString())) { throw new ArgumentNullException("ptsbPayeeNo1Old"); }

                    //查詢原先要修改的資料
                    cysalinPayee1 updatedEntity = _cysalinPayee1Repository.SelectData(
                                                   new cysalinPayee1() { cysalinPayeeKind = ptsbPayeeKindOld, cysalinPayeeNo1 = ptsbPayeeNo1Old })
                                               .FirstOrDefault();
                    // If the DTO is null or no row matches the old keys, nothing is updated, the
                    // scope still completes and 0 is returned.
                    if (pDataModel != null && updatedEntity != null)
                    {
                        //執行特定商務邏輯檢查(儲存之前)
                        CheckDataBeforeSave(pDataModel);
                        
                        // This Map overload copies the DTO's values onto the already-loaded entity
                        // in place instead of creating a new one. UpdateData therefore receives
                        // the fetched instance with its fields changed.
                        Mapper.Map<cysalinPayee1DTO, cysalinPayee1>(pDataModel, updatedEntity);
                        iResult += _cysalinPayee1Repository.UpdateData(updatedEntity);

                        //執行特定商務邏輯檢查(儲存之後)
                        CheckDataAfterSave(pDataModel);
                    }

                    Tx.Complete();

                }
                catch (Exception ex)
                {
                    throw;
                }

                return iResult;
            }
        }

        /// <summary>
        /// 儲存(或刪除)資料之前的檢查作業
        /// </summary>
        /// <param name="pDataModel"></param>
        public void CheckDataBeforeSave(cysalinPayee1DTO pDataModel)
        {
            // With the default TransactionScopeOption.Required, this scope joins the caller's
            // ambient transaction, so a validation failure here also dooms the outer insert or
            // update. When called on its own, it creates its own transaction.
            using (var Tx = new TransactionScope())
            {
                try
                {
                    string strErrorFields = string.Empty;
                    // Numbering counter for the error lines. It grows only when an error is added,
                    // so messages are numbered 1, 2 in the order they are detected.
                    int iStartNo = 1;

                    // Both keys are checked before anything is thrown, so one exception reports
                    // every empty field.
                    if (string.IsNullOrEmpty(pDataModel.cysalinPayeeKind.ToString()))
                    {
                        // A newline is inserted only between messages. For example, both keys
                        // empty gives "1. cysalinPayeeKind不得為空！", a newline, then "2.
                        // cysalinPayeeNo1不得為空！". Only cysalinPayeeNo1 empty gives a single line
                        // numbered 1.
                        strErrorFields += (!string.IsNullOrEmpty(strErrorFields) ? Environment.NewLine : string.Empty) +
                                          string.Format("{0}. cysalinPayeeKind不得為空！", iStartNo.ToString());
                        iStartNo += 1;
                    }

                    if (string.IsNullOrEmpty(pDataModel.cysalinPayeeNo1.ToString()))
                    {
                        strErrorFields += (!string.IsNullOrEmpty(strErrorFields) ? Environment.NewLine : string.Empty) +
                                          string.Format("{0}. cysalinPayeeNo1不得為空！", iStartNo.ToString());
                        iStartNo += 1;
                    }

                    if (!string.IsNullOrEmpty(strErrorFields))
                    {
                        // A plain Exception carries the collected, numbered message to the caller.
                        throw new Exception(strErrorFields);
                    }

                    //Commit
                    Tx.Complete();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 儲存(或刪除)資料後的檢查作業
        /// </summary>
        /// <param name="pDataModel"></param>
        public void CheckDataAfterSave(cysalinPayee1DTO pDataModel)
        {

        }
        #endregion

        #region ==> 查詢資料

        /// <summary>
        /// 依條件查詢資料(分頁)
        /// </summary>
        /// <param name="pSearchValue">查詢值</param> 
        /// <param name="pORDER">排序</param>        
        /// <param name="pPageIndex">目前頁數</param>
        /// <param name="pPageSize">每頁顯示筆數</param>
        /// <param name="pTotalCount">傳回總筆數</param>
        /// <returns></returns>
        public IEnumerable<cysalinPayee1DTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue,
                                                                   string pORDER, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // Both SQL fragments are built before any query runs. CheckOrderSQL throws
            // ArgumentException on an invalid sort list, so the repository is never called in that
            // case.
            string SQLFilter = GetSearchFilterSQL(pSearchValue);
            string SQLOrder = CheckOrderSQL(pORDER);
            
            //查詢資料
            var iQuery = _cysalinPayee1Repository.SelectAnyData(string.Empty, SQLFilter, SQLOrder);
            //傳回總筆數           
            pTotalCount = iQuery.Count();
            //取多少筆資料
            iQuery = iQuery.Skip(pPageIndex * pPageSize).Take(pPageSize);

            // Paging is zero-based: pPageIndex 2 with pPageSize 10 skips 20 rows and maps rows
            // 21–30. pTotalCount was taken before Skip/Take, so it holds the count of every
            // matching row.
            return Mapper.Map<IEnumerable<cysalinPayee1DTO>>(iQuery);
        }

        /// <summary>
        /// 依條件查詢資料(分頁)
        /// </summary>
        /// <param name="pSearchValue">查詢值</param>      
        /// <param name="pPageIndex">目前頁數</param>
        /// <param name="pPageSize">每頁顯示筆數</param>
        /// <param name="pTotalCount">傳回總筆數</param>
        /// <returns></returns>
        public IEnumerable<cysalinPayee1DTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue,
                                                                   int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // Split on commas this gives "A.cysalinPayeeKind" and "A.cysalinPayeeNo1  DESC". The
            // double space is harmless because CheckOrderSQL drops empty tokens. DESC applies only
            // to cysalinPayeeNo1, so cysalinPayeeKind sorts in SQL's default ascending order.
            const string cORDER = "A.cysalinPayeeKind,A.cysalinPayeeNo1  DESC";

            return SelectDataWithSearchByPage(pSearchValue, cORDER, pPageIndex, pPageSize, out pTotalCount);
        }

        /// <summary>
        /// 將查詢值中的單引號跳脫
        /// </summary>
        /// <param name="pValue">查詢值</param>
        /// <returns></returns>
        private static string EscapeSqlLiteral(string pValue)
        {
            // Doubling each single quote keeps a value such as ab'c inside its quoted literal as
            // ab''c. A null value is returned unchanged.
            return pValue == null ? pValue : pValue.Replace("'", "''");
        }

        /// <summary>
        /// 檢查排序字串僅包含資料欄位與排序方向
        /// </summary>
        /// <param name="pORDER">排序</param>
        /// <returns></returns>
        private static string CheckOrderSQL(string pORDER)
        {
            // A null or empty order means no sort list and is returned as given.
            if (string.IsNullOrEmpty(pORDER)) { return pORDER; }

            foreach (string strItem in pORDER.Split(','))
            {
                // Splits each comma item on whitespace with empty entries removed, so
                // "A.cysalinPayeeNo1  DESC" yields exactly two tokens.
                string[] arrPart = strItem.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                string strColumn = arrPart.Length > 0 ? arrPart[0] : string.Empty;
                // An optional "A." prefix, matched case-insensitively, is removed before the
                // property lookup, since entity property names carry no table alias.
                if (strColumn.StartsWith("A.", StringComparison.OrdinalIgnoreCase)) { strColumn = strColumn.Substring(2); }

                // An item is valid only if it has one or two tokens, its column is a public
                // instance property of cysalinPayee1 (case ignored), and its optional direction is
                // ASC or DESC. An empty item from a trailing comma has zero tokens and fails.
                bool bValid = arrPart.Length >= 1 && arrPart.Length <= 2
                              && strColumn.Length > 0
                              && typeof(cysalinPayee1).GetProperty(strColumn, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null
                              && (arrPart.Length == 1
                                  || arrPart[1].Equals("ASC", StringComparison.OrdinalIgnoreCase)
                                  || arrPart[1].Equals("DESC", StringComparison.OrdinalIgnoreCase));
                if (!bValid) { throw new ArgumentException("pORDER"); }
            }

            // The original string, not a rebuilt one, is returned once every item passes.
            return pORDER;
        }

        /// <summary>
        /// 取得查詢SQL字串
        /// </summary>
        /// <param name="pSearchValue">查詢值</param>   
        /// <returns></returns>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            string strResult = "";
            string strKEY = "";

            // A null or empty dictionary yields an empty string.
            if (pSearchValue != null && pSearchValue.Count > 0)
            {
                //cysalinPayeeNo1
                strKEY = "cysalinPayeeNo1";
                // Each recognised key with a non-empty value adds one line of the form AND
                // A.<column> LIKE '%value%'. Keys not listed here are ignored. For example,
                // {cysalinPayeeNo1: "12", cysalinYear: ""} produces only "AND A.cysalinPayeeNo1
                // LIKE '%12%' " followed by a newline.
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinPayeeNo1 LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //cysalinPayeeKind
                strKEY = "cysalinPayeeKind";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinPayeeKind LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //cysalinYear
                strKEY = "cysalinYear";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinYear LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //cysalinPayeeName
                strKEY = "cysalinPayeeName";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinPayeeName LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //cysalinPayeeRoleNo
                strKEY = "cysalinPayeeRoleNo";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinPayeeRoleNo LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //cysalinPayeePropertyNo
                strKEY = "cysalinPayeePropertyNo";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinPayeePropertyNo LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //cysalinCityID
                strKEY = "cysalinCityID";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinCityID LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //cysalinCityAreaNo
                strKEY = "cysalinCityAreaNo";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.cysalinCityAreaNo LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //CreateDate
                strKEY = "CreateDate";
                // Date and flag fields are also matched with LIKE as substrings, not by range or
                // equality.
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.CreateDate LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //StopFlag
                strKEY = "StopFlag";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.StopFlag LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }

                //StopDate
                strKEY = "StopDate";
                if (pSearchValue.ContainsKey(strKEY) && !string.IsNullOrEmpty(pSearchValue[strKEY]))
                {
                    strResult += "AND A.StopDate LIKE '%" + EscapeSqlLiteral(pSearchValue[strKEY]) + "%' " + Environment.NewLine;
                }
            }

            return strResult;
        }

        /// <summary>
        /// 查詢所有資料
        /// </summary>
        /// <returns></returns>
        public IEnumerable<cysalinPayee1DTO> SelectAllData()
        {
            // Empty select, filter and order strings are passed to SelectAnyData, and every row it
            // returns is mapped to DTOs without paging.
            return Mapper.Map<IEnumerable<cysalinPayee1DTO>>(_cysalinPayee1Repository.SelectAnyData(string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// 依鍵值查詢某筆資料
        /// </summary>
        /// <param name="ptsbPayeeKind"></param>
        /// <param name="ptsbPayeeNo1"></param>
        /// <returns></returns>
        public IEnumerable<cysalinPayee1DTO> SelectDataByKeys(string ptsbPayeeKind, string ptsbPayeeNo1)
        {
            // Both keys must be non-empty. They are then sent to SelectData as an entity carrying
            // only the two key fields.
            if (string.IsNullOrEmpty(ptsbPayeeKind.ToString())) { throw new ArgumentNullException("ptsbPayeeKind"); }
            if (string.IsNullOrEmpty(ptsbPayeeNo1.ToString())) { throw new ArgumentNullException("ptsbPayeeNo1"); }

            // Returns the mapped sequence from SelectData rather than a single DTO, so the caller
            // takes the record from it.
            return Mapper.Map<IEnumerable<cysalinPayee1DTO>>(
                    _cysalinPayee1Repository.SelectData(
                        new cysalinPayee1 { cysalinPayeeKind = ptsbPayeeKind, cysalinPayeeNo1 = ptsbPayeeNo1 }));
        }
        #endregion

        #region ==> 刪除資料
        /// <summary>
        /// 依照鍵值刪除一筆資料
        /// </summary>
        /// <param name="ptsbPayeeKind"></param>
        /// <param name="ptsbPayeeNo1"></param>
        /// <returns></returns>
        public int DeleteDataByKeys(string ptsbPayeeKind, string ptsbPayeeNo1)
        {
            // Keys are checked before the transaction opens, so invalid arguments throw without
            // starting one.
            if (string.IsNullOrEmpty(ptsbPayeeKind.ToString())) { throw new ArgumentNullException("ptsbPayeeKind"); }
            if (string.IsNullOrEmpty(ptsbPayeeNo1.ToString())) { throw new ArgumentNullException("ptsbPayeeNo1"); }

            using (var Tx = new TransactionScope())
            {
                int iResult = 0;

                // Only the two key fields are set on the entity given to DeleteData. They identify
                // the row to delete, and its result is returned after Complete.
                try
                {
                    //刪除資料
                    iResult = _cysalinPayee1Repository.DeleteData(new cysalinPayee1
                    {
                        cysalinPayeeKind = ptsbPayeeKind,
                        cysalinPayeeNo1 = ptsbPayeeNo1
                    });

                    //Commit
                    Tx.Complete();
                }
                catch (Exception ex)
                {
                    throw;
                }

                return iResult;
            }
        }
        #endregion

    }
}
