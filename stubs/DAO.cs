// Stand-in for the maker's DataProvider library (not served by any registry): the object mapper.
// A model class names its table with [ModelDescription(TableName = ...)], its public properties
// are the columns, and [PrimaryKey] marks the key columns. Insert writes every property, Update
// and Delete find the row by its keys, and the Select calls match on the properties that are set
// (not null, and for value types not their default). All values go as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace DataProvider
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ModelDescription : Attribute
    {
        public string TableName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKey : Attribute
    {
    }

    public class DAO
    {
        private readonly IDataProvider provider;

        public DAO(IDataProvider provider)
        {
            this.provider = provider;
        }

        public int Insert(object obj)
        {
            PropertyInfo[] columns = obj.GetType().GetProperties();
            Dictionary<string, object> values = columns.ToDictionary(p => p.Name, p => p.GetValue(obj, null));
            string sql = "insert into " + TableOf(obj) + " (" + string.Join(",", columns.Select(p => p.Name))
                + ") values (" + string.Join(",", columns.Select(p => "@" + p.Name)) + ")";
            return provider.ExecuteNonQuery(sql, values);
        }

        public int Update(object obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            string sql = "update " + TableOf(obj) + " set " + string.Join(",", properties.Where(p => !IsKey(p)).Select(p => p.Name + "=@" + p.Name))
                + Where(properties.Where(IsKey));
            return provider.ExecuteNonQuery(sql, properties.ToDictionary(p => p.Name, p => p.GetValue(obj, null)));
        }

        public int Delete(object obj)
        {
            PropertyInfo[] keys = obj.GetType().GetProperties().Where(IsKey).ToArray();
            return provider.ExecuteNonQuery("delete from " + TableOf(obj) + Where(keys), keys.ToDictionary(p => p.Name, p => p.GetValue(obj, null)));
        }

        public DataTable Select(object obj)
        {
            Dictionary<string, object> values = SetValues(obj);
            return provider.ExecuteTable(SelectSql(obj, values), values);
        }

        public object SelectObject(object obj)
        {
            return SelectList(obj).FirstOrDefault();
        }

        public object[] SelectList(object obj)
        {
            return ToObjects(obj.GetType(), Select(obj));
        }

        public object[] SelectList(int pageSize, int pageIndex, object obj)
        {
            Dictionary<string, object> values = SetValues(obj);
            return ToObjects(obj.GetType(), provider.ExecuteTable(pageSize, pageIndex, SelectSql(obj, values), values));
        }

        public int SelectCnt(object obj)
        {
            Dictionary<string, object> values = SetValues(obj);
            DataTable table = provider.ExecuteTable("select count(*) from " + TableOf(obj) + Where(values.Keys), values);
            return Convert.ToInt32(table.Rows[0][0]);
        }

        private static bool IsKey(PropertyInfo property)
        {
            return property.GetCustomAttributes(typeof(PrimaryKey), false).Length > 0;
        }

        private static string TableOf(object obj)
        {
            ModelDescription description = (ModelDescription)Attribute.GetCustomAttribute(obj.GetType(), typeof(ModelDescription));
            return description == null ? obj.GetType().Name : description.TableName;
        }

        private static string Where(IEnumerable<PropertyInfo> columns)
        {
            return Where(columns.Select(p => p.Name));
        }

        private static string Where(IEnumerable<string> columns)
        {
            return " where 1=1" + string.Concat(columns.Select(c => " and " + c + "=@" + c));
        }

        /// <summary>
        /// The rows that match the set values, in the order of the keys.
        /// </summary>
        private static string SelectSql(object obj, Dictionary<string, object> values)
        {
            string[] keys = obj.GetType().GetProperties().Where(IsKey).Select(p => p.Name).ToArray();
            return "select * from " + TableOf(obj) + Where(values.Keys) + (keys.Length == 0 ? "" : " order by " + string.Join(",", keys));
        }

        private static Dictionary<string, object> SetValues(object obj)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (PropertyInfo property in obj.GetType().GetProperties())
            {
                object value = property.GetValue(obj, null);
                if (value == null || (property.PropertyType.IsValueType && value.Equals(Activator.CreateInstance(property.PropertyType))))
                    continue;
                values.Add(property.Name, value);
            }
            return values;
        }

        private static object[] ToObjects(Type type, DataTable table)
        {
            List<object> list = new List<object>();
            foreach (DataRow row in table.Rows)
            {
                object item = Activator.CreateInstance(type);
                foreach (PropertyInfo property in type.GetProperties())
                {
                    if (!table.Columns.Contains(property.Name) || row[property.Name] == DBNull.Value) continue;
                    Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, Convert.ChangeType(row[property.Name], target), null);
                }
                list.Add(item);
            }
            return list.ToArray();
        }
    }
}
