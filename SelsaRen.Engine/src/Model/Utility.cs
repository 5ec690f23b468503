using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace SelsaRen.Engine
{
    /// <summary>Text helpers of the log model and its exporters, and member-wise serialization.</summary>
    public static class Utility
    {
        public static readonly string NULL_STRING = "NULL";

        private const string HEX_PREFIX = "0x";

        /// <summary>"0x" and two upper-case hex digits per byte.</summary>
        public static string ConvertBytesToHexString(byte[] data)
        {
            return ConvertBytesToHexString(data, data.Length, true);
        }

        /// <summary>Two upper-case hex digits for each of the first <paramref name="count"/> bytes, after "0x" if asked.</summary>
        public static string ConvertBytesToHexString(byte[] data, int count, bool addPrefix)
        {
            count = Math.Min(count, data.Length);
            StringBuilder sb = new StringBuilder(count * 2 + 2);
            if (addPrefix)
                sb.Append(HEX_PREFIX);
            for (int i = 0; i < count; i++)
                sb.Append(data[i].ToString("X2"));
            return sb.ToString();
        }

        /// <summary>A string as an SQL literal: quotes doubled and, unless the text is a part of a blob (which the
        /// caller wraps as one literal), enclosed in quotes.</summary>
        public static string PrepareStringForSqlOutput(string value, bool isBlobPart)
        {
            string escaped = value.Replace("'", "''");
            return isBlobPart ? escaped : "'" + escaped + "'";
        }

        /// <summary>Writes every instance field of the object, declared on its class and its base classes, except
        /// [NonSerialized] ones and lock monitors (plain System.Object instances).</summary>
        public static void SerializeAllMembers(object target, SerializationInfo info, StreamingContext context)
        {
            foreach (FieldInfo field in SerializedFields(target))
                info.AddValue(field.DeclaringType.Name + "." + field.Name, field.GetValue(target), field.FieldType);
        }

        /// <summary>Reads back every field SerializeAllMembers wrote; a monitor gets a new object.</summary>
        public static void DeserializeAllMembers(object target, SerializationInfo info, StreamingContext context)
        {
            foreach (FieldInfo field in AllFields(target.GetType()))
            {
                if (field.IsNotSerialized)
                    continue;
                if (field.FieldType == typeof(object))
                    field.SetValue(target, new object());
                else
                    field.SetValue(target, info.GetValue(field.DeclaringType.Name + "." + field.Name, field.FieldType));
            }
        }

        private static IEnumerable<FieldInfo> SerializedFields(object target)
        {
            foreach (FieldInfo field in AllFields(target.GetType()))
                if (!field.IsNotSerialized && field.FieldType != typeof(object))
                    yield return field;
        }

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }
    }
}
