/*
 * Serves the fixed shipment report through one report connection. GetFields supplies a fixed
 * column layout with no size columns, and GetFHReport supplies the rows. Both are serialised to
 * JSON: the layout goes into MessageInfo and the rows into Data.
 */
using Cloud.Public.Entity;
using System.Collections.Generic;
using Cloud.Public;
using RENVAREX.CuextReport.DataAccess;

namespace RENVAREX.CuextReport.BusinessLogic
{
    /// <summary>
    /// 固定模板报表-发货
    /// 返回列[序号,发货地名称,收货地名称,发货数量,原价金额,结算金额,折扣]不带尺码
    /// </summary>
    [ApiAttr("固定报表-发货报表")]
    class FHReport : BaseBusiness
    {
        /// <summary>
        /// 发货报表
        /// </summary>
        /// <returns></returns>
        [ApiAttr("report.customsell.FHget", "发货固定报表")]
        public CloudDataEntity GetFHdate()
        {
            // Both JSON strings are built and returned inside the using block, so the data access
            // runs while the connection is open and it is disposed afterwards.
            using (DbReport dbBase = self.GetDbReport())
            {
                var result = new CloudDataEntity();
                var dal = new FHGetData();
                // MessageInfo carries the column definitions here, not a text message.
                result.MessageInfo = JsonHelper.ModelToJson(GetFields());
                // The session temp table name is passed straight through; unlike the print
                // endpoints, no suffix is added.
                result.Data = JsonHelper.ModelToJson(dal.GetFHReport(dbBase, self.Params, self.GetTempTable));
                return result;
            }
        }
            /// <summary>
            /// 返回前台显示列
            /// </summary>
            /// <returns></returns>
            private List<DevGridViewColumns> GetFields()
        {

            // In the grid footer, the row number column shows a count, and quantity and both
            // amounts show sums. Discount has no summary.
            return new List<DevGridViewColumns>
           {
               new DevGridViewColumns{FieldName = "序号",Caption="序号", Visible = true,Width=60,SummaryItem=SummaryItem.Count},
               new DevGridViewColumns{FieldName = "发货地名称",Caption="发货地名称", Visible = true,Width=80},
               new DevGridViewColumns{FieldName = "收货地名称",Caption="收货地名称", Visible = true,Width=80},
               new DevGridViewColumns{FieldName = "发货数量",Caption="发货数量", Visible = true,Width=80,SummaryItem=SummaryItem.Sum},
               new DevGridViewColumns{FieldName = "原价金额",Caption="原价金额", Visible = true,Width=80,SummaryItem=SummaryItem.Sum},
               new DevGridViewColumns{FieldName = "结算金额",Caption="结算金额", Visible = true,Width=80,SummaryItem=SummaryItem.Sum},
               new DevGridViewColumns{FieldName = "折扣",Caption="折扣", Visible = true,Width=80}
           };
        }
    }
}
