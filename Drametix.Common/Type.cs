/*
 * Maps a .NET type to the DbType of a command parameter by exact type comparison, in a fixed
 * order; OleDbDataProvider.AddParameter calls it with the value's runtime type.
 */
using System;
using System.Data;

namespace Drametix.Common
{
    /// <summary>
    /// Type helpers
    /// </summary>
    public static class Type
    {
        /// <summary>
        /// Gets the database type that holds values of the given .NET type; unknown types are stored as objects.
        /// </summary>
        public static DbType GetDbTypeFromDataType(System.Type type)
        {
            // A nullable type maps like its underlying type, so int? gives Int32 just as int does;
            // any other type passes through unchanged.
            type = Nullable.GetUnderlyingType(type) ?? type;

            // char has no DbType of its own here and shares String with string.
            if (type == typeof(string) || type == typeof(char)) return DbType.String;
            if (type == typeof(bool)) return DbType.Boolean;
            if (type == typeof(byte)) return DbType.Byte;
            if (type == typeof(sbyte)) return DbType.SByte;
            if (type == typeof(short)) return DbType.Int16;
            if (type == typeof(ushort)) return DbType.UInt16;
            if (type == typeof(int)) return DbType.Int32;
            if (type == typeof(uint)) return DbType.UInt32;
            if (type == typeof(long)) return DbType.Int64;
            if (type == typeof(ulong)) return DbType.UInt64;
            if (type == typeof(float)) return DbType.Single;
            if (type == typeof(double)) return DbType.Double;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(TimeSpan)) return DbType.Time;
            if (type == typeof(Guid)) return DbType.Guid;
            // Only an exact byte[] gives Binary; other arrays and enums match none of these checks
            // and fall through to Object.
            if (type == typeof(byte[])) return DbType.Binary;
            return DbType.Object;
        }
    }
}
