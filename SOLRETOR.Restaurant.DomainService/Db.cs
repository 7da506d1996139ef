using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using Npgsql;

namespace SOLRETOR.Restaurant.DomainService
{
    /// <summary>
    /// One connection and database transaction on SOLRETOR_RM_CONN. Values go in as the
    /// parameters @p0, @p1, … in the order given; a result column fills the property whose name
    /// is the column's in Pascal case (room_title → RoomTitle).
    /// </summary>
    class Db : IDisposable
    {
        readonly NpgsqlConnection connection;
        readonly NpgsqlTransaction transaction;

        public Db()
        {
            // The database transaction below is the only one: no enlisting in an ambient one (under
            // Mono the web application's first requests after DBUpgrade found one on their thread).
            connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(
                ConfigurationManager.ConnectionStrings["SOLRETOR_RM_CONN"].ConnectionString) { Enlist = false }.ConnectionString);
            connection.Open();
            transaction = connection.BeginTransaction();
        }

        NpgsqlCommand Command(string sql, object[] args)
        {
            var cmd = new NpgsqlCommand(sql, connection, transaction);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        public int Exec(string sql, params object[] args)
        {
            using (var cmd = Command(sql, args)) return cmd.ExecuteNonQuery();
        }

        public bool Exists(string sql, params object[] args)
        {
            using (var cmd = Command("select exists(" + sql + ")", args)) return (bool)cmd.ExecuteScalar();
        }

        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            var list = new List<T>();
            using (var cmd = Command(sql, args))
            using (var reader = cmd.ExecuteReader())
            {
                var props = Enumerable.Range(0, reader.FieldCount)
                    .Select(i => typeof(T).GetProperty(Pascal(reader.GetName(i)))).ToArray();
                while (reader.Read())
                {
                    var row = new T();
                    for (int i = 0; i < props.Length; i++)
                    {
                        if (props[i] == null || reader.IsDBNull(i)) continue;
                        var type = Nullable.GetUnderlyingType(props[i].PropertyType) ?? props[i].PropertyType;
                        props[i].SetValue(row, Convert.ChangeType(reader.GetValue(i), type));
                    }
                    list.Add(row);
                }
            }
            return list;
        }

        static string Pascal(string column)
        {
            var name = new StringBuilder();
            foreach (var part in column.Split('_'))
                if (part.Length > 0) name.Append(char.ToUpperInvariant(part[0])).Append(part.Substring(1));
            return name.ToString();
        }

        public void Commit()
        {
            transaction.Commit();
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
