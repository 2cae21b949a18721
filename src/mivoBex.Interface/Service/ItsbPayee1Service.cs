using mivoBex.Domain;

namespace mivoBex.Interface.Service
{
    /// <summary>
    /// Contract for deleting a row identified by both keys, payee kind and payee number.
    /// </summary>
    public interface ItsbPayee1Service
    {
        /// <summary>
        /// 依主鍵刪除表資料
        /// </summary>
        /// <param name="ptsbPayeeKind">繳款單位種類<br>(NCHAR(1), notnull)</param>
        /// <param name="ptsbPayeeNo1">繳納單位編號<br>(NVARCHAR(16), notnull)</param>
        /// <returns></returns>
        int DeleteDataByKeys(string ptsbPayeeKind, string ptsbPayeeNo1);
    }
}
