/*
 * Builds the on-screen stock-in report in two steps that must run in order. Sizes lists the
 * distinct sizes received between the two dates. GetReport takes that result, copies the period's
 * lines into a temporary table and pivots them into one row per style and colour, with one summed
 * column per size. Dates builds the inclusive date parameters that these and the other data
 * classes bind.
 */
using Cloud.Public;
using System.Collections.Generic;
using System.Text;

namespace RENVAREX.CuextReport.DataAccess
{
    /// <summary>
    /// 商品入库报表数据，每个尺码一列
    /// </summary>
    public class DAGetdata
    {
        /// <summary>
        /// 入库报表与固定入库单共用的期间入库行，日期参数 @starttime、@endtime（含两端）
        /// </summary>
        internal const string PeriodLines = "SELECT * FROM indepot WHERE billdate BETWEEN @starttime AND @endtime";

        /// <summary>
        /// 期间内入库的尺码，list 中每个尺码一项（sizeid）
        /// </summary>
        public DbObject Sizes(DbBase dbBase, Dictionary<string, ApiParam> Params)
        {
            var sizes = new DbObject();
            // Sorting by sizeid fixes the order of the size columns, for example M, S, XL.
            sizes.Add("list", dbBase.Query("SELECT DISTINCT sizeid FROM indepot WHERE billdate BETWEEN @starttime AND @endtime ORDER BY sizeid", Dates(Params["starttime"].Value, Params["endtime"].Value)));
            return sizes;
        }

        /// <summary>
        /// 按款式、颜色汇总的入库数量，尺码列名为小写的 sizeid
        /// </summary>
        public List<DbObject> GetReport(DbBase dbBase, Dictionary<string, ApiParam> Params, string tableName, DbObject sizes)
        {
            var parameters = Dates(Params["starttime"].Value, Params["endtime"].Value);
            dbBase.Execute($"CREATE TEMP TABLE {tableName} AS {PeriodLines}", parameters);
            var sql = new StringBuilder("SELECT row_number() OVER (ORDER BY i.styleid, i.colorid) AS id, i.styleid, s.style_name, i.colorid, c.colorname");
            // sizes must be the object Sizes returns, whose "list" holds a List<DbObject>; an
            // empty list leaves only the fixed columns.
            var sizelist = sizes.GetArray("list");
            for (int i = 0; i < sizelist.Count; i++)
            {
                var sizeid = sizelist[i].GetString("sizeid");
                // Each column adds only that size's quantities: for style A colour 01, with M
                // lines of 2 and 3 and an S line of 1, "m" is 5, "s" is 1 and "xl" is 0.
                sql.Append($", SUM(CASE WHEN i.sizeid = @size{i} THEN i.nums ELSE 0 END) AS \"{sizeid.ToLower()}\"");
                parameters.Add("@size" + i, sizeid);
            }
            // nums sums every size, 6 in that example; LEFT JOIN keeps lines whose style or colour
            // has no match, with null names and price.
            sql.Append($", SUM(i.nums) AS nums, s.j_price FROM {tableName} i LEFT JOIN style s ON s.styleid = i.styleid LEFT JOIN color c ON c.colorid = i.colorid GROUP BY i.styleid, i.colorid ORDER BY i.styleid, i.colorid");
            return dbBase.Query(sql.ToString(), parameters);
        }

        /// <summary>
        /// 日期参数 @starttime、@endtime（含两端）
        /// </summary>
        internal static DbObject Dates(string starttime, string endtime)
        {
            var parameters = new DbObject();
            parameters.Add("@starttime", starttime);
            parameters.Add("@endtime", endtime);
            return parameters;
        }
    }
}
