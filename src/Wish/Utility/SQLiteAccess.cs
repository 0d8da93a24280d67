/*
 * Wraps a single SQLite connection. A constructor opens it from a file path and an optional
 * password. Text commands are then built on that connection and run as non-queries, scalars or
 * readers, and Reader2Model maps reader rows onto objects by property name. The connection field
 * is the only instance state: IsConnected means it is non-null, and Close or Dispose releases it
 * and resets it to null so Open can be called again. The parameterless constructor opens a file
 * beside the executing assembly with the shared static password.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Data.SQLite;

namespace Wish.Utility
{
    /// <summary>
    /// 操作SQLite数据库的类，读数据库时密码设置为空字符串即可，写数据库时密码设置为SQLiteAccess.gDBPassword
    /// </summary>
	public class SQLiteAccess : IDisposable
	{
        /// <summary>
        /// Shared by every instance. Only the parameterless constructor reads it, so it must be set
        /// before that constructor runs for the password to take effect.
        /// </summary>
        public static string gDBPassword = string.Empty;
        /// <summary>
        /// Non-null exactly while IsConnected is true. Open assigns it, and Close or a failed Open
        /// resets it to null.
        /// </summary>
        private SQLiteConnection _Connection;

        public SQLiteAccess()
        {
            // Resolves the folder holding the executing assembly, so the database file is found
            // next to the program rather than in the working directory.
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Open(Path.Combine(dir, "galralor.db"), SQLiteAccess.gDBPassword);
        }

        public SQLiteAccess(string dbFile)
        {
            // Passes an empty password, so Open builds a connection string with only the data
            // source.
            Open(dbFile, string.Empty);
        }

        public SQLiteAccess(string dbFile,string password)
        {
            Open(dbFile, password);
        }

        public void Open(string dbFile, string password)
        {
            // A second Open on a connected instance is ignored, even with another file or
            // password; call Close first to switch databases.
            if (IsConnected)
                return;
            string strConnection = "";
            // Null and empty passwords are treated alike. For example, file a.db with password x
            // yields "Data Source=a.db;password=x".
            if (string.IsNullOrEmpty(password))
                strConnection = string.Format("Data Source={0}", dbFile);
            else
                strConnection = string.Format("Data Source={0};password={1}", dbFile, password);
            try
            {
                _Connection = new SQLiteConnection(strConnection);
                _Connection.Open();
            }
            catch (Exception)
            {
                // On failure, the half-built connection is disposed and the field is reset so
                // IsConnected stays false, then the original exception is rethrown.
                _Connection?.Dispose();
                _Connection = null;
                throw;
            }
        }

        public SQLiteConnection Connection
        {
            get
            {
                return _Connection;
            }
        }

        public bool IsConnected
        {
            get
            {
                return _Connection != null;
            }
        }

        public void Close()
        {
            if (IsConnected)
            {
                // The finally block clears the field even if Close or Dispose throws, so the
                // instance always ends disconnected.
                try
                {
                    _Connection.Close();
                    _Connection.Dispose();
                }
                finally
                {
                    _Connection = null;
                }
            }
        }

        public SQLiteCommand CreateTextCommand()
        {
            // Empty command text with no parameters; callers set CommandText and Parameters on the
            // returned command before running it.
            return CreateTextCommand("", null);
        }

        public SQLiteCommand CreateTextCommand(string Command)
        {
            return CreateTextCommand(Command, null);
        }

        /// <summary>
        /// Builds a text command bound to the current connection, with the connection's timeout
        /// copied onto it. The caller owns the command and must dispose it. A null or empty
        /// parameter array adds nothing.
        /// </summary>
        public SQLiteCommand CreateTextCommand(string Command, params SQLiteParameter[] Parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(Command);
            cmd.Connection = _Connection;
            // Requires an open connection: while the field is null, this dereference throws.
            cmd.CommandTimeout = _Connection.ConnectionTimeout;
            if (Parameters != null && Parameters.Length > 0)
                cmd.Parameters.AddRange(Parameters);

            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        public int ExecuteSql(string Command)
        {
            return ExecuteSql(Command, null);
        }

        public int ExecuteSql(string Command, params SQLiteParameter[] Parameters)
        {
            // The command is disposed on return; the result is the affected-row count from
            // ExecuteNonQuery.
            using (SQLiteCommand cmd = CreateTextCommand(Command, Parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(string Command, params SQLiteParameter[] Parameters)
        {
            using (SQLiteCommand cmd = CreateTextCommand(Command, Parameters))
            {
                // Returns the first column of the first row, or null when the query yields no
                // rows.
                return cmd.ExecuteScalar();
            }
        }
        /// <summary>
        /// 将datareader阅读器中的数据创建建立为类的对象
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="modelType"></param>
        /// <returns></returns>
        public object Reader2Model(IDataReader reader, Type modelType)
        {
            // Consumes every remaining row of the reader. Each row becomes a new instance of
            // modelType, created from its full type name, so the type needs a parameterless
            // constructor.
            List<object> retList = new List<object>();
            Assembly execAsm = modelType.Assembly;
            // Public properties are fetched once per call and matched to columns by name for every
            // row.
            PropertyInfo[] properties = modelType.GetProperties();
            while (reader.Read())
            {
                object model = execAsm.CreateInstance(modelType.FullName);
                foreach (PropertyInfo property in properties)
                {
                    // A property gets a value only when this lookup does not return -1.
                    int ordinal = reader.GetOrdinal(property.Name);
                    if (ordinal != -1)
                    {
                        object value = reader.GetValue(ordinal);
                        // Database nulls become zero for the six listed numeric types and null for
                        // every other type. For example, NULL for a double property gives 0.0
                        // through Convert.ChangeType(0, typeof(double)).
                        if (value == null || value is DBNull)
                        {
                            if (property.PropertyType == typeof(int) || property.PropertyType == typeof(short) ||
                                property.PropertyType == typeof(long) || property.PropertyType == typeof(float) ||
                                property.PropertyType == typeof(double) || property.PropertyType == typeof(byte))
                                property.SetValue(model, Convert.ChangeType(0, property.PropertyType), null);
                            else
                                property.SetValue(model, null, null);
                        }
                        else
                        {
                            // Non-null values for the listed numeric types and DateTime are parsed
                            // from their string form, so a stored 7 read as a long becomes int 7
                            // for an int property. Other non-string types, including nullable
                            // ones, go through Convert.ChangeType on the underlying type, and
                            // strings take ToString.
                            if (property.PropertyType == typeof(int))
                                property.SetValue(model, int.Parse(value.ToString()), null);
                            else if (property.PropertyType == typeof(short))
                                property.SetValue(model, short.Parse(value.ToString()), null);
                            else if (property.PropertyType == typeof(long))
                                property.SetValue(model, long.Parse(value.ToString()), null);
                            else if (property.PropertyType == typeof(byte))
                                property.SetValue(model, byte.Parse(value.ToString()), null);
                            else if (property.PropertyType == typeof(DateTime))
                                property.SetValue(model, DateTime.Parse(value.ToString()), null);
                            else if (property.PropertyType == typeof(float))
                                property.SetValue(model, float.Parse(value.ToString()), null);
                            else if (property.PropertyType == typeof(double))
                                property.SetValue(model, double.Parse(value.ToString()), null);
                            else if (property.PropertyType != typeof(string))
                                property.SetValue(model, Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
                            else
                                property.SetValue(model, value.ToString(), null);
                        }
                    }
                }
                retList.Add(model);
            }//while
            // The result shape depends on the row count: null for none, the object itself for one,
            // and an object[] for two or more. Callers must check the returned type.
            if (retList.Count == 0)
                return null;
            if (retList.Count == 1)
                return retList[0];
            return retList.ToArray();
        }

        public void Dispose()
        {
            // Disposing only closes the connection; Open can reconnect the same instance
            // afterwards.
            Close();
        }
	}
}
