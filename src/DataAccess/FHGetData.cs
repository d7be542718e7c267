/*
 * Produces one shipment row per pair of sending and receiving depot in the period; GetFHReport
 * runs the shared query into a temporary table and reads it back by sequence number.
 */
using Cloud.Public;
using System.Collections.Generic;

namespace RENVAREX.CuextReport.DataAccess
{
    /// <summary>
    /// 发货报表数据，按发货地、收货地汇总
    /// </summary>
    public class FHGetData
    {
        /// <summary>
        /// 发货报表与固定发货单共用的查询，日期参数 @starttime、@endtime（含两端）
        /// </summary>
        internal const string ReportSelect = "SELECT row_number() OVER (ORDER BY o.out_depotid, o.in_depotid) AS 序号, f.depot_name AS 发货地名称, t.depot_name AS 收货地名称, SUM(o.nums) AS 发货数量, SUM(o.nums * s.j_price) AS 原价金额, SUM(o.nums * o.s_price) AS 结算金额, ROUND(1.0 * SUM(o.nums * o.s_price) / SUM(o.nums * s.j_price), 2) AS 折扣"
            + " FROM outdepot o LEFT JOIN style s ON s.styleid = o.styleid LEFT JOIN depot f ON f.depotid = o.out_depotid LEFT JOIN depot t ON t.depotid = o.in_depotid"
            + " WHERE o.billdate BETWEEN @starttime AND @endtime GROUP BY o.out_depotid, o.in_depotid ORDER BY o.out_depotid, o.in_depotid";

        /// <summary>
        /// 发货报表，先写入临时表再读出
        /// </summary>
        public List<DbObject> GetFHReport(DbBase dbBase, Dictionary<string, ApiParam> Params, string tableName)
        {
            dbBase.Execute($"CREATE TEMP TABLE {tableName} AS {ReportSelect}", DAGetdata.Dates(Params["starttime"].Value, Params["endtime"].Value));
            return dbBase.Query($"SELECT * FROM {tableName} ORDER BY 序号", null);
        }
    }
}
