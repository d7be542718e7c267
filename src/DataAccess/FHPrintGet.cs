/*
 * Writes the shipment report for the given dates into a permanent table named tempTable, which
 * stays after this connection closes so a print step can read it.
 */
using Cloud.Public;
using System.Collections.Generic;

namespace RENVAREX.CuextReport.DataAccess
{
    /// <summary>
    /// 固定发货单数据
    /// </summary>
    public class FHPrintGet
    {
        /// <summary>
        /// 把发货报表写入表 tempTable（非临时表，供打印读取）
        /// </summary>
        public void GetFHReportPrint(DbBase dbBase, Dictionary<string, ApiParam> Params, string tempTable, string starttime, string endtime)
        {
            dbBase.Execute($"CREATE TABLE {tempTable} AS {FHGetData.ReportSelect}", DAGetdata.Dates(starttime, endtime));
        }
    }
}
