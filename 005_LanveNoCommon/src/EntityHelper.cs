/*
 * Maps between ADO.NET rows and plain objects by reflection, and reads, writes, copies and
 * compares their members by name. DataTableToEntityList calls DataRowToEntity once per row.
 * DataRowToEntity matches the public properties of T to columns of the same name and assigns the
 * values without type conversion, mapping DBNull to null. The GetMemberValue overloads are the
 * shared read path: the name-based one resolves a MemberInfo and hands it to the MemberInfo
 * overload, which CopyEntity and CheckEntityEquals also call for each property. SetMemberValue is
 * the write counterpart for a single named field or property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace LanveNo.Common
{
    public static class EntityHelper
    {
        /// <summary>
        /// 用DataRow的值一一对应赋值给Entity的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr">要赋值的DataRow</param>
        /// <param name="excludefields">要排除的列，逗号分隔多个列</param>
        /// <returns></returns>
        public static T DataRowToEntity<T>(DataRow dr, string excludefields) where T : new()
        {
            Type type = typeof(T);
            // GetProperties with no flags returns only public properties, both instance and
            // static, so non-public properties are never filled.
            PropertyInfo[] properties = type.GetProperties();
            T entity = new T();//如果泛型未显示指定new约束，将不能调用该泛型的默认构造函数 
            foreach (PropertyInfo property in properties)
            {
                // A property keeps its constructor value when the row has no column of that name
                // or when the name is excluded. Exclusion entries are trimmed, so "Id, Name"
                // excludes both Id and Name.
                if (!dr.Table.Columns.Contains(property.Name))
                    continue;
                // Exclusion matches whole names from the comma-separated list, so a list
                // containing "UserName" does not exclude a property named "Name".
                if (!string.IsNullOrWhiteSpace(excludefields) && Array.Exists(excludefields.Split(','), f => f.Trim() == property.Name))
                    continue;
                // The column value is assigned as it is, without conversion, so its runtime type
                // must fit the property type or SetValue throws. DBNull is turned into null first.
                if (dr[property.Name] != DBNull.Value)
                    property.SetValue(entity, dr[property.Name], null);
                else
                    property.SetValue(entity, null, null);
            }
            return entity;
        }
        /// <summary>
        /// 用DataRow的值一一对应赋值给Entity的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr">要赋值的DataRow</param>
        /// <returns></returns>
        public static T DataRowToEntity<T>(DataRow dr) where T : new()
        {
            // An empty string passes the whitespace check as "no exclusions".
            return DataRowToEntity<T>(dr, string.Empty);
        }

        /// <summary>
        /// 将DataTable的数据源赋值给Entity对象的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<T> DataTableToEntityList<T>(DataTable dt) where T : new()
        {
            // A null excludefields is handled the same way as an empty one by the
            // IsNullOrWhiteSpace check.
            return DataTableToEntityList<T>(dt, null);
        }

        /// <summary>
        /// 将DataTable的数据源赋值给Entity对象的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <param name="excludefields">排除的字段，逗号分隔</param>
        /// <returns></returns>
        public static List<T> DataTableToEntityList<T>(DataTable dt, string excludefields) where T : new()
        {
            List<T> list = new List<T>();
            T entity;
            // A null table yields an empty list, not null.
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    entity = DataRowToEntity<T>(dr, excludefields);
                    if (entity != null)
                        list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 复制实体属性的值到另一个新的实例中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T CopyEntity<T>(T source) where T : new()
        {
            Type type = typeof(T);
            // Only public properties are copied. Values of reference type are copied as
            // references, so the new instance shares any nested objects with source.
            PropertyInfo[] properties = type.GetProperties();
            T entity = new T();
            object value;
            foreach (PropertyInfo property in properties)
            {
                value = GetMemberValue(source, property);
                property.SetValue(entity, value, null);
            }
            return entity;
        }

        /// <summary>
        /// 检查实体中的属性是否全部相等
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        public static bool CheckEntityEquals(Object source, Object dest)
        {
            // The properties come from the runtime type of source, so dest must be that type or
            // derive from it for GetValue to succeed. A null source throws NullReferenceException
            // here.
            Type type = source.GetType();
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object destValue = GetMemberValue(dest, property);
                object sourceValue = GetMemberValue(source, property);
                // object.Equals uses each value's own Equals. Properties that hold objects without
                // an Equals override therefore compare by reference, and two nulls count as equal.
                // The loop stops at the first difference.
                if (!object.Equals(destValue, sourceValue)) return false;
            }
            return true;
        }

        /// <summary>
        /// 获取实体成员的值
        /// </summary>        
        /// <param name="entity">实体</param>
        /// <param name="member">成员</param>
        /// <returns>返回实体成员的值</returns>
        public static object GetMemberValue(object entity, MemberInfo member)
        {
            if (entity == null || member == null)
            {
                return null;
            }
            object value = null;
            // Only fields and properties are read. Methods, events, nested types and any other
            // member kinds yield null.
            switch (member.MemberType)
            {
                case MemberTypes.Field:
                    FieldInfo field = member as FieldInfo;
                    if (field != null)
                    {
                        value = field.GetValue(entity);
                    }
                    break;

                case MemberTypes.Property:
                    {
                        PropertyInfo property = member as PropertyInfo;
                        if (property != null)
                        {
                            value = property.GetValue(entity, null);
                        }
                        break;
                    }
            }
            return value;
        }

        /// <summary>
        /// 获取类型的值,通过属性名
        /// </summary>
        /// <param name="entity">获取属性值的实体类。</param>
        /// <param name="memberName">属性名</param>
        /// <param name="ignoreCase">true 则忽略大小写，否则不忽略。</param>
        /// <returns>返回属性的值。</returns>
        public static object GetMemberValue(object entity, string memberName, bool ignoreCase)
        {
            if (entity == null || string.IsNullOrEmpty(memberName))
            {
                return null;
            }

            MemberInfo[] members;

            // With ignoreCase the lookup is limited to public instance members. Without it,
            // GetMember's default flags also include public static members. Example: memberName
            // "id" with ignoreCase true finds a property named Id.
            if (ignoreCase)
            {
                members = entity.GetType().GetMember(memberName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            }
            else
            {
                members = entity.GetType().GetMember(memberName);
            }

            if (members == null || members.Length == 0)
            {
                return null;
            }

            // When several members match, the first one returned is used. If that member is a
            // method, the result is null.
            return GetMemberValue(entity, members[0]);
        }

        /// <summary>
        /// 为实体中的某对象赋值。如果找不到该属性，则不赋值。忽略大小写，区分大小写请改函数
        /// </summary>
        /// <param name="entity">要更改属性值的实体类。</param>
        /// <param name="memberName">成员名</param>
        /// <param name="memberValue">属性值</param>
        public static void SetMemberValue(object entity, string memberName, object memberValue)
        {
            if (entity == null || string.IsNullOrEmpty(memberName))
                return;
            // The lookup here is always case-insensitive and limited to public instance members. A
            // name that matches nothing is ignored without an error.
            MemberInfo[] members = entity.GetType().GetMember(memberName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);

            if (members == null || members.Length == 0)
                return;
            // For fields and properties alike, DBNull becomes null and other values are assigned
            // without conversion. A first match of any other member kind is left untouched.
            if (members[0] is FieldInfo)
            {
                if (memberValue == DBNull.Value)
                    (members[0] as FieldInfo).SetValue(entity, null);
                else
                    (members[0] as FieldInfo).SetValue(entity, memberValue);
            }
            else if (members[0] is PropertyInfo)
            {
                if (memberValue == DBNull.Value)
                    (members[0] as PropertyInfo).SetValue(entity, null, null);
                else
                    (members[0] as PropertyInfo).SetValue(entity, memberValue, null);
            }
        }

    }
}
