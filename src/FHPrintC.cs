/*
 * Handles the fixed shipment print request. It reads a start and an end date from the "id"
 * parameter and has FHPrintGet fill a temp table, named from the session temp table plus "FH". It
 * returns only that table's name, as "main_table", in the JSON data.
 */
using Cloud.Public;
using Cloud.Public.Entity;
using RENVAREX.CuextReport.DataAccess;
using System;

namespace RENVAREX.CuextReport.BusinessLogic
{
    class FHPrintC : BaseBusiness
    {
        /// <summary>
        /// 固定打印（吊牌、入库单、出库单）
        /// </summary>
        /// <returns></returns>
        [ApiAttr("business.print.FH.ten.get","打印固定发货单")]
        public CloudDataEntity GetPrintPickTable() 
        {
            var result = new CloudDataEntity();
            using (var dbBase = self.GetDbBase())
            {
                // "id" must hold the start and end parts separated by a comma, or the [1] index
                // throws.
                var idstr = self.Params["id"].Value;
                string starttime = idstr.Split(',')[0];
                // A time is appended so the whole end day is included; an end part D becomes "D
                // 23:59:59.997".
                string endtime = idstr.Split(',')[1] + " 23:59:59.997";

                string tempTable = self.GetTempTable + "FH";
                FHPrintGet dal = new FHPrintGet();

                dal.GetFHReportPrint(dbBase, self.Params, tempTable, starttime, endtime);
                DbObject parm = new DbObject();
                parm.Add("main_table", tempTable);
                result.Data = JsonHelper.ModelToJson(parm);
            }
            return result;
        }
    }
}
