/*
 * Checks four report entry points against one small seeded database: each test builds a fresh
 * SQLite file from schema.sql and Seed, fills a handler through With, and compares its JSON
 * output, or the table it names, as exact text.
 */
using Cloud.Public;
using Newtonsoft.Json.Linq;
using RENVAREX.CuextReport.BusinessLogic;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RENVAREX.CuextReport.Tests
{
    /// <summary>
    /// 每个测试一个新库；连接字符串是全局的，所以测试都在这一个类里
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// The stock-in and shipment rows include some on the last day of the range and some on the
        /// first day of the next month, so the totals show that the upper bound is inclusive and
        /// that nothing past it is counted.
        /// </summary>
        const string Seed = @"
INSERT INTO style VALUES ('A','Shirt',100),('B','Coat',200);
INSERT INTO color VALUES ('01','Red'),('02','Blue');
INSERT INTO depot VALUES ('D1','Store'),('D2','South'),('D3','East');
INSERT INTO indepot VALUES ('R1','2026-01-05','A','01','M',2),('R1','2026-01-05','A','01','S',1),('R2','2026-01-31','A','01','M',3),('R2','2026-01-31','B','02','XL',4),('R3','2026-02-01','A','01','S',9);
INSERT INTO outdepot VALUES ('F1','2026-01-10','D1','D2','A',10,80),('F1','2026-01-10','D1','D2','B',2,150),('F2','2026-01-31','D1','D3','B',1,200),('F3','2026-02-01','D1','D2','A',5,50);";

        /// <summary>
        /// These rows are compared as text, so column order and number form matter: the sums appear
        /// as integers, while the discount appears as 1.0.
        /// </summary>
        const string ShipmentRows = "[{\"序号\":1,\"发货地名称\":\"Store\",\"收货地名称\":\"South\",\"发货数量\":12,\"原价金额\":1400,\"结算金额\":1100,\"折扣\":0.79},"
            + "{\"序号\":2,\"发货地名称\":\"Store\",\"收货地名称\":\"East\",\"发货数量\":1,\"原价金额\":200,\"结算金额\":200,\"折扣\":1.0}]";

        public ReportTests()
        {
            BaseBusiness.ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            using (var db = new DbBase(BaseBusiness.ConnectionString))
            {
                db.Execute(File.ReadAllText("schema.sql") + Seed, null);
            }
        }

        /// <summary>
        /// Returns the same handler typed as T, so calls can chain and the concrete class's API
        /// method can still be called.
        /// </summary>
        static T With<T>(T handler, string key, string value) where T : BaseBusiness
        {
            handler.Params[key] = new ApiParam { Value = value };
            return handler;
        }

        static string Rows(string sql)
        {
            // A fresh connection cannot see another connection's temporary tables, so reading a
            // slip table here shows it is permanent.
            using (var db = new DbBase(BaseBusiness.ConnectionString))
            {
                return JsonHelper.ModelToJson(db.Query(sql, null));
            }
        }

        [Fact]
        public void StockInReportHasAColumnPerSizeOfThePeriod()
        {
            var result = With(With(new StockInReportBusiness(), "starttime", "2026-01-01"), "endtime", "2026-01-31").QueryIndepotBill();
            Assert.Equal(new[] { "id", "styleid", "style_name", "colorid", "colorname", "m", "s", "xl", "nums", "j_price" },
                JArray.Parse(result.MessageInfo).Select(column => (string)column["FieldName"]));
            // Each row string packs m, s and xl together: A 01 has 5, 1 and 0, for a total of 6,
            // because the S line from the next month is excluded.
            Assert.Equal(new[] { "A 01 510 6 100", "B 02 004 4 200" },
                JArray.Parse(result.Data).Select(row => $"{row["styleid"]} {row["colorid"]} {row["m"]}{row["s"]}{row["xl"]} {row["nums"]} {row["j_price"]}"));

            // A period with no stock-in yields no size columns, which leaves seven fixed columns
            // and an empty data array.
            var empty = With(With(new StockInReportBusiness(), "starttime", "2025-01-01"), "endtime", "2025-01-31").QueryIndepotBill();
            Assert.Equal(7, JArray.Parse(empty.MessageInfo).Count);
            Assert.Equal("[]", empty.Data);
        }

        [Fact]
        public void ShipmentReportSumsEachPairOfDepots()
        {
            var result = With(With(new FHReport(), "starttime", "2026-01-01"), "endtime", "2026-01-31").GetFHdate();
            Assert.Equal(ShipmentRows, result.Data);
        }

        [Fact]
        public void ShipmentSlipWritesTheReportToItsTable()
        {
            // id carries the start and end dates separated by a comma; with a single date the
            // handler throws IndexOutOfRangeException, as the last check asserts.
            var handler = With(new FHPrintC(), "id", "2026-01-01,2026-01-31");
            var table = (string)JObject.Parse(handler.GetPrintPickTable().Data)["main_table"];
            Assert.Equal(handler.GetTempTable + "FH", table);
            Assert.Equal(ShipmentRows, Rows("SELECT * FROM " + table));
            Assert.Throws<IndexOutOfRangeException>(() => With(new FHPrintC(), "id", "2026-01-01").GetPrintPickTable());
        }

        [Fact]
        public void StockInSlipWritesSummedLinesToItsTable()
        {
            var handler = With(new RKPrint(), "id", "2026-01-01,2026-01-31");
            var table = (string)JObject.Parse(handler.GetReportPrint().Data)["main_table"];
            Assert.Equal(handler.GetTempTable + "RK", table);
            // Summed per size over the month, so M is 2 + 3 = 5.
            Assert.Equal("[{\"sizeid\":\"M\",\"nums\":5},{\"sizeid\":\"S\",\"nums\":1},{\"sizeid\":\"XL\",\"nums\":4}]", Rows("SELECT sizeid, nums FROM " + table));
        }
    }
}
