/*
 * Runs one report from the command line: it finds the method whose ApiAttr name equals the first
 * argument, fills a new instance of its class from the remaining key=value arguments, invokes the
 * method with no arguments and prints the result as JSON.
 */
using Cloud.Public;
using RENVAREX.CuextReport.BusinessLogic;
using System;
using System.Linq;
using System.Reflection;

namespace Example
{
    /// <summary>
    /// 示例宿主：按 API 名称调用报表，其余参数为 key=value，结果以 JSON 输出
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            BaseBusiness.ConnectionString = Environment.GetEnvironmentVariable("REPORT_DB") ?? "Data Source=report.db";
            var method = typeof(StockInReportBusiness).Assembly.GetTypes()
                .SelectMany(type => type.GetMethods())
                .First(m => m.GetCustomAttribute<ApiAttr>()?.Name == args[0]);
            var handler = (BaseBusiness)Activator.CreateInstance(method.DeclaringType);
            foreach (var arg in args.Skip(1))
            {
                // Splitting at the first '=' only keeps any later '=' signs in the value; an
                // argument with no '=' has no pair[1] and throws.
                var pair = arg.Split('=', 2);
                handler.Params[pair[0]] = new ApiParam { Value = pair[1] };
            }
            Console.WriteLine(JsonHelper.ModelToJson(method.Invoke(handler, null)));
        }
    }
}
