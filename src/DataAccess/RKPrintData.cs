/*
 * Writes the stock-in slip: the period's lines go into a temporary table, then are summed per
 * style, colour and size into the permanent table tempTable, so sizes stay as rows, not columns.
 */
using Cloud.Public;
using System.Collections.Generic;

namespace RENVAREX.CuextReport.DataAccess
{
    /// <summary>
    /// 固定入库单数据
    /// </summary>
    public class RKPrintData
    {
        /// <summary>
        /// 期间内的入库先放入临时表 tempTable1，再按款式、颜色、尺码汇总写入表 tempTable（非临时表，供打印读取）
        /// </summary>
        public void GetReportRK(DbBase dbBase, Dictionary<string, ApiParam> Params, string tempTable1, string tempTable, string starttime, string endtime)
        {
            dbBase.Execute($"CREATE TEMP TABLE {tempTable1} AS {DAGetdata.PeriodLines}", DAGetdata.Dates(starttime, endtime));
            // tempTable1 must be new on this connection, and tempTable must be new in the
            // database.
            dbBase.Execute($"CREATE TABLE {tempTable} AS SELECT row_number() OVER (ORDER BY i.styleid, i.colorid, i.sizeid) AS id, i.styleid, s.style_name, i.colorid, c.colorname, i.sizeid, SUM(i.nums) AS nums, s.j_price"
                + $" FROM {tempTable1} i LEFT JOIN style s ON s.styleid = i.styleid LEFT JOIN color c ON c.colorid = i.colorid GROUP BY i.styleid, i.colorid, i.sizeid ORDER BY i.styleid, i.colorid, i.sizeid", null);
        }
    }
}
