/*
 * Hands out a running number per year from table mivoBex01. For the given year it raises the
 * stored counter, or inserts 1 when the year has no row, then returns the current value. The
 * connection is looked up by its name in the config connectionStrings. All three statements run in
 * one transaction at Serializable isolation.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace mivoBex.DAT
{
    public class mivoBex01
    {
        /// <summary>
        /// 取得該年度的下一個系統編號(每年度各自從 1 起算)
        /// </summary>
        /// <param name="tmpDefault_Year">年度</param>
        /// <param name="tmpConnectionTxt">設定檔 connectionStrings 中的連線名稱</param>
        /// <returns>系統編號</returns>
        public int getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
        {
            ConnectionStringSettings vSetting = ConfigurationManager.ConnectionStrings[tmpConnectionTxt];
            DbProviderFactory vFactory = DbProviderFactories.GetFactory(vSetting.ProviderName);
            using (DbConnection vConnection = vFactory.CreateConnection())
            using (DbCommand vCommand = vFactory.CreateCommand())
            {
                vConnection.ConnectionString = vSetting.ConnectionString;
                vCommand.Connection = vConnection;
                // Trace: for a year with no row, the UPDATE changes nothing, the INSERT adds
                // (year, 1) and the SELECT returns 1. On the next call the UPDATE raises it to 2
                // and the INSERT's NOT EXISTS skips it.
                vCommand.CommandText =
@"
UPDATE mivoBex01 SET SystemNo = SystemNo + 1 WHERE SystemYear = @SystemYear;
INSERT INTO mivoBex01 (SystemYear, SystemNo)
    SELECT @SystemYear, 1 WHERE NOT EXISTS (SELECT 1 FROM mivoBex01 WHERE SystemYear = @SystemYear);
SELECT SystemNo FROM mivoBex01 WHERE SystemYear = @SystemYear;
";
                DbParameter vYear = vCommand.CreateParameter();
                vYear.ParameterName = "@SystemYear";
                vYear.Value = tmpDefault_Year;
                vCommand.Parameters.Add(vYear);

                vConnection.Open();
                using (DbTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.Serializable))
                {
                    vCommand.Transaction = vTransaction;
                    int vSystemNo = Convert.ToInt32(vCommand.ExecuteScalar());
                    vTransaction.Commit();
                    return vSystemNo;
                }
            }
        }
    }
}
