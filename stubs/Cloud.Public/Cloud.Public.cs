// Stand-in for the Cloud.Public host framework: only the members the report handlers call, over SQLite.
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cloud.Public
{
    /// <summary>
    /// 方法上：API 名称与说明；类上：只有说明
    /// </summary>
    public class ApiAttr : Attribute
    {
        public ApiAttr(string name, string caption = null)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// 调用参数的值
    /// </summary>
    public class ApiParam
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// 业务处理的基类，宿主填写参数和连接字符串
    /// </summary>
    public class BaseBusiness
    {
        public static string ConnectionString { get; set; }

        public BaseBusiness self => this;

        public Dictionary<string, ApiParam> Params { get; } = new Dictionary<string, ApiParam>();

        public string GetTempTable { get; } = "tmp_" + Guid.NewGuid().ToString("N");

        public DbBase GetDbBase() => new DbBase(ConnectionString);

        public DbReport GetDbReport() => new DbReport(ConnectionString);
    }

    /// <summary>
    /// 数据库连接
    /// </summary>
    public class DbBase : IDisposable
    {
        private readonly SqliteConnection connection;

        public DbBase(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
            connection.Open();
        }

        /// <summary>
        /// 执行语句，parameters 的键为参数名
        /// </summary>
        public int Execute(string sql, DbObject parameters)
        {
            using (var command = Command(sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 查询，每行一个 DbObject，键为列名
        /// </summary>
        public List<DbObject> Query(string sql, DbObject parameters)
        {
            var rows = new List<DbObject>();
            using (var command = Command(sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new DbObject();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        private SqliteCommand Command(string sql, DbObject parameters)
        {
            var command = new SqliteCommand(sql, connection);
            foreach (var parameter in parameters ?? new DbObject())
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }
            return command;
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }

    /// <summary>
    /// 报表库连接
    /// </summary>
    public class DbReport : DbBase
    {
        public DbReport(string connectionString) : base(connectionString)
        {
        }
    }

    /// <summary>
    /// 以字符串为键的数据对象
    /// </summary>
    public class DbObject : Dictionary<string, object>
    {
        public string GetString(string key) => this[key]?.ToString();

        public List<DbObject> GetArray(string key) => (List<DbObject>)this[key];
    }

    public static class JsonHelper
    {
        public static string ModelToJson(object model) => JsonConvert.SerializeObject(model);
    }
}

namespace Cloud.Public.Entity
{
    public class CloudDataEntity
    {
        public string Data { get; set; }

        public string MessageInfo { get; set; }
    }

    public enum SummaryItem
    {
        None,
        Count,
        Sum
    }

    public class DevGridViewColumns
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        public int Width { get; set; }

        public SummaryItem SummaryItem { get; set; }
    }
}
