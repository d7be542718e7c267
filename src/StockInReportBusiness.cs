/*
 * Builds the stock-in report with one column per size. Sizes reads the size list once, and that
 * same object shapes both the grid columns in GetFields and the rows from GetReport. Columns go
 * into MessageInfo and rows into Data, both as JSON. Both calls share one report connection, which
 * is disposed when the method returns.
 */
using Cloud.Public;
using Cloud.Public.Entity;
using RENVAREX.CuextReport.DataAccess;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace RENVAREX.CuextReport.BusinessLogic
{
    /// <summary>
    /// 固定模板报表-商品入库
    /// 返回列[id,styleid,style_name,colorid,colorname,nums,j_price],带尺码
    /// </summary>
    [ApiAttr("固定报表-商品入库固定报表")]
    public class StockInReportBusiness : BaseBusiness
    {
        /// <summary>
        /// 入库报表
        /// </summary>
        /// <returns></returns>
        [ApiAttr("report.customsell.RK.get", "商品入库固定报表")]
        public CloudDataEntity QueryIndepotBill()
        {
            using (DbReport dbBase = self.GetDbReport())
            {
                var result = new CloudDataEntity();
                var dal = new DAGetdata();
                // The sizes are fetched before either use, so the column layout and the row query
                // work from the same size set.
                var sizes = dal.Sizes(dbBase, self.Params);
                result.MessageInfo = JsonHelper.ModelToJson(GetFields(sizes));
                result.Data = JsonHelper.ModelToJson(dal.GetReport(dbBase, self.Params, self.GetTempTable, sizes));
                return result;
            }
        }

        /// <summary>
        /// 返回前台显示列
        /// </summary>
        /// <returns></returns>
        private List<DevGridViewColumns> GetFields(DbObject sizes)
        {
            List<DevGridViewColumns> list = new List<DevGridViewColumns>();
            list.AddRange(new DevGridViewColumns[] {
                new DevGridViewColumns{FieldName = "id",Caption="序号", Visible = true,Width=60,SummaryItem=SummaryItem.Count},
                new DevGridViewColumns{FieldName = "styleid",Caption="款式编号", Visible = true,Width=80},
                new DevGridViewColumns{FieldName = "style_name",Caption="款式名称", Visible = true,Width=80},
                new DevGridViewColumns{FieldName = "colorid",Caption="颜色编号", Visible = true,Width=80},
                new DevGridViewColumns{FieldName = "colorname",Caption="颜色名称", Visible = true,Width=80},
                new DevGridViewColumns{FieldName = "nums",Caption="入库数量", Visible = true,Width=80,SummaryItem=SummaryItem.Sum},
                new DevGridViewColumns{FieldName = "j_price",Caption="原价", Visible = true,Width=80,SummaryItem=SummaryItem.Sum},
            });

            //动态插入尺码列
            var sizeList = sizes.GetArray("list");
            // Size columns go after colorname, which sits at index 4. Because of the
            // pre-increment, the first size lands at 5, before nums. For sizes S and M the order
            // is ..., colorname, s, m, nums, j_price, so input order is kept.
            int index = 4;
            foreach (DbObject size in sizeList)
            {
                list.Insert(++index, new DevGridViewColumns
                {
                    FieldName = size.GetString("sizeid").ToLower(),
                    Caption = size.GetString("sizeid"),
                    Visible = true,
                    Width = 80,
                    SummaryItem = SummaryItem.Sum
                });
            }
            // With no sizes, the list keeps just the seven fixed columns.
            return list;
        }
    }
}
