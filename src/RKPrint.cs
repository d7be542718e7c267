/*
 * Handles the fixed stock-in print request. It splits "id" into a start and an end date. It passes
 * RKPrintData both the plain session temp table name and that name with "RK" appended. Only the
 * "RK" name is returned, as "main_table".
 */
using Cloud.Public;
using Cloud.Public.Entity;
using RENVAREX.CuextReport.DataAccess;
using System;

namespace RENVAREX.CuextReport.BusinessLogic
{
    [ApiAttr("入库固定报表")]
    class RKPrint : BaseBusiness
    {
        /// <summary>
        /// 固定打印（吊牌、入库单、出库单）
        /// </summary>
        /// <returns></returns>
        [ApiAttr("report.define.print.get", "入库固定报表")]
        public CloudDataEntity GetReportPrint()
        {
            var result = new CloudDataEntity();
            using (var dbBase = self.GetDbBase())
            {
                var idstr = self.Params["id"].Value;
                string starttime = idstr.Split(',')[0];
                // The end part is passed as given, with no end-of-day time appended, unlike the
                // shipment print.
                string endtime = idstr.Split(',')[1];                                             
                string tempTable = self.GetTempTable + "RK";
                // The base temp table name is handed over as a second table, separate from the
                // "RK" table that is returned.
                string tempTable1 = self.GetTempTable;
                RKPrintData dal = new RKPrintData();

                dal.GetReportRK(dbBase, self.Params, tempTable1, tempTable, starttime, endtime);
                DbObject parm = new DbObject();
                parm.Add("main_table", tempTable);
                result.Data = JsonHelper.ModelToJson(parm);
            }
            return result;
        }
    }
}
